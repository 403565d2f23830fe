
/*
 * Holds an empty command behavior class with no members.
 */
namespace Privevex.Noah.JournalModule.Modules.AttachedBehavior
{
	public class CommandBehavior
	{
	}
}
