/*
 * View-model contract that adds one parameterless GetPatientDetails operation to IViewModel.
 */
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    public interface IPatientBannerViewModel : IViewModel
    {
        void GetPatientDetails();
    }
}
