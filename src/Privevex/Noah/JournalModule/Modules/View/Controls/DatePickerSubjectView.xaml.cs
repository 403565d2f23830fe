/*
 * Code-behind for a date input: it loads its XAML, exposes its DataContext as the view model and
 * opens the date picker's calendar when the text box gains keyboard focus.
 */
using Privevex.Noah.JournalModule.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interaktionslogik für DatePicker template.xaml
    /// </summary>
    public partial class DatePickerSubjectView : UserControl, IDatePickerSubjectView
    {
        public DatePickerSubjectView()
        {
            InitializeComponent();
        }

        public event NoahJournalEvent NoahJournalViewEvent;

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        private void tBox_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler fires on focus loss too; only a gain opens the drop-down.
            if (tBox.IsKeyboardFocused)
            {
                dPicker.IsDropDownOpen = true;
            }
        }
    }
}
