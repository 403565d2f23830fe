/*
 * Code-behind for the attached files control: it loads its XAML and exposes its DataContext as the
 * view model. NoahJournalViewEvent is declared but not raised in this class.
 */
using Privevex.Noah.JournalModule.Infrastructure;
using System.Windows.Controls;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interaktionslogik für AttachedFilesView.xaml
    /// </summary>
    public partial class AttachedFilesView : UserControl, IAttachedFilesView
    {
        public AttachedFilesView()
        {
            InitializeComponent();
        }

        public event NoahJournalEvent NoahJournalViewEvent;

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
