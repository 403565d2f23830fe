using System.IO;

namespace Privevex.Noah.AppService
{
    public static class PathRequest
    {
        /// <summary>
        /// The module's folder for temporary copies of attached files; it is created when missing.
        /// </summary>
        public static string GetTempPath()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "JournalModule")).FullName;
        }
    }
}
