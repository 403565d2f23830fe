namespace Privevex.Noah.JournalModule.Infrastructure
{
    public static class GlobalResources
    {
        /// <summary>
        /// Localized text for the key in the user's language.
        /// </summary>
        public static string GetText(string key)
        {
            return ServiceLocator.GetService<IModuleAPIService>().GetResourceString(key);
        }
    }
}
