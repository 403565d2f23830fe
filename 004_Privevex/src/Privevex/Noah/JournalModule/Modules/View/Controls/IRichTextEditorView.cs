using Privevex.Noah.JournalModule.Infrastructure;
using System.Windows.Controls;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interface to IRichTextEditorView
    /// </summary>
    public interface IRichTextEditorView : IView
    {
        /// <summary>
        /// Gets the richTextBox element.
        /// </summary>
        RichTextBox RichText { get; }
    }
}
