using System;
using System.Collections.Generic;
using System.Windows.Input;
using Privevex.Noah.ExternalComponents;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Infrastructure;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using JournalModule.Modules.ViewModel;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// Provides the view with view model featuers. This is accomplished through 
    /// the only interaction point between this class and the view, the CloseCommand.
    /// </summary>
    public class PrintConfigureControlViewModel : Privevex.Noah.JournalModule.Infrastructure.ViewModelBase, ISettings
    {
        #region Public Interface

        private IModuleAPIService _moduleApiService;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Constructor. Subscribes to the settings events.
        /// </summary>
        public PrintConfigureControlViewModel(IModuleAPIService moduleApiService, IEventAggregator eventAggregator)
        {
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            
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
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        /// <summary>
        /// The ISettings operations here have empty bodies and are kept only to satisfy the
        /// interface.
        /// </summary>
        public void SaveSettings()
        {
        }


        public void SaveSettingsWithoutClose()
        {
        }


        public event EventHandler SettingsSaved;

        protected virtual void OnSettingsSaved()
        {
            if (SettingsSaved != null)
            {
                SettingsSaved(this, EventArgs.Empty);
            }
        }

        public void Reset()
        {
        }

        public void ResetToDefault()
        {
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
