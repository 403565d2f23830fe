/*
 * Region names for the module's views. Each value equals its own field name through nameof, so
 * renaming a field changes the string that region registrations must match.
 */
namespace Privevex.Noah.JournalModule.Infrastructure
{
    public class RegionNames
    {
        public static string PatientBanner = nameof(PatientBanner);
        public static string DateSubject = nameof(DateSubject);
        public static string RichText = nameof(RichText);
        public static string AttachedFiles = nameof(AttachedFiles);
        public static string StatusStrip = nameof(StatusStrip);
        public static string ActionList = nameof(ActionList);
    }
}
