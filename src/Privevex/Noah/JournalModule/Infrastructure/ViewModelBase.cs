/*
 * A base view model that holds an optional IView and raises PropertyChanged by property name for
 * derived classes.
 */
using System.ComponentModel;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public class ViewModelBase : IViewModel, INotifyPropertyChanged
    {
        private IView _view;

        public ViewModelBase()
        {
        }

        public ViewModelBase(IView view)
        {
            _view = view;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps a subscriber removed between the null check and the call from
            // causing a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public IView View
        {
            get { return _view; }
            set { _view = value; }
        }
    }
}
