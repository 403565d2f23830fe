/*
 * Code-behind for a journal action list with expanders, a search box and a multi-select list of
 * log entries. Collapsing an expanded expander by mouse or by Space/Enter first raises
 * NoahJournalViewEvent with "canSwitchAction", and is blocked while the view model reports
 * IsDirty. Search text goes to the view model's filter. A selection change hands the first
 * selected entry's person, record and patient flag to the view model as its current record, and
 * clicking an empty part of the list clears the selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.ViewModel;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interaktionslogik für ActionListView.xaml
    /// </summary>
    public partial class ActionListView : UserControl, IActionListView, IView
    {
        /// <summary>
        /// Backing delegate for NoahJournalViewEvent; the explicit add and remove accessors combine
        /// handlers into it.
        /// </summary>
        private NoahJournalEvent _noahJournalViewEvent;

        public ActionListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false while the view model holds unsaved changes; the event's handlers run
        /// before IsDirty is read.
        /// </summary>
        private bool CanSwitchAction()
        {
            OnNoahJournalViewEvent("canSwitchAction");

            if ((ViewModel as IActionListViewModel).IsDirty)
                return false;
            return true;
        }

        private void Expander_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space || e.Key == Key.Enter)
            {
                // Wenn im expandierten Fall die Taste nicht mehr gespeichert werden kann, soll
                // nicht auf den normalen Ablauf gebrochen werden
                if (!ConfirmExpand((sender as Expander)))
                    e.Handled = true;
            }
        }
        private void Expander_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!ConfirmExpand((sender as Expander)))
                e.Handled = true;
        }
        /// <summary>
        /// Only an expanded expander is checked, so opening a collapsed one is never blocked; on
        /// false the callers mark the preview event handled, which stops the expander from
        /// toggling.
        /// </summary>
        private bool ConfirmExpand(Expander sender)
        {
            if (sender.IsExpanded)
                if (!CanSwitchAction())
                    return false;
            return true;
        }

        public IViewModel ViewModel
        {
            // Casts DataContext, so the object the bindings use is the same view model this code
            // talks to.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public event NoahJournalEvent NoahJournalViewEvent
        {
            add
            {
                _noahJournalViewEvent += value;
            }

            remove
            {
                _noahJournalViewEvent -= value;
            }
        }
        /// <summary>
        /// Passes false, this view and the text wrapped in NoahEventArgs; nothing is raised when no
        /// handler is attached.
        /// </summary>
        protected virtual void OnNoahJournalViewEvent(string text)
        {
            if (_noahJournalViewEvent != null)
                _noahJournalViewEvent(false, this, new NoahEventArgs(text, EventArgs.Empty));
        }

        private void PART_SearchTextBox_Search(Object sender, RoutedEventArgs e)
        {
            (ViewModel as IActionListViewModel).FilterText = (sender as SearchTextBox).Text;
        }

        private void lstJournalEntries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView lv = sender as ListView;

            // Es soll die letzte selectete Zeile angezeigt werden
            if (lv.SelectedItems.Count == 1)
                lv.ScrollIntoView(lv.SelectedItems[0]);
            else if (lv.SelectedItems.Count > 1)
                lv.ScrollIntoView(lv.SelectedItems[lv.SelectedItems.Count - 1]);

            if (lv.SelectedItems.Count > 0)
            {
                // Only the first selected entry becomes the current record, even when several are
                // selected and the last one was scrolled into view.
                ModuleRunParameter p = new ModuleRunParameter();

                LogEntry log = (LogEntry)lv.SelectedItems[0];
                p.PersonID = log.GeneratingPersonID;
                p.RecordID = log.RecordID;
                p.IsPatient = log.IsPatientJournal;

                (this.ViewModel as IActionListViewModel).CurrentRecord = p;

                // Plugin over current selected element could be updated
                (ViewModel as IActionListViewModel).RefreshPluginView(true);
            }
            else
                (ViewModel as IActionListViewModel).CurrentRecord = null;
        }

        private void ListView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var item = ContentElementHelper.GetContentElementFromPoint(sender as ListView, e.GetPosition(sender as ListView));

            // If user clicked into not an empty row, then do nothing
            if (item != null)
                return;

            // If user clicked inside an empty part of the ListView (emtpy row)
            (sender as ListView).UnselectAll();
            e.Handled = true;
        }
    }
}
