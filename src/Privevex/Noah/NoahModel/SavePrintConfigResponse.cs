namespace Privevex.Noah.NoahModel
{
    public class SavePrintConfigResponse
    {
        /// <summary>
        /// Null when the configuration was stored.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
