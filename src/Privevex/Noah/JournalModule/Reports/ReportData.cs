using Privevex.Noah.JournalModule.Business;

namespace Privevex.Noah.JournalModule.Reports
{
    /// <summary>
    /// The data a journal report is filled with.
    /// </summary>
    public class ReportData
    {
        public NoahPatientModel Patient { get; private set; }

        public void SetPatientRecord(NoahPatientModel patient)
        {
            Patient = patient;
        }
    }
}
