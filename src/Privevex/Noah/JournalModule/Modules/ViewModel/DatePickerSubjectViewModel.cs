using System;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View.Controls;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// The date and subject of the current journal entry. A change the user makes leaves the entry
    /// unsaved; saving hands both to the module API service.
    /// </summary>
    public class DatePickerSubjectViewModel : ViewModelBase
    {
        private readonly IModuleAPIService _moduleApiService;
        private readonly IEventAggregator _eventAggregator;
        private DateTime? _date;
        private string _subject;
        private bool _hasEntry;

        public DatePickerSubjectViewModel(IDatePickerSubjectView view, IModuleAPIService moduleApiService, IEventAggregator eventAggregator)
            : base(view)
        {
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            eventAggregator.GetEvent<DoSetAction>().Subscribe(DoSetAction);
            eventAggregator.GetEvent<PrepareSaveAction>().Subscribe(PrepareSaveAction);
        }

        public DateTime? Date
        {
            get { return _date; }
            set
            {
                // The date picker knows days only: a value of the same day is no change, and the
                // entry keeps its time.
                if (_date?.Date == value?.Date)
                    return;
                _date = value == null ? (DateTime?)null : value.Value.Date + (_date?.TimeOfDay ?? TimeSpan.Zero);
                OnPropertyChanged("Date");
                SetDirty();
            }
        }

        public string Subject
        {
            get { return _subject; }
            set
            {
                if (_subject == value)
                    return;
                _subject = value;
                OnPropertyChanged("Subject");
                SetDirty();
            }
        }

        /// <summary>
        /// Shows the entry set; empty when none is.
        /// </summary>
        private void DoSetAction(DoParam<NoahAction> obj)
        {
            _hasEntry = obj.Value != null;
            _date = obj.Value?.CreateDateTime;
            _subject = obj.Value?.Description;
            OnPropertyChanged("Date");
            OnPropertyChanged("Subject");
        }

        /// <summary>
        /// The entry is saved with this subject and date; one without a date is dated now.
        /// </summary>
        private void PrepareSaveAction(PrepareParam obj)
        {
            _moduleApiService.SetDescription(Subject);
            _moduleApiService.SetEvaluationTimeStamp(Date ?? DateTime.Now);
        }

        /// <summary>
        /// Only a change to an entry is unsaved; without one there is nothing to save.
        /// </summary>
        private void SetDirty()
        {
            if (_hasEntry)
                _eventAggregator.GetEvent<DoSetActionIsDirty>().Publish(new DoParam<bool>(true) { Sender = this });
        }
    }
}
