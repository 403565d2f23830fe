using Privevex.Noah.JournalModule.Business;

namespace Privevex.Noah.JournalModule.Modules.Receiver
{
    /// <summary>
    /// The full patient record, address included, that Noah answers to a FullAddressRequest.
    /// </summary>
    public class FullPatientData : NoahPatientModel
    {
    }
}
