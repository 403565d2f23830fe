using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interface to ActionListView
    /// </summary>
    public interface IActionListView : IView
    {
    }
}
