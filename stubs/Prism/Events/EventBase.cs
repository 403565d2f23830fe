// Stand-in for Prism 4: Microsoft.Practices.Prism.Events.EventBase, the base of every event: it
// holds the subscriptions and removes one by its token.
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    public abstract class EventBase
    {
        private readonly List<EventSubscription> _subscriptions = new List<EventSubscription>();

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Token == token);
        }

        private protected SubscriptionToken AddSubscription(EventSubscription subscription)
        {
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token;
        }

        /// <summary>
        /// Delivers to a snapshot of the subscriptions in subscription order, so a subscriber may
        /// unsubscribe during delivery; subscriptions whose subscriber was collected are dropped.
        /// </summary>
        private protected void Deliver(object payload)
        {
            EventSubscription[] snapshot;
            lock (_subscriptions)
                snapshot = _subscriptions.ToArray();

            foreach (EventSubscription subscription in snapshot)
            {
                if (!subscription.Deliver(payload))
                    Unsubscribe(subscription.Token);
            }
        }
    }
}
