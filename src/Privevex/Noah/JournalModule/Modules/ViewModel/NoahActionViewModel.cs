/*
 * Wraps one NoahAction for display in the journal, with its archived versions, a headline, test
 * types and a shadow-action flag. LastModifiedDateVisibility is the only derived value; it is
 * computed from IsShadowActionChecked and the wrapped action's dates.
 */
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Business;
using JournalModule.Modules.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    public class NoahActionViewModel : Privevex.Noah.ExternalComponents.ViewModelBase
    {
        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="action"></param>
        public NoahActionViewModel(NoahAction action)
        {
            Action = action;
            IsShadowActionChecked = false;
            // Starts empty so the archive list is never null; callers fill it or replace it
            // through the setter.
            _archivedActions = new ViewableCollection<NoahActionViewModel>();
            
        }

        private string GetResources(string value)
        {
            // Looks strings up in the language held in _languageId, so LanguageID must be set
            // before the first lookup.
            return ResourceLoader.GetResString(value, _languageId);
        }

        #region Baseclasses

        private NoahAction _action;

        public NoahAction Action
        {
            get { return _action; }
            private set { _action = value; }
        }

        private ViewableCollection<NoahActionViewModel> _archivedActions;
        public ViewableCollection<NoahActionViewModel> ArchivedActions
        {
            get { return _archivedActions; }
            set { _archivedActions = value; }
        }


        private int _languageId;
        public int LanguageID 
        {
            get { return _languageId; }
            set
            {
                _languageId = value;
                            }
        }

        private string _ListHeadLine;

        public string ListHeadLine
        {
            get { return _ListHeadLine; }
            set { _ListHeadLine = value; }
        }
        private bool _isShadowActionChecked;

        private string _testTypes;

		public string TestTypes
		{
			get { return _testTypes; }
			set { _testTypes = value; }
		}

        public bool IsShadowActionChecked
        {
            get { return _isShadowActionChecked; }
            set { _isShadowActionChecked = value; }
        }

        public System.Windows.Visibility LastModifiedDateVisibility
        {
            get
            {
                // Shows the date only when the shadow flag is on and the action was changed after
                // it was created.
                return (IsShadowActionChecked && Action.CreateDateTime != Action.LastModified) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            set
            {
                // The value is ignored; assigning anything only raises the change notice, so
                // bindings re-read the getter after IsShadowActionChecked or Action's dates
                // change.
                OnPropertyChanged("LastModifiedDateVisibility");
            }
        }

		#endregion
	}

}
