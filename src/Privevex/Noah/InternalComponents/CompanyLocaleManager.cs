using System;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// The company-wide lookup of localized strings by assembly, key and language.
    /// </summary>
    public static class CompanyLocaleManager
    {
        /// <summary>
        /// Reads the key from the assembly's Properties.Resources for the culture of languageId
        /// (0 reads the neutral resources). Throws when the assembly is not loaded and returns null
        /// when the key is missing.
        /// </summary>
        public static string GetString(string assemblyName, string key, int languageId)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == assemblyName);
            var resourceManager = new ResourceManager(assemblyName + ".Properties.Resources", assembly);
            return resourceManager.GetString(key, languageId == 0 ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(languageId));
        }
    }
}
