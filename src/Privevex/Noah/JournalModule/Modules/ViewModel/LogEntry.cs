using Privevex.Noah.JournalModule.Business;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// One row of the entry list: a journal entry of the patient it was written for.
    /// </summary>
    public class LogEntry : NoahActionViewModel
    {
        public LogEntry(NoahAction action, int patientId) : base(action)
        {
            GeneratingPersonID = patientId;
            RecordID = action.Id;
            IsPatientJournal = true;
        }

        public int GeneratingPersonID { get; private set; }
        public int RecordID { get; private set; }
        public bool IsPatientJournal { get; private set; }
    }
}
