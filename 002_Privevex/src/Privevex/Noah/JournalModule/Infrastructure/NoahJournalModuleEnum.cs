using Microsoft.Practices.Prism;
using Privevex.Noah.JournalModule.Business;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class NoahJournalModuleEnum
    {
    }
}
