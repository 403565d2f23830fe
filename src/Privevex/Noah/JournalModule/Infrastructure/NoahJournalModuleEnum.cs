
/*
 * An empty class with no members.
 */
namespace Privevex.Noah.JournalModule.Infrastructure
{
    public class NoahJournalModuleEnum
    {
    }
}
