using Privevex.Noah.JournalModule.Business;

namespace PRIVEVEX.Privevex.Noah.BusinessJournal.Modules.Business
{
    /// <summary>
    /// A journal entry as the business layer loads it from Noah; its PublicData holds the entry
    /// blob.
    /// </summary>
    public class NoahActionModel : NoahAction
    {
    }
}
