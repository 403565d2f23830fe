using Privevex.Noah.JournalModule.Infrastructure;

namespace JournalModule.Modules.Infrastructure
{
    public static class ResourceLoader
    {
        /// <summary>
        /// Localized text for the key in the given language, through the module's one lookup.
        /// </summary>
        public static string GetResString(string key, int languageId)
        {
            return LocaleResourceWrapper.GetResource(key, languageId);
        }
    }
}
