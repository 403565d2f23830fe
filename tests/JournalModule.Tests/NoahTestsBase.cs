using Microsoft.Practices.Prism.Events;
using Noah;
using Privevex.Noah.JournalModule.Infrastructure;
using Unity;

namespace JournalModule.Tests
{
    /// <summary>
    /// The module API service connected to a fresh Noah stand-in, as the start joins them.
    /// </summary>
    public abstract class NoahTestsBase
    {
        protected readonly NoahHost _noah = new NoahHost();
        protected readonly EventAggregator _eventAggregator = new EventAggregator();
        protected readonly ModuleAPIService _service;

        protected NoahTestsBase()
        {
            _service = new ModuleAPIService(_eventAggregator, new UnityContainer(), _noah);
        }
    }
}
