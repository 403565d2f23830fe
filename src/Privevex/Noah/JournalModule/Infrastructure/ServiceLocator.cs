using Microsoft.Practices.Prism.Events;
using Unity;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    /// <summary>
    /// Answers from the container the start made, for code that the container does not create.
    /// </summary>
    public static class ServiceLocator
    {
        public static IUnityContainer Container { get; set; }

        public static T GetService<T>()
        {
            return Container.Resolve<T>();
        }

        /// <summary>
        /// The module API service publishes on the one aggregator the container holds.
        /// </summary>
        public static IModuleAPIService GetModuleAPIService(IEventAggregator eventAggregator)
        {
            return GetService<IModuleAPIService>();
        }
    }
}
