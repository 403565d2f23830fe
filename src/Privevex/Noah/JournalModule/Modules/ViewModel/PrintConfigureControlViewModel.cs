using System;
using System.Collections.Generic;
using System.Windows.Input;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.NoahModel;
using Microsoft.Practices.Prism.Events;
using JournalModule.Modules.ViewModel;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// Provides the view with view model featuers. This is accomplished through 
    /// the only interaction point between this class and the view, the CloseCommand: the
    /// PrintConfigureControl hands itself over through it once loaded, and the page stores the
    /// configuration through the control (CloseControl), whenever the control reports a
    /// committed edit (SaveCallback) or the settings window asks.
    /// </summary>
    public class PrintConfigureControlViewModel : Privevex.Noah.JournalModule.Infrastructure.ViewModelBase, ISettings
    {
        #region Public Interface

        private IModuleAPIService _moduleApiService;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Constructor. Reads the stored configuration and what the control needs from Noah, and
        /// subscribes to the settings events.
        /// </summary>
        public PrintConfigureControlViewModel(IModuleAPIService moduleApiService, IEventAggregator eventAggregator)
        {
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            _config = GetPrintConfig();
            _regionCode = moduleApiService.GetRegionId();
            _languageID = moduleApiService.GetLanguageId();
            _manufacturerDataAccess = moduleApiService.ManufacturerDataAccess;
            _ComponentName = ComponentName.JournalModule;
            _MsgBoxCaption = moduleApiService.GetResourceString("MODULE_WINDOW_SETTINGS_TAB_PRINT_CONFIGURATION");
            _saveSettingsCallBack = SaveSettingsWithoutClose;
            _CloseCommand = new RelayCommand(OnCloseCommand);
            
            // The subscriptions are kept until a DoEvent arrives, which removes both of them.
            SubscriptionToken_PrepareSwitchSettingsType = _eventAggregator.GetEvent<PrepareSwitchSettingsType>().Subscribe(this.PrepareSwitchSettingsType);
            SubscriptionToken_DoUnsubscribeSettingsEvents = _eventAggregator.GetEvent<DoUnsubscribeSettingsEvents>().Subscribe(this.DoUnsubscribeSettingsEvents);
        }

        #region Properties

        private ICommand _CloseCommand;

        public ICommand CloseCommand
        {
            get { return _CloseCommand; }
            set { _CloseCommand = value; }
        }

        private PrintConfig _config;
        /// <summary>
        /// The print settings the control edits; Reset replaces them with the stored ones.
        /// </summary>
        public PrintConfig Config
        {
            get { return _config; }
            set { _config = value; OnPropertyChanged("Config"); }
        }

        private int _regionCode;
        public int RegionCode
        {
            get { return _regionCode; }
            set { _regionCode = value; }
        }

        private string _MsgBoxCaption;

        public string MsgBoxCaption
        {
            get { return _MsgBoxCaption; }
            set { _MsgBoxCaption = value; }
        }

        private System.Windows.Visibility _SaveAsDefaultVisibility;
        public System.Windows.Visibility SaveAsDefaultVisibility
        {
            get { return _SaveAsDefaultVisibility; }
            set { _SaveAsDefaultVisibility = value; }
        }

        private ComponentName _ComponentName;

        public ComponentName ComponentName
        {
            get { return _ComponentName; }
            set { _ComponentName = value; }
        }

         private int _languageID;
        public int LanguageID
        {
            get { return _languageID; }
            set { _languageID = value; }
        }

        private Privevex.Noah.InternalComponents.IManufacturerDataAccess _manufacturerDataAccess;
        public Privevex.Noah.InternalComponents.IManufacturerDataAccess ManufacturerDataAccess
        {
            get { return _manufacturerDataAccess; }
            set { _manufacturerDataAccess = value; }
        }
        private Action _saveSettingsCallBack;

        public Action SaveSettingsCallBack
        {
            get { return _saveSettingsCallBack; }
            set { _saveSettingsCallBack = value; }
        }

        /// <summary>
        /// Clears the previous sender first, so a null argument leaves no stale sender behind and
        /// saves nothing. SaveSettingsCallBack must be assigned before a non-null close, or the
        /// call throws.
        /// </summary>
        private void OnCloseCommand(object obj)
        {
            this.CloseCommandSender = null;
            if (obj == null)
            {
                return;
            }

            CloseCommandSender = obj;
            SaveSettingsCallBack();
        }

        /// <summary>
        /// The object whose close command asked for the save.
        /// </summary>
        public object CloseCommandSender { get; set; }

        public EditableBar PrintConfigurationEditableBar { get; } = new EditableBar();

        public void JournalSaveDataExecute(object owner)
        {
            SaveSettingsWithoutClose();
        }

        public void OnJournalSaveDataCommand(object owner)
        {
            SaveSettings();
        }

        /// <summary>
        /// Takes the stored configuration back, dropping unsaved changes.
        /// </summary>
        public void UpdateFromChanged()
        {
            Reset();
        }

        #endregion

        #endregion


        #region ISettings Members

        private bool _isDirty;
        /// <summary>
        /// Bound both ways to the control's IsDirty: an edit in the control sets it, a save or
        /// reset clears it there too.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; OnPropertyChanged("IsDirty"); }
        }

        public void SaveSettings()
        {
            SaveSettingsWithoutClose();
            OnSettingsSaved();
        }

        /// <summary>
        /// The control stores the configuration and its fields when it has changes (CloseControl);
        /// before it has handed itself over there is nothing edited to store.
        /// </summary>
        public void SaveSettingsWithoutClose()
        {
            PrintConfigureControl control = CloseCommandSender as PrintConfigureControl;
            if (control != null)
                control.CloseControl();
            IsDirty = false;
            PrintConfigurationEditableBar.IsSaveButtonEnabled = false;
        }


        public event EventHandler SettingsSaved;

        protected virtual void OnSettingsSaved()
        {
            if (SettingsSaved != null)
            {
                SettingsSaved(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The stored configuration, with the user's stored signature in the image that the
        /// control's signature dialog fills for its Signature setting.
        /// </summary>
        private PrintConfig GetPrintConfig()
        {
            PrintConfig config = DataAccessHandler.GetPrintConfig();
            RefreshData output;
            ExecResult result;
            if (_moduleApiService.ManufacturerDataAccess.GetSignature(UserData.User.UserId, config, out output, out result))
            {
                if (config.Signature != 0)
                    config.ImageBitmapRight2 = output.UserSignatureImage;
                else
                    config.ImageBitmapLeft2 = output.UserSignatureImage;
            }
            return config;
        }

        /// <summary>
        /// Takes the stored configuration back; edits not stored are not stored later.
        /// </summary>
        public void Reset()
        {
            Config = GetPrintConfig();
            IsDirty = false;
            PrintConfigurationEditableBar.IsSaveButtonEnabled = false;
        }

        /// <summary>
        /// Puts the default settings into the configuration; they are stored with the next save.
        /// </summary>
        public void ResetToDefault()
        {
            DataAccessHandler.ResetToDefaultPrintConfig(Config);
            IsDirty = true;
            PrintConfigurationEditableBar.IsSaveButtonEnabled = true;
        }

        public void PreSaveSettings(List<SettingType> settings, ref IModuleAPIService moduleAPIService)
        {
            if (IsDirty && moduleAPIService.ShowBoxMessageBox(moduleAPIService.GetResourceString("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_PRINT_CHANGES"),
                    moduleAPIService.GetResourceString("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_ARCHIVE"), DialogInterop.DialogForm.PromptBox.PBoxButton.OKCancel) == 1)
                SaveSettingsWithoutClose();
        }


        public event EventHandler CloseSettingsView;

        protected virtual void OnCloseSettingsView()
        {
            if (CloseSettingsView != null)
            {
                CloseSettingsView(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Subscribe Events

        /// <summary>
        /// Unsubscribes only when this instance raised the event and its recorded close sender
        /// matches the "WMPToolWindowCommandSender" entry. The indexer throws if that key is
        /// missing.
        /// </summary>
        private void PrepareSwitchSettingsType(PrepareParam obj)
        {
            if (this == obj.Sender &&
                null != CloseCommandSender && CloseCommandSender.Equals(obj.WeakParam["WMPToolWindowCommandSender"] as IViewCaller))
            {
                _eventAggregator.GetEvent<PrepareSwitchSettingsType>().Unsubscribe(SubscriptionToken_PrepareSwitchSettingsType);
            }
        }

        /// <summary>
        /// Any DoEvent, whatever its content, removes both subscriptions, so after one arrives this
        /// instance stops receiving either event.
        /// </summary>
        private void DoUnsubscribeSettingsEvents(DoParam obj)
        {
            _eventAggregator.GetEvent<PrepareSwitchSettingsType>().Unsubscribe(SubscriptionToken_PrepareSwitchSettingsType);
            _eventAggregator.GetEvent<DoUnsubscribeSettingsEvents>().Unsubscribe(SubscriptionToken_DoUnsubscribeSettingsEvents);
        }

        #endregion

        #region Instance Private
        private Microsoft.Practices.Prism.Events.SubscriptionToken SubscriptionToken_PrepareSwitchSettingsType;
        private Microsoft.Practices.Prism.Events.SubscriptionToken SubscriptionToken_DoUnsubscribeSettingsEvents;
        #endregion
    }
}
