namespace Privevex.Noah.AppService
{
    /// <summary>
    /// The module's client of the Noah app service; there is one per process.
    /// </summary>
    public class NoahService
    {
        private static readonly NoahService _service = new NoahService();

        public static NoahService GetNoahService()
        {
            return _service;
        }
    }
}
