using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View.Controls;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// The attached files of the current journal entry.
    /// </summary>
    public class AttachedFilesViewModel : ViewModelBase
    {
        private readonly IModuleAPIService _moduleApiService;
        private ObservableCollection<AttachedFile> _files = new ObservableCollection<AttachedFile>();

        public AttachedFilesViewModel(IAttachedFilesView view, IModuleAPIService moduleApiService, IEventAggregator eventAggregator)
            : base(view)
        {
            _moduleApiService = moduleApiService;
            eventAggregator.GetEvent<DoSetAction>().Subscribe(DoSetAction);
        }

        public ObservableCollection<AttachedFile> Files
        {
            get { return _files; }
            set
            {
                _files = value;
                OnPropertyChanged("Files");
            }
        }

        /// <summary>
        /// Lists the files saved to the entry set; an attached file's action holds the file name as
        /// its description and the file's bytes as its public data.
        /// </summary>
        private void DoSetAction(DoParam<NoahAction> obj)
        {
            ObservableCollection<AttachedFile> files = new ObservableCollection<AttachedFile>();
            if (obj.Value != null)
                foreach (NoahAction action in _moduleApiService.GetAttachedFileActionsForPatient(obj.Value))
                    files.Add(new AttachedFile(NoahAction.NoChange, this) { FileName = action.Description, Data = action.PublicData });
            Files = files;
        }
    }
}
