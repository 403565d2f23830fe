using Privevex.Noah.JournalModule.Infrastructure;
using System.Windows.Controls;
using System.Windows.Data;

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

        object DataContext { get; set; }

        /// <summary>
        /// The view of the template list offered in the editor.
        /// </summary>
        CollectionViewSource TemplateItems { get; }
    }
}
