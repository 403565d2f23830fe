namespace Privevex.Noah.JournalModule.Modules.Receiver
{
    /// <summary>
    /// Asks Noah for the full record of one patient.
    /// </summary>
    public class FullAddressRequest
    {
        public int PatientId { get; set; }
    }
}
