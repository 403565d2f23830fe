// Stand-in for Prism 4: the subscription record behind Microsoft.Practices.Prism.Events.EventBase
// (internal here): one subscription and its token.
namespace Microsoft.Practices.Prism.Events
{
    internal abstract class EventSubscription
    {
        public SubscriptionToken Token { get; } = new SubscriptionToken();

        /// <summary>Delivers the payload; false when the subscriber is gone.</summary>
        public abstract bool Deliver(object payload);
    }
}
