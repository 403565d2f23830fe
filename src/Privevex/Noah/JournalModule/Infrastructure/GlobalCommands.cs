using Microsoft.Practices.Prism.Commands;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    // Commands used in the program are actually calling all other commands.
    public static class GlobalCommands
    {
        /// <summary>
        /// Composite commands run every registered child command, so each view can register its own
        /// handler for a shared action.
        /// </summary>
        public static CompositeCommand CloseAllCommand = new CompositeCommand();
        public static CompositeCommand SetNoahJournalModuleWindowsMode = new CompositeCommand();
        public static CompositeCommand SetNoahJournalModuleEditMode = new CompositeCommand();
        /// <summary>
        /// Each field is public and writable, so reassigning one drops the children registered on
        /// the old instance.
        /// </summary>
        public static CompositeCommand ChangePatient = new CompositeCommand();
    }
}
