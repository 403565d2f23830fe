/*
 * Looks up a localized string by key and language id, under the name of the assembly given to
 * Initialize, and falls back to the key itself.
 */
using System.Reflection;
using Privevex.Noah.InternalComponents;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public static class LocaleResourceWrapper
    {
        private static Assembly _assembly;

        public static void Initialize(Assembly assembly)
        {
            _assembly = assembly;
        }

        public static string GetResource(string strResource, int languageId)
        {
            string text;

            // Any exception, including one from Initialize never having run, returns the key; so
            // does a null result.
            try
            {
                text = CompanyLocaleManager.GetString(_assembly.GetName().Name, strResource, languageId);
            }
            catch
            {
                text = strResource;
            }

            if (text == null)
            {
                text = strResource;
            }
            // "*q" is stripped from every result, fallbacks included.
            text = text.Replace("*q", "");
            return text;
        }
    }
}
