using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// A localized-text lookup with its own language; hands on to the one lookup.
    /// </summary>
    public class LocTextExtension
    {
        public int LanguageID { get; set; }

        public string GetText(string key)
        {
            return LocaleResourceWrapper.GetResource(key, LanguageID);
        }
    }
}
