/*
 * Holds one patient's data for a journal report as plain settable fields, most of them strings.
 * The patient data may be filled field by field or, through the second constructor, copied whole
 * from a FullPatientData record. Fields the filling code leaves unset stay null, or 0 for the ids.
 */
using System;
using Privevex.Noah.JournalModule.Modules.Receiver;

namespace Privevex.Noah.JournalModule.Business
{
    /// <summary>
    /// The current patient's data as printed on a journal report.
    /// </summary>
    public class NoahPatientModel
    {
        /// <summary>
        /// Leaves every field at its default; GetCurrentPatient in the module service then fills
        /// only the id, name, country, address, birthday and phone fields, so the codes, alerts,
        /// kana name, blood type and visit date stay null.
        /// </summary>
        public NoahPatientModel()
        {
        }

        /// <summary>
        /// Takes over the full patient record that Noah answers to a FullAddressRequest.
        /// </summary>
        public NoahPatientModel(FullPatientData data)
        {
            // Copies each property one to one, so any field that is null in the record stays null
            // here.
            Id = data.Id;
            Name = data.Name;
            CountryId = data.CountryId;
            ProCode = data.ProCode;
            LeoraCode = data.LeoraCode;
            InCode = data.InCode;
            Country = data.Country;
            State = data.State;
            City = data.City;
            Address = data.Address;
            ConsultantStaffName = data.ConsultantStaffName;
            TaiouProCode = data.TaiouProCode;
            Alert1 = data.Alert1;
            Alert2 = data.Alert2;
            Alert3 = data.Alert3;
            KanaName = data.KanaName;
            Birthday = data.Birthday;
            BloodType = data.BloodType;
            StartVisitDate = data.StartVisitDate;
            TelNo = data.TelNo;
            MobileNo = data.MobileNo;
            FaxNo = data.FaxNo;
        }

        public int Id { get; set; }
        /// <summary>
        /// The service fills this as first name, a space, then last name: "Ann" and "Lee" give "Ann
        /// Lee".
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 0 until the full address has been loaded.
        /// </summary>
        public int CountryId { get; set; }

        public String ProCode { get; set; }
        public String LeoraCode { get; set; }
        public String InCode { get; set; }
        public String Country { get; set; }
        public String State { get; set; }
        public String City { get; set; }
        public String Address { get; set; }
        public String ConsultantStaffName { get; set; }
        public String TaiouProCode { get; set; }
        public String Alert1 { get; set; }
        public String Alert2 { get; set; }
        public String Alert3 { get; set; }
        public String KanaName { get; set; }
        /// <summary>
        /// A display string, not a date: the service writes the birth date as a short date in the
        /// current culture.
        /// </summary>
        public String Birthday { get; set; }
        public String BloodType { get; set; }
        public String StartVisitDate { get; set; }
        public String TelNo { get; set; }
        public String MobileNo { get; set; }
        public String FaxNo { get; set; }
    }
}
