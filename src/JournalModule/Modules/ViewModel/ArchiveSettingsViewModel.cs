/*
 * Edits two archive options of the module configuration on a settings page. The constructor copies
 * them into fields, the property setters mark the page dirty and enable the save bar, and saving
 * writes them back through the module API service and announces the new ShowArchived value on the
 * event aggregator. Unsaved edits are dropped when the window switches pages, and PreSaveSettings
 * asks before storing them. Both event subscriptions stay active until DoUnsubscribeSettingsEvents
 * is published.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using JournalModule.Infrastructure;
using Privevex.Noah;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.JournalModule.Infrastructure;

namespace JournalModule.Modules.ViewModel
{
    /// <summary>
    /// The archive page of the settings window: whether archived versions of entries are listed
    /// and whether entries from earlier days may be edited. Both are kept in the module
    /// configuration.
    /// </summary>
    public class ArchiveSettingsViewModel : ViewModelBase, ISettings
    {
        #region Fields

        private IModuleAPIService _moduleApiService;
        private IEventAggregator _eventAggregator;
        private bool _showArchived;
        private bool _editOldActionsAllowed;
        /// <summary>
        /// Tokens of the two subscriptions made in the constructor, kept so
        /// DoUnsubscribeSettingsEvents can remove exactly these handlers.
        /// </summary>
        private SubscriptionToken _prepareSwitchToken;
        private SubscriptionToken _unsubscribeToken;

        #endregion

        public ArchiveSettingsViewModel(ModuleConfiguration configuration, IModuleAPIService moduleApiService, JournalSettingsWindowViewModel owner, int moduleId, IEventAggregator eventAggregator)
        {
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            ArchiveEditableBar = new EditableBar();
            // The fields are set directly, not through the properties, so a freshly opened page
            // starts clean, with IsDirty false and the save button disabled.
            _showArchived = configuration.ShowArchived;
            _editOldActionsAllowed = configuration.EditOldActionsAllowed;
            JournalSaveDataCommand = new RelayCommand(JournalSaveDataExecute);
            // Cancel resets nothing itself; it publishes a request for an OK/Cancel message box
            // with this page as sender.
            JournalCancelDataCommand = new RelayCommand(o => _eventAggregator.GetEvent<DoShowUnsavedSettingsMessageBox>().Publish(
                new DoMessageBoxParam { Sender = this, DoDescription = DoMessageBoxParam.Descriptor.CancelSettingChanges, OKCancel = true }));
            _prepareSwitchToken = _eventAggregator.GetEvent<PrepareSwitchSettingsType>().Subscribe(PrepareSwitchSettingsType);
            _unsubscribeToken = _eventAggregator.GetEvent<DoUnsubscribeSettingsEvents>().Subscribe(DoUnsubscribeSettingsEvents);
        }

        #region Properties

        public EditableBar ArchiveEditableBar { get; private set; }

        /// <summary>
        /// The page's save button: stores the values and keeps the window open.
        /// </summary>
        public ICommand JournalSaveDataCommand { get; private set; }

        /// <summary>
        /// The page's cancel button: once the user confirms, the stored values come back.
        /// </summary>
        public ICommand JournalCancelDataCommand { get; private set; }

        public bool IsDirty { get; set; }

        public bool ShowArchived
        {
            get { return _showArchived; }
            // Every assignment counts as a change, even one that repeats the current value, so
            // setting a property always marks the page dirty.
            set
            {
                _showArchived = value;
                Changed("ShowArchived");
            }
        }

        public bool EditOldActionsAllowed
        {
            get { return _editOldActionsAllowed; }
            set
            {
                _editOldActionsAllowed = value;
                Changed("EditOldActionsAllowed");
            }
        }

        #endregion

        #region Methods

        private void Changed(string propertyName)
        {
            OnPropertyChanged(propertyName);
            IsDirty = true;
            ArchiveEditableBar.IsSaveButtonEnabled = true;
        }

        /// <summary>
        /// Stores the page's values in the module configuration and lets the entry list show or
        /// hide archived versions.
        /// </summary>
        public void JournalSaveDataExecute(object owner)
        {
            // The configuration is fetched fresh and only the two archive fields are overwritten,
            // so the other settings, such as window position or filter name, are written back as
            // fetched.
            ModuleConfiguration configuration = _moduleApiService.GetModuleConfiguration();
            configuration.ShowArchived = ShowArchived;
            configuration.EditOldActionsAllowed = EditOldActionsAllowed;
            _moduleApiService.SetModuleConfiguration(configuration);
            IsDirty = false;
            ArchiveEditableBar.IsSaveButtonEnabled = false;
            // Published after storing, so subscribers see the value that is now in the
            // configuration.
            _eventAggregator.GetEvent<DoShowArchivedActions>().Publish(new DoParam<bool>(ShowArchived));
        }

        /// <summary>
        /// Unlike SaveSettingsWithoutClose, this also raises SettingsSaved.
        /// </summary>
        public void OnJournalSaveDataCommand(object owner)
        {
            JournalSaveDataExecute(owner);
            OnSettingsSaved();
        }

        /// <summary>
        /// Takes the stored values back, dropping unsaved changes.
        /// </summary>
        public void UpdateFromChanged()
        {
            ModuleConfiguration configuration = _moduleApiService.GetModuleConfiguration();
            ShowArchived = configuration.ShowArchived;
            EditOldActionsAllowed = configuration.EditOldActionsAllowed;
            // Must follow the two assignments: their setters mark the page dirty and enable the
            // save button again, which these lines undo.
            IsDirty = false;
            ArchiveEditableBar.IsSaveButtonEnabled = false;
        }

        /// <summary>
        /// The settings window switches to another page after it asked whether to store this
        /// page's changes: what the user chose not to store is dropped.
        /// </summary>
        private void PrepareSwitchSettingsType(PrepareParam obj)
        {
            // A clean page is left as it is, so a switch costs no configuration read.
            if (IsDirty)
                UpdateFromChanged();
        }

        private void DoUnsubscribeSettingsEvents(DoParam obj)
        {
            // After this the page no longer reacts to page switches or to later unsubscribe
            // requests; any DoUnsubscribeSettingsEvents publish triggers it.
            _eventAggregator.GetEvent<PrepareSwitchSettingsType>().Unsubscribe(_prepareSwitchToken);
            _eventAggregator.GetEvent<DoUnsubscribeSettingsEvents>().Unsubscribe(_unsubscribeToken);
        }

        #endregion

        #region ISettings Members

        public void SaveSettings()
        {
            OnJournalSaveDataCommand(null);
        }

        public void SaveSettingsWithoutClose()
        {
            JournalSaveDataExecute(null);
        }

        public event EventHandler SettingsSaved;

        protected virtual void OnSettingsSaved()
        {
            if (SettingsSaved != null)
                SettingsSaved(this, EventArgs.Empty);
        }

        public void Reset()
        {
            UpdateFromChanged();
        }

        public void ResetToDefault()
        {
            // A new configuration holds false for both options; they are set through the setters,
            // so the page becomes dirty and must still be saved to store them.
            ModuleConfiguration defaults = new ModuleConfiguration();
            ShowArchived = defaults.ShowArchived;
            EditOldActionsAllowed = defaults.EditOldActionsAllowed;
        }

        public event EventHandler CloseSettingsView;

        public void PreSaveSettings(List<SettingType> settings, ref IModuleAPIService moduleAPIService)
        {
            // Asks only when there are unsaved changes, and stores them only when the answer is 1,
            // the number PromptBox gives for OK; otherwise the edits stay unsaved.
            if (IsDirty && moduleAPIService.ShowBoxMessageBox(moduleAPIService.GetResourceString("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_ARCHIVE_CHANGES"),
                    moduleAPIService.GetResourceString("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_ARCHIVE"), DialogInterop.DialogForm.PromptBox.PBoxButton.OKCancel) == 1)
                JournalSaveDataExecute(null);
        }

        #endregion
    }
}
