using Privevex.Noah.JournalModule.Infrastructure;
using System.Windows.Controls;
using System.Windows.Data;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// The entry editor: a toolbar for font and colours above the rich text box.
    /// </summary>
    public partial class RichTextEditorView : UserControl, IRichTextEditorView
    {
        public RichTextEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Declared for IRichTextEditorView; this view never raises it.
        /// </summary>
        public event NoahJournalEvent NoahJournalViewEvent;

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public RichTextBox RichText
        {
            get { return rtbText; }
        }

        /// <summary>
        /// The view of the view model's Templates, kept in the control's resources.
        /// </summary>
        public CollectionViewSource TemplateItems
        {
            get { return (CollectionViewSource)Resources["TemplateItems"]; }
        }
    }
}
