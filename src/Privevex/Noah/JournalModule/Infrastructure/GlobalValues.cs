/*
 * Each property fetches its text through GlobalResources on every read, so the label follows the
 * user's current language; each key equals its property's name.
 */
namespace Privevex.Noah.JournalModule.Infrastructure
{
    /// <summary>
    /// Localized labels for the number of attached files.
    /// </summary>
    public static class GlobalValues
    {
        public static string GlobalAttachments
        {
            get { return GlobalResources.GetText("GlobalAttachments"); }
        }

        public static string GlobalAttachment
        {
            get { return GlobalResources.GetText("GlobalAttachment"); }
        }

        public static string GlobalNoAttachment
        {
            get { return GlobalResources.GetText("GlobalNoAttachment"); }
        }
    }
}
