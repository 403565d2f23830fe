// Stand-in for Prism 4: Microsoft.Practices.Prism.Events.CompositePresentationEvent<TPayload>, the
// base class of the module's events: subscribe (thread option, keep-alive, filter) and publish.
using System;

namespace Microsoft.Practices.Prism.Events
{
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        /// <summary>
        /// Calls the action on the publisher's thread for every payload. Unlike Prism, which holds a
        /// weak reference here, this stand-in keeps the subscriber alive: the module's subscribers are
        /// lambdas and view-model methods that must keep receiving.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, true, null);
        }

        /// <summary>
        /// With keepSubscriberReferenceAlive false only a weak reference to the action's target is
        /// held, and the subscription ends silently once the target is collected. A null filter
        /// lets every payload through. UIThread calls through the SynchronizationContext current at
        /// this call (synchronously), or directly when there was none.
        /// </summary>
        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            return AddSubscription(new EventSubscription<TPayload>(action, threadOption, keepSubscriberReferenceAlive, filter));
        }

        public virtual void Publish(TPayload payload)
        {
            Deliver(payload);
        }
    }
}
