namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// The system-message lookup: the one localized-text lookup, in the language set through
    /// Text.SetLanguage.
    /// </summary>
    public static class Language
    {
        public static string GetMessage(string key)
        {
            return Text.Get(key);
        }
    }
}
