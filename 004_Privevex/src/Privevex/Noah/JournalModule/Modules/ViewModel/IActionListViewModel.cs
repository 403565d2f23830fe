using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    public interface IActionListViewModel : IViewModel
    {
        /// <summary>
        /// Puts the action list into its starting view.
        /// </summary>
        void SetInitialView();
    }
}
