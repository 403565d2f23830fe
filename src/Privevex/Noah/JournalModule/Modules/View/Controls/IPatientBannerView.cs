using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.View.Controls
{
    /// <summary>
    /// Interface to PatientBannerView
    /// </summary>
    public interface IPatientBannerView : IView
    {
    }
}
