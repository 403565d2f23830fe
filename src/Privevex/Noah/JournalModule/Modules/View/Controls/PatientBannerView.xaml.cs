/*
 * Code-behind for the patient banner: it loads its XAML and exposes its DataContext as the view
 * model. NoahJournalViewEvent is declared but not raised in this class.
 */
using Privevex.Noah.JournalModule.Infrastructure;
using System.Windows.Controls;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interaktionslogik für PatientBanner.xaml
    /// </summary>
    public partial class PatientBannerView : UserControl, IPatientBannerView
    {
        public PatientBannerView()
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
