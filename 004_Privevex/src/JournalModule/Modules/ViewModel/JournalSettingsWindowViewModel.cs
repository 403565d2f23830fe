using Privevex.Noah;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.ViewModel;
using JournalModule.Modules.Implementation;
using JournalModule.Modules.View.Windows;
using Microsoft.Practices.Prism.Events;
using System;
using System.Windows.Input;

namespace JournalModule.Modules.ViewModel
{
    public partial class JournalSettingsWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Numeric values are explicit so a stored or passed tab index maps to a fixed page.
        /// </summary>
        public enum Tab
        {
            Archive = 0,
            Print = 1,
            Template = 2
        }
        private ISettings _content;
        /// <summary>
        /// Holds the settings page currently shown. Setting it raises no change notification.
        /// </summary>
        public ISettings Content
        {
            get { return _content; }
            set { _content = value; }
        }
        private SaveDataViaDialog _saveDialog;

        private bool _isPrintConfigurationChecked;
        private bool _isArchiveSettingsChecked;
        private bool _isTemplateManagementChecked;

        /// <summary>
        /// Setting this to true switches the shown page. Setting it to false only stores the flag.
        /// </summary>
        public bool IsPrintConfigurationChecked
        {
            get { return _isPrintConfigurationChecked; }
            set
            {
                _isPrintConfigurationChecked = value;

                if (_isPrintConfigurationChecked)
                {
                    OnPrintConfigurationCommand(null);

                }

            }
        }

        public bool IsArchiveSettingsChecked
        {
            get { return _isArchiveSettingsChecked; }
            set
            {
                _isArchiveSettingsChecked = value;

                if (_isArchiveSettingsChecked)
                {
                    OnArchiveSettingsCommand(null);
                }
            }
        }

        public Tab StartupTab { get; private set; }

        public bool IsTemplateManagementChecked
        {
            get { return _isTemplateManagementChecked; }
            set
            {
                _isTemplateManagementChecked = value;

                if (_isTemplateManagementChecked)
                {
                    OnTemplateManagementCommand(null);
                }
            }
        }

        private IModuleAPIService _moduleApiService;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Both handlers are subscribed for the life of this instance and are never unsubscribed
        /// here.
        /// </summary>
        public JournalSettingsWindowViewModel(IModuleAPIService moduleApiService, IEventAggregator eventAggregator, Tab startupTab)
        {
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            StartupTab = startupTab;
            _archiveSettingsText = GetResource("MODULE_WINDOW_SETTINGS_TAB_ARCHIVING");
            _printConfigurationText = GetResource("MODULE_WINDOW_SETTINGS_TAB_PRINT_CONFIGURATION");
            _templateManagementText = GetResource("MODULE_WINDOW_SETTINGS_TAB_TEMPLATE_MANAGEMENT");
            _settingsText = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TITLE_EDIT_SETTING"); ;


            _eventAggregator.GetEvent<DoCloseSettingsWindow>().Subscribe((y) => { DoCloseSettingsWindow(y); });
            _eventAggregator.GetEvent<DoShowUnsavedSettingsMessageBox>().Subscribe((y) => { DoShowUnsavedSettingsMessageBox(y); });
        }

        private ICommand _printConfigurationCommand;
        public ICommand PrintConfigurationCommand
        {
            get
            {
                if (_printConfigurationCommand == null)
                    _printConfigurationCommand = new RelayCommand(() => OnPrintConfigurationCommand(null));

                return _printConfigurationCommand;
            }
        }

        private ICommand _archiveSettingsCommand;
        public ICommand ArchiveSettingsCommand
        {
            get
            {
                if (_archiveSettingsCommand == null)
                    _archiveSettingsCommand = new RelayCommand(() => OnArchiveSettingsCommand(null));

                return _archiveSettingsCommand;
            }
        }

        private ICommand _templateManagementCommand;
        public ICommand TemplateManagementCommand
        {
            get
            {
                if (_templateManagementCommand == null)
                    _templateManagementCommand = new RelayCommand(() => OnTemplateManagementCommand(null));

                return _templateManagementCommand;
            }
        }

        /// <summary>
        /// A new print page is built on every switch, so unsaved print edits are lost when leaving
        /// that page. The archive and template pages are created once and reused.
        /// </summary>
        private void OnPrintConfigurationCommand(object obj)
        {
            Content = new PrintConfigureControlViewModel(_moduleApiService, _eventAggregator);
        }
        private void OnArchiveSettingsCommand(object obj)
        {
            if (_archiveSettingsViewModel == null)
                _archiveSettingsViewModel = new ArchiveSettingsViewModel(_moduleApiService.GetModuleConfiguration(), _moduleApiService, this, ModuleInfo.ModuleID, _eventAggregator);
            Content = _archiveSettingsViewModel;
        }

        private void OnTemplateManagementCommand(object obj)
        {
            if (_templateManagerViewModel == null)
                _templateManagerViewModel = new TemplateManagerViewModel(_moduleApiService, _eventAggregator);
            Content = _templateManagerViewModel;
        }


        private ArchiveSettingsViewModel _archiveSettingsViewModel;
        private TemplateManagerViewModel _templateManagerViewModel;
        private string _archiveSettingsText;
        private int _LanguageID;


        private string GetResource(string value)
        {
            return _moduleApiService.GetResourceTexts(value, _LanguageID);
        }
        public int LanguageID { get { return _LanguageID; } set { _LanguageID = value; } }
        public string ArchiveSettingsText { get { return _archiveSettingsText; } set { _archiveSettingsText = value; } }

        private string _printConfigurationText;
        public string PrintConfigurationText { get { return _printConfigurationText; } set { _printConfigurationText = value; } }

        private string _templateManagementText;
        public string TemplateManagementText { get { return _templateManagementText; } set { _templateManagementText = value; } }


        private string _settingsText;
        public string SettingsText { get { return _settingsText; } set { _settingsText = value; } }
        public event CloseWindowDelegate CloseWindow;

        /// <summary>
        /// Closes when neither cached archive page nor template page is dirty, or when PassedData
        /// forces it. The print page's dirty state is not consulted. PassedData must be a boxed
        /// bool, or the cast throws.
        /// </summary>
        private void DoCloseSettingsWindow(DoParam obj)
        {
            if (((_archiveSettingsViewModel == null || !_archiveSettingsViewModel.IsDirty) && (_templateManagerViewModel == null || !_templateManagerViewModel.IsDirty)) || (bool)obj.PassedData == true)
            {
                // Without a CloseWindow subscriber, the window stays open silently.
                if (CloseWindow != null)
                    CloseWindow();
            }
            else
            {
                // Otherwise the close is turned into a prompt. OKCancel false means the shown page
                // is saved before the close goes ahead.
                _eventAggregator
                    .GetEvent<DoShowUnsavedSettingsMessageBox>()
                    .Publish(new DoMessageBoxParam()
                    {
                        Cancel = false,
                        Data = obj,
                        DoDescription = DoMessageBoxParam.Descriptor.CloseSettingsWindow,
                        OKCancel = false
                    });
            }
        }

        /// <summary>
        /// Chooses the prompt by the runtime type of Content, so Content must not be null. Exact
        /// type checks mean subclasses of these view-models match no branch and get no prompt.
        /// </summary>
        private void DoShowUnsavedSettingsMessageBox(DoMessageBoxParam obj)
        {
            if (Content.GetType() == typeof(ArchiveSettingsViewModel))
            {
                int value = _moduleApiService.ShowBoxMessageBox(GetResource("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_ARCHIVE_CHANGES"), (obj.OKCancel ? GetResource("MODULE_PROMPT_BOX_CAPTION_CONFIRMATION") : GetResource("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_ARCHIVE")), DialogInterop.DialogForm.PromptBox.PBoxButton.OKCancel);

                // With OKCancel false, returned values 1 and 2 both proceed and the page is saved
                // first. With OKCancel true, only 1 proceeds and nothing is saved first.
                if (value == 1 || (!obj.OKCancel && value == 2))
                {
                    if (!obj.OKCancel)
                    {
                        // This uses the cached archive page, which is the same instance as Content
                        // whenever this branch runs.
                        _archiveSettingsViewModel.JournalSaveDataExecute(this);
                    }

                    switch (obj.DoDescription)
                    {
                        case DoMessageBoxParam.Descriptor.CloseSettingsWindow:
                            ((JournalSettingsWindow)_moduleApiService.AutomatedCloseView).DialogResult = false;
                            _moduleApiService.CallbackModuleFunction(CallBackFunctions.ShowJournalSettingsCancelledMessage);
                            // Cleared after saving so a following close check no longer finds this
                            // page dirty.
                            _archiveSettingsViewModel.IsDirty = false;
                            break;
                        case DoMessageBoxParam.Descriptor.CancelSettingChanges:
                            // Reverts the page to its stored values and disables its save button,
                            // since nothing is left to save.
                            _archiveSettingsViewModel.UpdateFromChanged();
                            _archiveSettingsViewModel.ArchiveEditableBar.IsSaveButtonEnabled = false;
                            break;
                        case DoMessageBoxParam.Descriptor.SaveSettingChanges:
                            _archiveSettingsViewModel.OnJournalSaveDataCommand(this);
                            break;
                        case DoMessageBoxParam.Descriptor.SaveTemplateChanges:
                            break;
                    }
                }
            }
            else if (Content.GetType() == typeof(PrintConfigureControlViewModel))
            {
                // The print page is read from Content because it is not cached in a field.
                PrintConfigureControlViewModel printConfigurationViewModel = (PrintConfigureControlViewModel)Content;
                // This prompt reuses the archive caption for unsaved print changes.
                int value = _moduleApiService.ShowBoxMessageBox(GetResource("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_PRINT_CHANGES"), (obj.OKCancel ? GetResource("MODULE_PROMPT_BOX_CAPTION_CONFIRMATION") : GetResource("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_ARCHIVE")), DialogInterop.DialogForm.PromptBox.PBoxButton.OKCancel);

                if (value == 1 || (!obj.OKCancel && value == 2))
                {
                    if (!obj.OKCancel)
                    {
                        printConfigurationViewModel.JournalSaveDataExecute(this);
                    }

                    switch (obj.DoDescription)
                    {
                        case DoMessageBoxParam.Descriptor.CloseSettingsWindow:
                            ((JournalSettingsWindow)_moduleApiService.AutomatedCloseView).DialogResult = false;
                            _moduleApiService.CallbackModuleFunction(CallBackFunctions.ShowJournalSettingsCancelledMessage);
                            printConfigurationViewModel.IsDirty = false;
                            break;
                        case DoMessageBoxParam.Descriptor.CancelSettingChanges:
                            printConfigurationViewModel.UpdateFromChanged();
                            printConfigurationViewModel.PrintConfigurationEditableBar.IsSaveButtonEnabled = false;
                            break;
                        case DoMessageBoxParam.Descriptor.SaveSettingChanges:
                            printConfigurationViewModel.OnJournalSaveDataCommand(this);
                            break;
                        case DoMessageBoxParam.Descriptor.SaveTemplateChanges:
                            break;
                    }
                }
            }
            else if (Content.GetType() == typeof(TemplateManagerViewModel))
            {
                // The template page is not saved before the switch. Only SaveTemplateChanges saves
                // it, and setting cancel and save requests do nothing here.
                int value = _moduleApiService.ShowBoxMessageBox(GetResource("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_TEMPLATE_CHANGES"), (obj.OKCancel ? GetResource("MODULE_PROMPT_BOX_CAPTION_CONFIRMATION") : GetResource("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_TEMPLATE")), DialogInterop.DialogForm.PromptBox.PBoxButton.OKCancel);

                if (value == 1 || (!obj.OKCancel && value == 2))
                {
                    switch (obj.DoDescription)
                    {
                        case DoMessageBoxParam.Descriptor.CloseSettingsWindow:
                            ((JournalSettingsWindow)_moduleApiService.AutomatedCloseView).DialogResult = false;
                            _moduleApiService.CallbackModuleFunction(CallBackFunctions.ShowJournalSettingsCancelledMessage);
                            _templateManagerViewModel.IsDirty = false;
                            break;
                        case DoMessageBoxParam.Descriptor.CancelSettingChanges:
                            break;
                        case DoMessageBoxParam.Descriptor.SaveSettingChanges:
                            break;
                        case DoMessageBoxParam.Descriptor.SaveTemplateChanges:
                            _templateManagerViewModel.EditableBarSave(this);
                            break;
                    }
                }
            }
        }
    }
}
