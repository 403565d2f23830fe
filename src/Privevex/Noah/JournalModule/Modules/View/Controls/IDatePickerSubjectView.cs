using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interface to DatePickerSubjectView
    /// </summary>
    public interface IDatePickerSubjectView : IView
    {
    }
}
