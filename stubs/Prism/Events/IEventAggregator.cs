// Stand-in for Prism 4: Microsoft.Practices.Prism.Events.IEventAggregator, the event hub.
namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
    }
}
