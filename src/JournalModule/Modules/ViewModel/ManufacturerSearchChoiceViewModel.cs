/*
 * Holds one manufacturer search choice: a manufacturer ID, a module name and an active flag. The
 * setters raise no change notifications, so bound views see only the values present when they
 * first read them.
 */
using Privevex.Noah.ExternalComponents;

namespace JournalModule.Modules.ViewModel
{
    public class ManufacturerSearchChoiceViewModel : ViewModelBase
    {
        private int _manufacturerID;
        private string _moduleName;
        private bool _isActive;
        public int ManufacturerID
        {
            get { return _manufacturerID; }
            set { _manufacturerID = value; }
        }

        public string ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public ManufacturerSearchChoiceViewModel()
		{

		}

    }

}
