using System;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View.Controls;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// The date and subject of the current journal entry.
    /// </summary>
    public class DatePickerSubjectViewModel : ViewModelBase
    {
        private DateTime? _date;
        private string _subject;

        public DatePickerSubjectViewModel(IDatePickerSubjectView view, IEventAggregator eventAggregator)
            : base(view)
        {
            eventAggregator.GetEvent<DoSetAction>().Subscribe(DoSetAction);
        }

        public DateTime? Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnPropertyChanged("Date");
            }
        }

        public string Subject
        {
            get { return _subject; }
            set
            {
                _subject = value;
                OnPropertyChanged("Subject");
            }
        }

        /// <summary>
        /// Shows the entry set; empty when none is.
        /// </summary>
        private void DoSetAction(DoParam<NoahAction> obj)
        {
            Date = obj.Value?.CreateDateTime;
            Subject = obj.Value?.Description;
        }
    }
}
