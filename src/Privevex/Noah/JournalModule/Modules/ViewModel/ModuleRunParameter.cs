namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// Names the journal record the module works on: the person it belongs to and its id.
    /// </summary>
    public class ModuleRunParameter
    {
        public int PersonID { get; set; }
        public int RecordID { get; set; }
        public bool IsPatient { get; set; }
    }
}
