using System;
using System.Text;
using System.Xml.Linq;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Business
{
    /// <summary>
    /// Packs a journal template into the blob stored as a journal entry's public data: a header of
    /// HeaderSize bytes whose int at offset 12 is the length of the text block, then the text block
    /// in UTF-16: a four-digit format version and the XML
    /// &lt;Root&gt;&lt;ActionElement&gt;&lt;JournalRtf&gt;text&lt;/JournalRtf&gt;&lt;/ActionElement&gt;&lt;/Root&gt;.
    /// </summary>
    public static class NoahEntityBytes
    {
        public const int HeaderSize = 170;
        private const int SizeOffset = 12;
        private const string FormatVersion = "0001";

        public static byte[] DataToEntityData(JournalTemplate template)
        {
            string text = template.JournalText == null ? String.Empty : Encoding.Unicode.GetString(template.JournalText);
            XElement root = new XElement("Root", new XElement("ActionElement", new XElement("JournalRtf", text)));
            byte[] block = Encoding.Unicode.GetBytes(FormatVersion + root.ToString(SaveOptions.DisableFormatting));

            byte[] data = new byte[HeaderSize + block.Length];
            BitConverter.GetBytes(block.Length).CopyTo(data, SizeOffset);
            block.CopyTo(data, HeaderSize);
            return data;
        }

        /// <summary>
        /// The XML of the text block; whitespace between elements is kept when asked.
        /// </summary>
        public static XElement EntityDataToXml(byte[] data, bool preserveWhitespace)
        {
            int size = BitConverter.ToInt32(data, SizeOffset);
            string block = Encoding.Unicode.GetString(data, HeaderSize, size);
            return XElement.Parse(block.Substring(FormatVersion.Length), preserveWhitespace ? LoadOptions.PreserveWhitespace : LoadOptions.None);
        }
    }
}
