using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View.Controls;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// The open patient's journal entries, newest first, each with its archived versions. The
    /// entry selected becomes the one the other views show.
    /// </summary>
    public class ActionListViewModel : ViewModelBase, IActionListViewModel
    {
        private readonly IModuleAPIService _moduleApiService;
        private readonly IEventAggregator _eventAggregator;
        private List<LogEntry> _entries = new List<LogEntry>();
        private ViewableCollection<LogEntry> _actions = new ViewableCollection<LogEntry>();
        private string _filterText;
        private ModuleRunParameter _currentRecord;
        private int _shownId;

        public ActionListViewModel(IActionListView view, IModuleAPIService moduleApiService, IEventAggregator eventAggregator)
            : base(view)
        {
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<DidChangePatient>().Subscribe(p => SetInitialView(), ThreadOption.UIThread, true, null);
            _eventAggregator.GetEvent<DoUpdateActionList>().Subscribe(p => LoadEntries());
            _eventAggregator.GetEvent<DidSaveAction>().Subscribe(p => LoadEntries());
            _eventAggregator.GetEvent<DoShowArchivedActions>().Subscribe(p => LoadEntries());
            _eventAggregator.GetEvent<DoSetAction>().Subscribe(p => _shownId = p.Value == null ? 0 : p.Value.Id);
            if (view != null)
                view.NoahJournalViewEvent += View_NoahJournalViewEvent;
        }

        /// <summary>
        /// The entries shown: those that contain the filter text.
        /// </summary>
        public ViewableCollection<LogEntry> Actions
        {
            get { return _actions; }
            private set
            {
                _actions = value;
                OnPropertyChanged("Actions");
            }
        }

        /// <summary>
        /// Loads the open patient's entries and sets no entry.
        /// </summary>
        public void SetInitialView()
        {
            LoadEntries();
            _eventAggregator.GetEvent<DoSetAction>().Publish(new DoParam<NoahAction>(null) { Sender = this });
        }

        /// <summary>
        /// Loads the open patient's entries, with their archived versions when the archive settings
        /// show them.
        /// </summary>
        private void LoadEntries()
        {
            NoahPatientModel patient = _moduleApiService.GetCurrentPatient(false);
            int patientId = patient == null ? 0 : patient.Id;
            // An entry's archived versions follow it in the list the service gives.
            _entries = _moduleApiService.GetActionsForPatient().GroupBy(a => a.Id).Select(versions =>
            {
                LogEntry entry = new LogEntry(versions.First(), patientId);
                foreach (NoahAction archived in versions.Skip(1))
                    entry.ArchivedActions.Add(new NoahActionViewModel(archived));
                return entry;
            }).OrderByDescending(e => e.Action.CreateDateTime).ToList();
            ShowEntries();
        }

        public string FilterText
        {
            set
            {
                _filterText = value;
                ShowEntries();
            }
        }

        public ModuleRunParameter CurrentRecord
        {
            set { _currentRecord = value; }
        }

        /// <summary>
        /// The row of the entry the other views show; the list selects it again when a switch is
        /// cancelled.
        /// </summary>
        public LogEntry SelectedEntry
        {
            get { return Actions.FirstOrDefault(e => e.RecordID == _shownId); }
        }

        /// <summary>
        /// Sets the entry of the current record, so the other views show it. Unsaved changes of the
        /// entry shown are saved or discarded first; when the user cancels, it stays, selected.
        /// </summary>
        public void RefreshPluginView(bool selectionChanged)
        {
            LogEntry entry = _entries.FirstOrDefault(e => _currentRecord != null && e.RecordID == _currentRecord.RecordID);
            if (entry == null || entry.RecordID == _shownId)
                return;
            if (!_eventAggregator.UnsavedDataHandled(_moduleApiService, this))
            {
                OnPropertyChanged("SelectedEntry");
                return;
            }
            _eventAggregator.GetEvent<DoSetAction>().Publish(new DoParam<NoahAction>(entry.Action) { Sender = this });
        }

        /// <summary>
        /// Before the expanded entry collapses (canSwitchAction), its unsaved changes are saved or
        /// discarded; when the user cancels, the view keeps it expanded.
        /// </summary>
        private void View_NoahJournalViewEvent(bool isClosing, object sender, EventArgs e)
        {
            NoahEventArgs args = e as NoahEventArgs;
            if (args != null && "canSwitchAction".Equals(args.GetSender()))
                _eventAggregator.UnsavedDataHandled(_moduleApiService, this);
        }

        /// <summary>
        /// Prints the selected entry, or all entries when none is selected; nothing when there are
        /// none.
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    LogEntry selected = _entries.FirstOrDefault(e => _currentRecord != null && e.RecordID == _currentRecord.RecordID);
                    List<NoahAction> actions = selected != null ? new List<NoahAction> { selected.Action } : _entries.Select(e => e.Action).ToList();
                    if (actions.Count > 0)
                        _eventAggregator.GetEvent<CommandDoPrint>().Publish(new DoParam(this, NoahAction.Print) { PassedData = actions });
                });
            }
        }

        public bool IsDirty
        {
            get { return _moduleApiService.IsDirty; }
        }

        /// <summary>
        /// The filter looks at the subject and the text of each entry, ignoring case. The new rows
        /// have no selection, so no entry is current.
        /// </summary>
        private void ShowEntries()
        {
            _currentRecord = null;
            ViewableCollection<LogEntry> actions = new ViewableCollection<LogEntry>();
            foreach (LogEntry entry in _entries.Where(e => String.IsNullOrEmpty(_filterText) || Contains(e.Action.Description, _filterText) || Contains(EntryText(e.Action), _filterText)))
                actions.Add(entry);
            Actions = actions;
        }

        private static bool Contains(string text, string part)
        {
            return text != null && text.IndexOf(part, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private static string EntryText(NoahAction action)
        {
            return action.PublicData == null ? null : NoahEntityBytes.EntityDataToText(action.PublicData);
        }
    }
}
