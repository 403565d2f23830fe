using Privevex.Noah.JournalModule.Business;

namespace Privevex.Noah.AppService
{
    /// <summary>
    /// The data to print or save, with the Noah codes of the action it belongs to.
    /// </summary>
    public class PrintParameter
    {
        public PrintParameter(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
        public NoahAction Action { get; set; }
        public NoahCommand Command { get; set; }
        public bool OutputToFile { get; set; }
        public short CmdCode { get; set; }
        public short FormatCode { get; set; }
        public NoahService NoahServiceClient { get; set; }
    }
}
