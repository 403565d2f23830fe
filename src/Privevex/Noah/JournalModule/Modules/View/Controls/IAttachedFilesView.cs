using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interface to AttachedFilesView
    /// </summary>
    public interface IAttachedFilesView : IView
    {
    }
}
