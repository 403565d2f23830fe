using Microsoft.Practices.Prism.Events;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public static class UnsavedDataExtensions
    {
        /// <summary>
        /// With unsaved changes the user is asked to save or discard them
        /// (DoShowUnsavedDataMessageBox); false when he cancels.
        /// </summary>
        public static bool UnsavedDataHandled(this IEventAggregator eventAggregator, IModuleAPIService moduleApiService, object sender)
        {
            if (!moduleApiService.IsDirty)
                return true;
            DoMessageBoxParam param = new DoMessageBoxParam { Sender = sender };
            eventAggregator.GetEvent<DoShowUnsavedDataMessageBox>().Publish(param);
            return !param.Cancel;
        }
    }
}
