using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Win32;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View.Controls;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// The attached files of the current journal entry. Files attached or deleted are stored in or
    /// removed from Noah when the entry is saved.
    /// </summary>
    public class AttachedFilesViewModel : ViewModelBase
    {
        private readonly IModuleAPIService _moduleApiService;
        private readonly IEventAggregator _eventAggregator;
        private ObservableCollection<AttachedFile> _files = new ObservableCollection<AttachedFile>();
        private List<AttachedFile> _deletedFiles = new List<AttachedFile>();

        public AttachedFilesViewModel(IAttachedFilesView view, IModuleAPIService moduleApiService, IEventAggregator eventAggregator)
            : base(view)
        {
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            eventAggregator.GetEvent<DoSetAction>().Subscribe(DoSetAction);
            eventAggregator.GetEvent<DidSaveAction>().Subscribe(DidSaveAction);
            AttachCommand = new RelayCommand(Attach);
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

        public ICommand AttachCommand { get; private set; }

        /// <summary>
        /// Lists the files saved to the entry set; an attached file's action holds the file name as
        /// its description and the file's bytes as its public data.
        /// </summary>
        private void DoSetAction(DoParam<NoahAction> obj)
        {
            ObservableCollection<AttachedFile> files = new ObservableCollection<AttachedFile>();
            if (obj.Value != null)
                foreach (NoahAction action in _moduleApiService.GetAttachedFileActionsForPatient(obj.Value))
                    files.Add(new AttachedFile(NoahAction.NoChange, this) { FileName = action.Description, Data = action.PublicData, ActionId = action.Id });
            Files = files;
            _deletedFiles = new List<AttachedFile>();
        }

        /// <summary>
        /// Adds the files the user chooses to the entry, when the entry allows it (CanAttachFiles).
        /// </summary>
        private void Attach()
        {
            CanParam can = new CanParam { Sender = this };
            _eventAggregator.GetEvent<CanAttachFiles>().Publish(can);
            if (!can.Can)
                return;
            OpenFileDialog dialog = new OpenFileDialog { Multiselect = true };
            if (dialog.ShowDialog() != true)
                return;
            foreach (string fileName in dialog.FileNames)
                Files.Add(new AttachedFile(fileName, this));
            _eventAggregator.GetEvent<DoSetActionIsDirty>().Publish(new DoParam<bool>(true) { Sender = this });
        }

        /// <summary>
        /// Takes a file marked deleted off the list and keeps it until the entry is saved.
        /// </summary>
        public void RemoveFile(AttachedFile file)
        {
            Files.Remove(file);
            _deletedFiles.Add(file);
            _eventAggregator.GetEvent<DoSetActionIsDirty>().Publish(new DoParam<bool>(true) { Sender = this });
        }

        /// <summary>
        /// Once the entry is saved, its added files are stored in Noah with it (the module API service
        /// gives them the attached-file codes) and its deleted ones are removed.
        /// </summary>
        private void DidSaveAction(DidParam obj)
        {
            _moduleApiService.SetFileActions(
                Files.Where(f => f.FileAction == NoahAction.AddFile).Select(f => new NoahAction { Description = f.FileName, PublicData = f.Data }).ToList(),
                _deletedFiles.Where(f => f.FileAction == NoahAction.DeleteFile).Select(f => new NoahAction { Id = f.ActionId }).ToList());
        }
    }
}
