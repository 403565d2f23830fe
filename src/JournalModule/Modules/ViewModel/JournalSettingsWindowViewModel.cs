/*
 * Drives a settings window with three pages (archive, print configuration and template management)
 * and holds the page on display in Content. A page is picked through the three checked flags or
 * the three commands, and each path goes through SwitchTo: the page being left may store its
 * unsaved data, PrepareSwitchSettingsType is published, and only then does Content change. Every
 * page this class creates is hooked, so its saved or close events publish DoCloseSettingsWindow
 * with PassedData true. The constructor subscribes to three aggregator events. A close request on
 * a dirty page becomes DoShowUnsavedSettingsMessageBox, whose handler picks the page by its
 * runtime type, prompts, and acts on the answer. DoUnsubscribeSettingsEvents removes all three
 * subscriptions.
 */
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
        /// The startup page: the constructor compares startupTab with each member and shows the
        /// page whose flag comes out true.
        /// </summary>
        public enum Tab
        {
            Archive = 0,
            Print = 1,
            Template = 2
        }
        /// <summary>
        /// Compared by reference in SwitchTo and read directly by the close and prompt handlers,
        /// which bypass the Content getter.
        /// </summary>
        private ISettings _content;
        /// <summary>
        /// Holds the settings page currently shown.
        /// </summary>
        public ISettings Content
        {
            get { return _content; }
            // Raises the notification on every set, also when the same page is assigned again,
            // because the setter does not compare values.
            set { _content = value; OnPropertyChanged("Content"); }
        }
        /// <summary>
        /// A single instance serves every page switch for the lifetime of this view model.
        /// </summary>
        private SaveDataViaDialog _saveDialog = new SaveDataViaDialog();

        /// <summary>
        /// Each flag's setter shows its page when set true; none of the setters clears the other
        /// two flags.
        /// </summary>
        private bool _isPrintConfigurationChecked;
        private bool _isArchiveSettingsChecked;
        private bool _isTemplateManagementChecked;

        public bool IsPrintConfigurationChecked
        {
            get { return _isPrintConfigurationChecked; }
            set
            {
                _isPrintConfigurationChecked = value;

                // Only true shows the page; setting false stores the flag and leaves Content as it
                // is.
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

        /// <summary>
        /// Every page this class builds receives these same service and aggregator instances.
        /// </summary>
        private IModuleAPIService _moduleApiService;
        private IEventAggregator _eventAggregator;

        private SubscriptionToken _closeToken;
        private SubscriptionToken _messageBoxToken;
        private SubscriptionToken _unsubscribeToken;

        /// <summary>
        /// The handlers stay subscribed until the window is closed (DoUnsubscribeSettingsEvents).
        /// The page of startupTab is shown.
        /// </summary>
        public JournalSettingsWindowViewModel(IModuleAPIService moduleApiService, IEventAggregator eventAggregator, Tab startupTab)
        {
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            StartupTab = startupTab;
            // Must run before the GetResource calls below, which read _LanguageID; otherwise they
            // would use its default of 0.
            _LanguageID = moduleApiService.GetLanguageId();
            _archiveSettingsText = GetResource("MODULE_WINDOW_SETTINGS_TAB_ARCHIVING");
            _printConfigurationText = GetResource("MODULE_WINDOW_SETTINGS_TAB_PRINT_CONFIGURATION");
            _templateManagementText = GetResource("MODULE_WINDOW_SETTINGS_TAB_TEMPLATE_MANAGEMENT");
            _settingsText = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TITLE_EDIT_SETTING");


            // The tokens are kept so DoUnsubscribeSettingsEvents can remove exactly these
            // subscriptions; until then the handlers run for any publisher of these events on the
            // aggregator.
            _closeToken = _eventAggregator.GetEvent<DoCloseSettingsWindow>().Subscribe((y) => { DoCloseSettingsWindow(y); });
            _messageBoxToken = _eventAggregator.GetEvent<DoShowUnsavedSettingsMessageBox>().Subscribe((y) => { DoShowUnsavedSettingsMessageBox(y); });
            _unsubscribeToken = _eventAggregator.GetEvent<DoUnsubscribeSettingsEvents>().Subscribe(DoUnsubscribeSettingsEvents);

            // For a defined Tab value exactly one comparison is true; e.g. Tab.Print makes the
            // first and third setters store false and do nothing, while an undefined value such as
            // (Tab)5 shows no page. Content is still null here, so SwitchTo neither prompts nor
            // publishes PrepareSwitchSettingsType.
            IsArchiveSettingsChecked = startupTab == Tab.Archive;
            IsPrintConfigurationChecked = startupTab == Tab.Print;
            IsTemplateManagementChecked = startupTab == Tab.Template;
        }

        /// <summary>
        /// Removes all three subscriptions, its own included; afterwards close and prompt requests
        /// published on the aggregator no longer reach this instance.
        /// </summary>
        private void DoUnsubscribeSettingsEvents(DoParam obj)
        {
            _eventAggregator.GetEvent<DoCloseSettingsWindow>().Unsubscribe(_closeToken);
            _eventAggregator.GetEvent<DoShowUnsavedSettingsMessageBox>().Unsubscribe(_messageBoxToken);
            _eventAggregator.GetEvent<DoUnsubscribeSettingsEvents>().Unsubscribe(_unsubscribeToken);
        }

        private ICommand _printConfigurationCommand;
        public ICommand PrintConfigurationCommand
        {
            get
            {
                // Created on first read and cached, so bindings get the same command instance from
                // then on.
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
        /// A new print page is built on every switch, so it shows the stored configuration. The
        /// archive and template pages are created once and reused.
        /// </summary>
        private void OnPrintConfigurationCommand(object obj)
        {
            // Each call makes a new instance, so the page can never equal _content. SwitchTo
            // therefore prompts and publishes even when a print page is already on display, and
            // the new page is hooked afresh.
            SwitchTo(Hook(new PrintConfigureControlViewModel(_moduleApiService, _eventAggregator)));
        }
        private void OnArchiveSettingsCommand(object obj)
        {
            // Built on first use with the module configuration read at that moment; later
            // selections show the same instance with whatever state it has kept.
            if (_archiveSettingsViewModel == null)
                _archiveSettingsViewModel = Hook(new ArchiveSettingsViewModel(_moduleApiService.GetModuleConfiguration(), _moduleApiService, this, ModuleInfo.ModuleID, _eventAggregator));
            SwitchTo(_archiveSettingsViewModel);
        }

        private void OnTemplateManagementCommand(object obj)
        {
            // Like the archive page, this page is created and hooked once, so its event handlers
            // are attached a single time.
            if (_templateManagerViewModel == null)
                _templateManagerViewModel = Hook(new TemplateManagerViewModel(_moduleApiService, _eventAggregator));
            SwitchTo(_templateManagerViewModel);
        }

        /// <summary>
        /// Before another page is shown, the page left asks whether to store its unsaved changes
        /// (SaveDataViaDialog); on PrepareSwitchSettingsType the pages drop what was not stored.
        /// </summary>
        private void SwitchTo(ISettings page)
        {
            // Skipped for the first page, when _content is null, and when a cached page is
            // selected again, so neither case prompts or notifies the other pages.
            if (_content != null && _content != page)
            {
                // Runs while _content still points at the page being left, so the dialog works on
                // that page and not on the new one.
                _saveDialog.AskAndSaveAnyUnsavedData(_content, _moduleApiService);
                _eventAggregator.GetEvent<PrepareSwitchSettingsType>().Publish(new PrepareParam { Sender = this });
            }
            Content = page;
        }

        /// <summary>
        /// A page that saved and closes (SettingsSaved) or asks to close (CloseSettingsView) closes
        /// the window without asking, as it has nothing left to store.
        /// </summary>
        private T Hook<T>(T page) where T : ISettings
        {
            // Both events share one handler. The page passed in is returned, so the call can wrap
            // a constructor.
            page.SettingsSaved += Page_Close;
            page.CloseSettingsView += Page_Close;
            return page;
        }

        private void Page_Close(object sender, EventArgs e)
        {
            // PassedData true makes DoCloseSettingsWindow close without checking IsDirty; the page
            // that raised the event is sent as Sender.
            _eventAggregator.GetEvent<DoCloseSettingsWindow>().Publish(new DoParam { Sender = sender, PassedData = true });
        }


        private ArchiveSettingsViewModel _archiveSettingsViewModel;
        private TemplateManagerViewModel _templateManagerViewModel;
        private string _archiveSettingsText;
        private int _LanguageID;


        private string GetResource(string key)
        {
            return _moduleApiService.GetResourceTexts(key, _LanguageID);
        }
        /// <summary>
        /// Assigning a new value does not refresh the tab texts read in the constructor, while
        /// prompt texts fetched later by DoShowUnsavedSettingsMessageBox use the new value.
        /// </summary>
        public int LanguageID { get { return _LanguageID; } set { _LanguageID = value; } }
        /// <summary>
        /// These text setters raise no change notification, so a view bound to them does not see a
        /// later assignment.
        /// </summary>
        public string ArchiveSettingsText { get { return _archiveSettingsText; } set { _archiveSettingsText = value; } }

        private string _printConfigurationText;
        public string PrintConfigurationText { get { return _printConfigurationText; } set { _printConfigurationText = value; } }

        private string _templateManagementText;
        public string TemplateManagementText { get { return _templateManagementText; } set { _templateManagementText = value; } }


        private string _settingsText;
        public string SettingsText { get { return _settingsText; } set { _settingsText = value; } }
        /// <summary>
        /// Raised by DoCloseSettingsWindow; with no subscriber, the close request has no effect
        /// there.
        /// </summary>
        public event CloseWindowDelegate CloseWindow;

        /// <summary>
        /// Closes when the page shown is not dirty (a page left has stored or dropped its changes),
        /// or when PassedData forces it. PassedData must be a boxed bool, or the cast throws.
        /// </summary>
        private void DoCloseSettingsWindow(DoParam obj)
        {
            // The conditions short-circuit from left to right, so the cast of PassedData is
            // reached only when a page is shown and dirty; e.g. a null PassedData throws only in
            // that case.
            if (_content == null || !_content.IsDirty || (bool)obj.PassedData == true)
            {
                if (CloseWindow != null)
                    CloseWindow();
            }
            else
            {
                // Otherwise the close is turned into a prompt. OKCancel false means the shown page
                // is saved (OK) or not (Cancel) before the close goes ahead.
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
        /// Picks the branch by the exact runtime type of Content, so a type derived from one of the
        /// three matches none, and a null Content throws at GetType. Each branch shows an OK/Cancel
        /// prompt and then acts on obj.DoDescription.
        /// </summary>
        private void DoShowUnsavedSettingsMessageBox(DoMessageBoxParam obj)
        {
            if (Content.GetType() == typeof(ArchiveSettingsViewModel))
            {
                // The caption shows the confirmation text when OKCancel is true and the
                // unsaved-changes text otherwise.
                int value = _moduleApiService.ShowBoxMessageBox(GetResource("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_ARCHIVE_CHANGES"), (obj.OKCancel ? GetResource("MODULE_PROMPT_BOX_CAPTION_CONFIRMATION") : GetResource("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_ARCHIVE")), DialogInterop.DialogForm.PromptBox.PBoxButton.OKCancel);

                // With OKCancel false, returned values 1 and 2 both proceed and the page is saved
                // first on 1 only. With OKCancel true, only 1 proceeds and nothing is saved first.
                bool save = !obj.OKCancel && value == 1;
                if (value == 1 || (!obj.OKCancel && value == 2))
                {
                    if (save)
                    {
                        // The save runs before the switch below, so the case that follows sees the
                        // page's data already stored.
                        _archiveSettingsViewModel.JournalSaveDataExecute(this);
                    }

                    switch (obj.DoDescription)
                    {
                        // Closing casts AutomatedCloseView to JournalSettingsWindow and sets its
                        // DialogResult to false, which in WPF closes a window opened with
                        // ShowDialog; a view of another type makes the cast throw.
                        case DoMessageBoxParam.Descriptor.CloseSettingsWindow:
                            ((JournalSettingsWindow)_moduleApiService.AutomatedCloseView).DialogResult = false;
                            // Shown only when nothing was saved, e.g. OKCancel false with answer
                            // 2, or OKCancel true with answer 1.
                            if (!save)
                                _moduleApiService.CallbackModuleFunction(CallBackFunctions.ShowJournalSettingsCancelledMessage);
                            // With the flag cleared, a later DoCloseSettingsWindow passes its
                            // dirty check and closes without another prompt.
                            _archiveSettingsViewModel.IsDirty = false;
                            break;
                        case DoMessageBoxParam.Descriptor.CancelSettingChanges:
                            // Calls the page's UpdateFromChanged and disables its save button;
                            // IsDirty is not touched here.
                            _archiveSettingsViewModel.UpdateFromChanged();
                            _archiveSettingsViewModel.ArchiveEditableBar.IsSaveButtonEnabled = false;
                            break;
                        case DoMessageBoxParam.Descriptor.SaveSettingChanges:
                            // With OKCancel true nothing was saved above, so this call is the only
                            // save for that answer.
                            _archiveSettingsViewModel.OnJournalSaveDataCommand(this);
                            break;
                        case DoMessageBoxParam.Descriptor.SaveTemplateChanges:
                            // Template save requests have no effect on the archive page.
                            break;
                    }
                }
            }
            else if (Content.GetType() == typeof(PrintConfigureControlViewModel))
            {
                // Taken from Content, since print pages are not kept in a field and a new one is
                // built on every switch.
                PrintConfigureControlViewModel printConfigurationViewModel = (PrintConfigureControlViewModel)Content;
                int value = _moduleApiService.ShowBoxMessageBox(GetResource("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_PRINT_CHANGES"), (obj.OKCancel ? GetResource("MODULE_PROMPT_BOX_CAPTION_CONFIRMATION") : GetResource("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_ARCHIVE")), DialogInterop.DialogForm.PromptBox.PBoxButton.OKCancel);

                bool save = !obj.OKCancel && value == 1;
                if (value == 1 || (!obj.OKCancel && value == 2))
                {
                    if (save)
                    {
                        printConfigurationViewModel.JournalSaveDataExecute(this);
                    }

                    switch (obj.DoDescription)
                    {
                        case DoMessageBoxParam.Descriptor.CloseSettingsWindow:
                            ((JournalSettingsWindow)_moduleApiService.AutomatedCloseView).DialogResult = false;
                            if (!save)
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
                // Setting cancel and save requests do nothing here; SaveTemplateChanges saves the
                // page, and so does OK on closing.
                int value = _moduleApiService.ShowBoxMessageBox(GetResource("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_TEMPLATE_CHANGES"), (obj.OKCancel ? GetResource("MODULE_PROMPT_BOX_CAPTION_CONFIRMATION") : GetResource("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_TEMPLATE")), DialogInterop.DialogForm.PromptBox.PBoxButton.OKCancel);

                bool save = !obj.OKCancel && value == 1;
                if (value == 1 || (!obj.OKCancel && value == 2))
                {
                    if (save)
                    {
                        // The template page is saved with SaveSettingsWithoutClose, unlike the
                        // JournalSaveDataExecute call used for the other two pages.
                        _templateManagerViewModel.SaveSettingsWithoutClose();
                    }

                    switch (obj.DoDescription)
                    {
                        case DoMessageBoxParam.Descriptor.CloseSettingsWindow:
                            ((JournalSettingsWindow)_moduleApiService.AutomatedCloseView).DialogResult = false;
                            if (!save)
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
