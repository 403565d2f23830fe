/*
 * Code-behind for the archive settings control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interaktionslogik für ArchiveSettingsView.xaml
    /// </summary>
    public partial class ArchiveSettingsView : UserControl
    {
        public ArchiveSettingsView()
        {
            InitializeComponent();
        }
    }
}
