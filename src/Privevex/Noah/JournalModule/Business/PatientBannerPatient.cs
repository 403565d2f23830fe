using System;

namespace Privevex.Noah.JournalModule.Business
{
    /// <summary>
    /// The patient as the banner shows it. Gender is "M", "F" or "?".
    /// </summary>
    public class PatientBannerPatient
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime Born { get; set; }
        public string Gender { get; set; }
        public string SocialSecNo { get; set; }
        public string Title { get; set; }
        public int LanguageId { get; set; }
    }
}
