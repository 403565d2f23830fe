using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using DialogInterop.DialogForm;
using JournalModule.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Noah;
using PRIVEVEX.Privevex.Noah.BusinessJournal.Modules.Business;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Modules.Receiver;
using Privevex.Noah.NoahModel;
using Unity;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    /// <summary>
    /// The module's link to the Noah host: the open patient, the journal entries and attached files
    /// Noah stores as the patient's actions, the module data (configuration and templates), the
    /// user, and the events Noah raises, which it passes on through the event aggregator.
    /// </summary>
    public class ModuleAPIService : IModuleAPIService
    {
        #region Fields

        private const string ModuleConfigurationKey = "ModuleConfiguration";
        private const string JournalTemplateKey = "JournalTemplate.";

        private readonly IEventAggregator _eventAggregator;
        private readonly IUnityContainer _container;
        private readonly NoahHost _noah;

        private bool _isDirty;
        private bool _isSaving;
        private bool _isFocusChangeAllowed = true;

        /// <summary>
        /// The action kinds and callbacks GetActionInfo has subscribed, so a callback handed in
        /// again is not subscribed twice.
        /// </summary>
        private readonly HashSet<(NoahAction, Delegate)> _actionInfoCallbacks = new HashSet<(NoahAction, Delegate)>();

        /// <summary>
        /// The journal entry SaveAction() stores, as set through SetActionId, SetpublicBlob,
        /// SetDescription and SetEvaluationTimeStamp. Its id is also the entry that attached files
        /// are saved to.
        /// </summary>
        private int _actionId;
        private byte[] _publicBlob;
        private string _description;
        private DateTime _evaluationTimeStamp;

        #endregion

        #region Constructor, connecting

        public ModuleAPIService(IEventAggregator eventAggregator, IUnityContainer container, NoahHost noah)
        {
            _eventAggregator = eventAggregator;
            _container = container;
            _noah = noah;
            ManufacturerDataAccess = new ManufacturerDataAccess(noah);

            _eventAggregator.GetEvent<DoSetActionIsDirty>().Subscribe(p => _isDirty = p.Value);
            _eventAggregator.GetEvent<DoSetIsSaving>().Subscribe(p => _isSaving = p.Value);
            _eventAggregator.GetEvent<DoSetDoSetIsFocusChangeAllowed>().Subscribe(p => _isFocusChangeAllowed = p.Value);
            // Saving stores the entry the views have set and answers its id.
            _eventAggregator.GetEvent<DoSaveAction>().Subscribe(p => p.Value = SaveAction());
        }

        /// <summary>
        /// Raised whenever Noah tells the module something: as it connects and when the patient
        /// changes, before the matching event is published.
        /// </summary>
        public event EventHandler EventFromNoah;

        /// <summary>
        /// The Noah session; null while not connected.
        /// </summary>
        public NoahProperties NoahProperties { get; private set; }

        /// <summary>
        /// Listens to Noah and reports the open patient as DidChangePatient. False when already
        /// connected.
        /// </summary>
        public bool Connect2Noah()
        {
            if (NoahProperties != null)
                return false;
            NoahProperties = new NoahProperties();
            UserData.User.UserId = _noah.User.Id;
            _noah.PatientChanged += Noah_PatientChanged;
            Noah_PatientChanged(_noah, new PatientChangedEventArgs(_noah.CurrentPatient, false));
            return true;
        }

        public void DisconnectFromNoahAtStartUp()
        {
            _noah.PatientChanged -= Noah_PatientChanged;
            NoahProperties = null;
        }

        public void Dispose()
        {
            DisconnectFromNoahAtStartUp();
        }

        /// <summary>
        /// Publishes DidChangePatient, or DidUpdatePatient when the open patient's data changed,
        /// with the patient as the banner shows it in WeakParam["Patient"]; without it when the
        /// patient was closed.
        /// </summary>
        private void Noah_PatientChanged(object sender, PatientChangedEventArgs e)
        {
            EventFromNoah?.Invoke(this, EventArgs.Empty);

            DidParam param = new DidParam { Sender = this };
            if (e.Patient != null)
                param.WeakParam["Patient"] = new PatientBannerPatient
                {
                    FirstName = e.Patient.FirstName,
                    LastName = e.Patient.LastName,
                    Born = e.Patient.BirthDate,
                    Gender = e.Patient.Gender,
                    SocialSecNo = e.Patient.SocialSecNo,
                    Title = e.Patient.Title,
                    LanguageId = GetLanguageId()
                };

            if (e.Updated)
                _eventAggregator.GetEvent<DidUpdatePatient>().Publish(param);
            else
                _eventAggregator.GetEvent<DidChangePatient>().Publish(param);
        }

        #endregion

        #region Patient

        /// <summary>
        /// The open patient; null when none is open.
        /// </summary>
        public NoahPatientModel GetCurrentPatient(bool allowSelectionByUser = true)
        {
            return _noah.CurrentPatient == null ? null : ToPatientModel(new NoahPatientModel(), _noah.CurrentPatient);
        }

        /// <summary>
        /// The FullPatientData of the patient asked for.
        /// </summary>
        public object RequestData(FullAddressRequest request)
        {
            return ToPatientModel(new FullPatientData(), _noah.Patients.First(p => p.Id == request.PatientId));
        }

        private static T ToPatientModel<T>(T model, Patient patient) where T : NoahPatientModel
        {
            model.Id = patient.Id;
            model.Name = patient.FirstName + " " + patient.LastName;
            model.CountryId = patient.CountryId;
            model.Country = patient.Country;
            model.State = patient.State;
            model.City = patient.City;
            model.Address = patient.Address;
            model.Birthday = patient.BirthDate.ToShortDateString();
            model.TelNo = patient.TelNo;
            model.MobileNo = patient.MobileNo;
            model.FaxNo = patient.FaxNo;
            return model;
        }

        #endregion

        #region Journal entries and attached files

        /// <summary>
        /// The open patient's journal entries, each followed by its archived versions (newest
        /// first) when ShowArchived is set; the configuration is read only for an entry that has
        /// such versions.
        /// </summary>
        public ObservableCollection<NoahAction> GetActionsForPatient()
        {
            ObservableCollection<NoahAction> actions = new ObservableCollection<NoahAction>();
            if (_noah.CurrentPatient == null)
                return actions;

            foreach (PatientAction data in _noah.GetActions(_noah.CurrentPatient.Id).Where(IsJournalEntry))
            {
                actions.Add(ToNoahAction(data, new NoahActionModel { ElementType = "T" }));
                IList<PatientAction> versions = _noah.GetEarlierVersions(data.Id);
                if (versions.Count > 0 && ShowArchived)
                    foreach (PatientAction version in versions)
                        actions.Add(ToNoahAction(version, new NoahActionModel { ElementType = "T" }));
            }
            return actions;
        }

        /// <summary>
        /// The attached files saved to the journal entry; none without an open patient.
        /// </summary>
        public ObservableCollection<NoahAction> GetAttachedFileActionsForPatient(NoahAction noahActionJournal)
        {
            if (_noah.CurrentPatient == null)
                return new ObservableCollection<NoahAction>();
            return new ObservableCollection<NoahAction>(_noah.GetActions(_noah.CurrentPatient.Id)
                .Where(a => a.ParentId == noahActionJournal.Id && a.CommandCode == ModuleInfo.AttachedFileCode && a.FormatCode == ModuleInfo.AttachedFileFormat)
                .Select(a => ToNoahAction(a, new NoahAction())));
        }

        /// <summary>
        /// Null when Noah has no action with that id.
        /// </summary>
        public NoahAction GetNoahActionForAttachedFile(int id)
        {
            PatientAction data = _noah.GetAction(id);
            return data == null ? null : ToNoahAction(data, new NoahAction());
        }

        /// <summary>
        /// Stores a new action (Id 0) or updates the stored one, with the journal entry's codes or
        /// the attached file's; a new attached file is saved to the entry last set or saved. The
        /// action gets Noah's id and dates, and the id is returned.
        /// </summary>
        public int SaveAction(NoahAction action, bool isJournalAction)
        {
            PatientAction data = action.Id == 0
                ? new PatientAction { PatientId = _noah.CurrentPatient.Id, ParentId = isJournalAction ? 0 : _actionId }
                : _noah.GetAction(action.Id);
            data.ModuleId = ModuleInfo.ModuleID;
            data.CommandCode = isJournalAction ? (short)ModuleInfo.JournalEntryCode : ModuleInfo.AttachedFileCode;
            data.FormatCode = isJournalAction ? (short)ModuleInfo.JournalEntryFormat : ModuleInfo.AttachedFileFormat;
            data.Description = action.Description;
            data.PublicData = action.PublicData;
            data.CreateDate = action.CreateDateTime;

            if (action.Id == 0)
                action.Id = _noah.AddAction(data);
            else
                _noah.UpdateAction(data);
            ToNoahAction(_noah.GetAction(action.Id), action);
            return action.Id;
        }

        /// <summary>
        /// Stores the journal entry set through SetActionId, SetpublicBlob, SetDescription and
        /// SetEvaluationTimeStamp and returns its id, which becomes the entry set.
        /// </summary>
        public int SaveAction()
        {
            NoahAction action = new NoahActionModel { Id = _actionId, Description = _description, PublicData = _publicBlob, CreateDateTime = _evaluationTimeStamp };
            _actionId = SaveAction(action, true);
            return _actionId;
        }

        /// <summary>
        /// The entry SaveAction() updates (0 for a new one) and that attached files are saved to.
        /// </summary>
        public void SetActionId(int value)
        {
            _actionId = value;
        }

        /// <summary>
        /// The entry's text: it is stored as the entry blob (NoahEntityBytes) of a template holding
        /// the text.
        /// </summary>
        public void SetpublicBlob(string value)
        {
            _publicBlob = NoahEntityBytes.DataToEntityData(new JournalTemplate(0) { JournalText = Encoding.Unicode.GetBytes(value) });
        }

        /// <summary>
        /// The entry's subject.
        /// </summary>
        public void SetDescription(string value)
        {
            _description = value;
        }

        /// <summary>
        /// The entry's date; left at its default, Noah dates it now.
        /// </summary>
        public void SetEvaluationTimeStamp(DateTime dateTime)
        {
            _evaluationTimeStamp = dateTime;
        }

        public void SetFileActions(List<NoahAction> fileActionsToBeAdded, List<NoahAction> fileActionsToBeDeleted)
        {
            foreach (NoahAction action in fileActionsToBeAdded)
                SaveAction(action, false);
            foreach (NoahAction action in fileActionsToBeDeleted)
                DeleteAction(action);
        }

        /// <summary>
        /// Deletes the action and the attached files saved to it; false when Noah has no such
        /// action.
        /// </summary>
        public bool DeleteAction(NoahAction action)
        {
            PatientAction data = _noah.GetAction(action.Id);
            if (data == null)
                return false;
            foreach (PatientAction file in _noah.GetActions(data.PatientId).Where(a => a.ParentId == data.Id))
                _noah.DeleteAction(file.Id);
            return _noah.DeleteAction(data.Id);
        }

        public bool ShowArchived
        {
            get { return GetModuleConfiguration().ShowArchived; }
        }

        public bool IsEditOldActionsAllowed()
        {
            return GetModuleConfiguration().EditOldActionsAllowed;
        }

        public bool IsActionFromToday(NoahAction action)
        {
            return action.CreateDateTime.Date == DateTime.Today;
        }

        /// <summary>
        /// Entries of today are editable; older ones when the archive settings allow it.
        /// </summary>
        public bool IsActionEditable(NoahAction action)
        {
            return IsActionFromToday(action) || IsEditOldActionsAllowed();
        }

        private static bool IsJournalEntry(PatientAction data)
        {
            return (data.ModuleId == ModuleInfo.ModuleID || data.ModuleId == ModuleInfo.PreviousVersionModuleID)
                && data.CommandCode == ModuleInfo.JournalEntryCode && data.FormatCode == ModuleInfo.JournalEntryFormat;
        }

        private static NoahAction ToNoahAction(PatientAction data, NoahAction action)
        {
            action.Id = data.Id;
            action.ModuleId = data.ModuleId;
            action.CommandCode = data.CommandCode;
            action.FormatCode = data.FormatCode;
            action.Description = data.Description;
            action.PublicData = data.PublicData;
            action.CreateDateTime = data.CreateDate;
            action.LastModified = data.ChangeDate;
            action.KartDate = data.CreateDate.ToString("d");
            return action;
        }

        #endregion

        #region Module data: configuration and templates

        /// <summary>
        /// The stored configuration; a new one when none is stored.
        /// </summary>
        public ModuleConfiguration GetModuleConfiguration()
        {
            byte[] data = _noah.GetModuleData(ModuleConfigurationKey);
            ModuleConfiguration mc = data == null ? new ModuleConfiguration() : ModuleConfiguration.FromByteArray(data);
            mc.Templates = GetJournalTemplates().Where(t => t.Active).OrderBy(t => t.SortOrder)
                .Select(t => new TemplateEntry { JournalText = t.JournalTextStr }).ToList();
            return mc;
        }

        public void SetModuleConfiguration(ModuleConfiguration mc)
        {
            _noah.PutModuleData(ModuleConfigurationKey, mc.ToByteArray());
        }

        /// <summary>
        /// The stored templates, one per category at most, in the order of the categories.
        /// </summary>
        public IEnumerable<JournalTemplate> GetJournalTemplates()
        {
            List<JournalTemplate> templates = new List<JournalTemplate>();
            foreach (TemplateCategory category in _noah.TemplateCategories)
            {
                byte[] blob = _noah.GetModuleData(JournalTemplateKey + category.Id);
                if (blob != null)
                    templates.Add(JournalTemplate.FromBlob(blob));
            }
            return templates;
        }

        /// <summary>
        /// One template a category: it carries the category's id and name only.
        /// </summary>
        public IEnumerable<JournalTemplate> GetTemplateCategories()
        {
            return _noah.TemplateCategories.Select(c => new JournalTemplate { CategoryId = c.Id, CategoryName = c.Name }).ToList();
        }

        /// <summary>
        /// Stores each template under its category; a template marked Deleted is removed.
        /// </summary>
        public void SaveJournalTemplates(List<JournalTemplate> templates)
        {
            foreach (JournalTemplate template in templates)
            {
                if (template.Deleted)
                    DeleteJournalTemplate(template.CategoryId);
                else
                    _noah.PutModuleData(JournalTemplateKey + template.CategoryId, template.ToBlob());
            }
            _eventAggregator.GetEvent<DidAddUpdateOrDeleteJournalTemplate>().Publish(new DoParam { Sender = this });
        }

        public void DeleteJournalTemplate(int categoryId)
        {
            _noah.DeleteModuleData(JournalTemplateKey + categoryId);
            _eventAggregator.GetEvent<DidAddUpdateOrDeleteJournalTemplate>().Publish(new DoParam { Sender = this });
        }

        #endregion

        #region User, manufacturers, texts

        public IManufacturerDataAccess ManufacturerDataAccess { get; private set; }

        public Dictionary<int, string> GetManufacturerNameDictionary()
        {
            return _noah.Manufacturers.ToDictionary(m => m.Id, m => m.Name);
        }

        public int GetLanguageId()
        {
            return _noah.User.LanguageId;
        }

        public int GetRegionId()
        {
            return _noah.User.RegionId;
        }

        public bool GetUserAreaRulePermission(NoahModuleAreas area, NoahModuleRules rule, string filterName)
        {
            return _noah.User.HasRight(area.ToString(), rule.ToString(), filterName);
        }

        public string GetResourceString(string key)
        {
            return LocaleResourceWrapper.GetResource(key, GetLanguageId());
        }

        public string GetResourceTexts(string key, int languageId)
        {
            return LocaleResourceWrapper.GetResource(key, languageId);
        }

        #endregion

        #region Module state

        public bool IsDirty
        {
            get { return _isDirty; }
        }

        public bool IsSaving
        {
            get { return _isSaving; }
        }

        public bool IsFocusChangeAllowed
        {
            get { return _isFocusChangeAllowed; }
        }

        /// <summary>
        /// The settings window the module has open; the code that opens it sets it.
        /// </summary>
        public object AutomatedCloseView { get; set; }

        #endregion

        #region Dialogs, threads, closing

        /// <summary>
        /// The dialog service the container holds.
        /// </summary>
        public IViewDialog ViewDialog
        {
            get { return _container.Resolve<IViewDialog>(); }
        }

        public int ShowBoxMessageBox(string text, string caption, PromptBox.PBoxButton button)
        {
            return PromptBox.Show(text, caption, button);
        }

        public void CallbackModuleFunction(CallBackFunctions function)
        {
            if (function == CallBackFunctions.ShowJournalSettingsCancelledMessage)
                ViewDialog.ShowDialogMessageBox(null, GetResourceString("MODULE_WINDOW_MESSAGE_SETTINGS_CANCELLED"),
                    GetResourceString("MODULE_PROMPT_BOX_CAPTION_SETTINGS"), MessageBoxButton.OK, MessageBoxImage.Information, GetLanguageId());
        }

        /// <summary>
        /// Runs the action on the application's UI thread when there is one, else directly.
        /// </summary>
        public void ExecuteIfInUIThread(Action action)
        {
            Dispatcher dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
                dispatcher.Invoke(action);
            else
                action();
        }

        public void CloseNoah()
        {
            _noah.Close();
        }

        #endregion

        #region Action events

        /// <summary>
        /// Of the action kinds Noah carries out closing the patient (CloseAction).
        /// </summary>
        public void FireActionEvent(NoahAction action, DoParam param)
        {
            if (action == NoahAction.CloseAction)
            {
                _noah.ClosePatient();
                param.MarkAsHandled();
            }
        }

        public void GetActionInfo(DoParam param, Action<DidParam> callback)
        {
            if (!_actionInfoCallbacks.Add((param.Action, callback)))
                return;
            if (param.Action == NoahAction.DidChangePatient)
                _eventAggregator.GetEvent<DidChangePatient>().Subscribe(callback);
            else if (param.Action == NoahAction.DidUpdatePatient)
                _eventAggregator.GetEvent<DidUpdatePatient>().Subscribe(callback);
        }

        public void GetActionInfo(DoParam param, Action<PrepareParam> callback)
        {
            if (_actionInfoCallbacks.Add((param.Action, callback)))
                _eventAggregator.GetEvent<PrepareSaveAction>().Subscribe(callback);
        }

        public void GetActionInfo(DoParam param, Action<CanSetActionParam> callback)
        {
            if (_actionInfoCallbacks.Add((param.Action, callback)))
                _eventAggregator.GetEvent<CanSetAction>().Subscribe(callback);
        }

        public void GetActionInfo(DoParam param, Action<DoParam<NoahAction>> callback)
        {
            if (_actionInfoCallbacks.Add((param.Action, callback)))
                _eventAggregator.GetEvent<DoSetAction>().Subscribe(callback);
        }

        #endregion
    }
}
