using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    public interface IActionListViewModel : IViewModel
    {
        /// <summary>
        /// Puts the action list into its starting view.
        /// </summary>
        void SetInitialView();

        /// <summary>
        /// Narrows the list to the entries that contain the text.
        /// </summary>
        string FilterText { set; }

        /// <summary>
        /// The entry selected in the list; it becomes the one shown in the editor.
        /// </summary>
        ModuleRunParameter CurrentRecord { set; }

        void RefreshPluginView(bool selectionChanged);

        /// <summary>
        /// True while the entry shown has unsaved changes.
        /// </summary>
        bool IsDirty { get; }
    }
}
