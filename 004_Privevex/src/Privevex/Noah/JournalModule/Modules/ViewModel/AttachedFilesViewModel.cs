using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// The attached files of the current journal entry.
    /// </summary>
    public class AttachedFilesViewModel : ViewModelBase
    {
    }
}
