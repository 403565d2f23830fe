using System;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.ExternalComponents;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View.Controls;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// View Model for the Patient Banner Control.
    /// </summary>
    public class PatientBannerViewModel : Privevex.Noah.JournalModule.Infrastructure.ViewModelBase, IPatientBannerViewModel, IViewModel
    {
        #region Main
        /// <summary>
        /// View model for the patient banner: it shows the open patient's details and asks Noah to
        /// close the patient.
        /// </summary>
        private IModuleAPIService _moduleApiService;
        private IEventAggregator _eventAggregator;

        #region Properties

        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        private PatientBannerPatient _patient;
        private string _test;

        public string test
        {
            get { return _test; }
            set { _test = value; }
        }
        private DateTime _born;

        public DateTime Born
        {
            get { return _born; }
            set { _born = value; }
        }

        private GenderEnum _gender;

        public GenderEnum Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }

        private string _socialSecNo;

        public string SocialSecNo
        {
            get { return _socialSecNo; }
            set { _socialSecNo = value; }
        }

        private int _languageId;
        public int LanguageID
        {
            get { return _languageId; }
            set { _languageId = value; }
        }

        private bool _ShowCloseButton;
        public bool ShowCloseButton
        {
            get { return _ShowCloseButton; }
            set { _ShowCloseButton = value; }
        }
        private string _Title;
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private IViewDialog _viewDialog;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="view">IPatientBannerView interface implementation</param>
        public PatientBannerViewModel(IPatientBannerView view, IModuleAPIService moduleApiService, IEventAggregator eventAggregator, IViewDialog customMessageService)
        {
            
            // Starts with an empty patient so the Patient-based mapping in GetPatientDetails has
            // an object to read before Noah sends any data.
            _patient = new PatientBannerPatient();
            

            _moduleApiService = moduleApiService;
            _viewDialog = customMessageService;
            
            // Events subscription with API service from noah
            _moduleApiService.EventFromNoah += new EventHandler(_moduleApiService_EventFromNoah);

            // Getting an event aggregator, which helps to subscribe for the event
            _eventAggregator = eventAggregator;

            CloseCommand = new DelegateCommand(ClosePatient);
            ShowCloseButton = true;
        }

        /// <summary>
        /// Close patient command from Xaml
        /// </summary>

        private DelegateCommand _closeCommand;

        public DelegateCommand CloseCommand
        {
            get { return _closeCommand; }
            set { _closeCommand = value; }
        }

        /// <summary>
        /// Close function used for close/back button to close the patient
        /// </summary>
        private void ClosePatient()
        {
            // Will be used when close is clicked in the banner control
            // Request to close the patient, once unsaved changes are saved or discarded
            if (!_eventAggregator.UnsavedDataHandled(_moduleApiService, this))
                return;
            DoParam closeRequest = new DoParam();
            closeRequest.Sender = this;
            // The request is marked as a Noah event and raised by this banner. Every handler below
            // returns early when it is the sender, so the banner does not react to its own
            // request.
            closeRequest.Origin = DoParam.OriginEnum.NoahEvent;
            closeRequest.RasterTabKeyDirection = false;
            _moduleApiService.FireActionEvent(NoahAction.CloseAction, closeRequest);
        }

        #region Event handling from Noah

        /// <summary>
        /// A patient change carrying a "Patient" entry shows that patient; without it (the patient
        /// was closed) the banner clears.
        /// </summary>
        private void DidChangePatient(DidParam obj)
        {
            if (obj.Sender != null && obj.Sender.Equals(this))
            {
                return;
            }
            // Back to start. Load if in visit, return to start if finished or canceled.
            Patient = obj.WeakParam.ContainsKey("Patient") ? (PatientBannerPatient)obj.WeakParam["Patient"] : new PatientBannerPatient();
            GetPatientDetails();
        }

        private void DidUpdatePatient(DidParam obj)
        {
            if (obj.Sender != null && obj.Sender.Equals(this))
            {
                return;
            }
            if (obj.WeakParam.ContainsKey("Patient"))
            {
                Patient = (PatientBannerPatient)obj.WeakParam["Patient"];
                GetPatientDetails();
            }
        }

        /// <summary>
        /// These handlers only filter out the banner's own events and take no action.
        /// </summary>
        private void PrepareSaveAction(PrepareParam obj)
        {
            if (obj.Sender != null && obj.Sender.Equals(this))
            {
                return;
            }
        }

        private void CanSetAction(CanSetActionParam obj)
        {
            if (obj.Sender != null && obj.Sender.Equals(this))
            {
                return;
            }
        }

        /// <summary>
        /// Function called, when any of the event happens from Noah core
        /// </summary>
        /// <param name="obj"></param>
        private void DoSetAction(DoParam<NoahAction> obj)
        {
            if (obj.Sender != null && obj.Sender.Equals(this))
            {
                return;
            }
            if (obj.WeakParam.ContainsKey("Patient"))
            {
                GetPatientDetails();
            }

        }

        #endregion

        #region Events Subscription

        /// <summary>
        /// Subscribed for the event, AFTER PATIENT is loaded
        /// This event will be fired from NOAH when we are closing the Patient.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _moduleApiService_EventFromNoah(object sender, EventArgs e)
        {
            // On calling _moduleApiService.GetActionInfo(DoParam dop) with DidChangePatient, event will be received here
            _moduleApiService.GetActionInfo(new DoParam(this, NoahAction.DidChangePatient), this.DidChangePatient);
            // On calling _moduleApiService.GetActionInfo(DoParam dop) with DidUpdatePatient, event will be received here
            _moduleApiService.GetActionInfo(new DoParam(this, NoahAction.DidUpdatePatient), this.DidUpdatePatient);
            // On calling _moduleApiService.GetActionInfo(DoParam dop) with PrepareSaveAction, event will be received here. On closing the patient
            _moduleApiService.GetActionInfo(new DoParam(this, NoahAction.PrepareSaveAction), this.PrepareSaveAction);
            // On calling _moduleApiService.GetActionInfo(DoParam dop) with CanSetAction, event will be received here
            _moduleApiService.GetActionInfo(new DoParam(this, NoahAction.CanSetAction), this.CanSetAction);
            // On calling _moduleApiService.GetActionInfo(DoParam dop) with DoSetAction, event will be received here. On loading the patient
            _moduleApiService.GetActionInfo(new DoParam(this, NoahAction.DoSetAction), this.DoSetAction);

        }

        #region Supporting Methods

        private void Patient_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Copies Patient into the bound properties and raises a change notification for each,
        /// because the property setters do not raise them.
        /// </summary>
        public void GetPatientDetails()
        {
            DateTime t;
            // Born is stored as a DateTime. Its default string is never eight characters long, so
            // in practice the else branch is the path taken. An eight-character string would be
            // parsed as yyyyMMdd and would throw if it did not match.
            if (Patient.Born.ToString().Length == 8)
            {
                t = DateTime.ParseExact(Patient.Born.ToString(), "yyyyMMdd", null);
            }
            else
                t = Patient.Born;

            Born = t;

            // Gender letters are matched exactly and case-sensitively. Any other value, including
            // null, maps to Empty.
            if (Patient.Gender == "M")
            {
               Gender =  GenderEnum.Male;
            }
            else if (Patient.Gender == "F")
            {
                Gender =  GenderEnum.Female;
            }
            else if (Patient.Gender == "?")
            {
                Gender =  GenderEnum.Unknown;
            }
            else
            {
                Gender =  GenderEnum.Empty;

            }

            FirstName = Patient.FirstName;
            LastName = Patient.LastName;
            SocialSecNo = Patient.SocialSecNo;
            Title = Patient.Title;
            LanguageID = Patient.LanguageId;
            
            OnPropertyChanged("FirstName");

            OnPropertyChanged("LastName");
            OnPropertyChanged("Born");
            OnPropertyChanged("Gender");
            OnPropertyChanged("SocialSecNo");
            OnPropertyChanged("Title");
            OnPropertyChanged("LanguageID");

            
        }
        #endregion
        #endregion

        /// <summary>
        /// Get the PatientBannerPatient object (i.e., patient data)
        /// </summary>
        public PatientBannerPatient Patient 
        { 
            get { return _patient; }
            set { _patient = value; }
        }

        #endregion
    }
}
