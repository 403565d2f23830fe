using Privevex.Noah.JournalModule.Infrastructure;

namespace JournalModule.Modules.ViewModel
{
    /// <summary>
    /// The save bar of a settings page; its save button is enabled while there are changes.
    /// </summary>
    public class EditableBar : ViewModelBase
    {
        private bool _isSaveButtonEnabled;

        public bool IsSaveButtonEnabled
        {
            get { return _isSaveButtonEnabled; }
            set
            {
                _isSaveButtonEnabled = value;
                OnPropertyChanged("IsSaveButtonEnabled");
            }
        }
    }
}
