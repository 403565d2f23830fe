// Stand-in for Prism 4: the typed subscription behind Microsoft.Practices.Prism.Events.CompositePresentationEvent<TPayload>
// (internal here): one subscriber's action, filter and thread option.
using System;
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    internal sealed class EventSubscription<TPayload> : EventSubscription
    {
        private readonly DelegateReference _action;
        private readonly DelegateReference _filter;
        private readonly ThreadOption _threadOption;
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        public EventSubscription(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            _action = new DelegateReference(action, keepSubscriberReferenceAlive);
            _filter = filter == null ? null : new DelegateReference(filter, keepSubscriberReferenceAlive);
            _threadOption = threadOption;
        }

        public override bool Deliver(object payload)
        {
            var action = (Action<TPayload>)_action.Get();
            var filter = (Predicate<TPayload>)_filter?.Get();
            if (action == null || (_filter != null && filter == null))
                return false;

            var value = (TPayload)payload;
            if (filter != null && !filter(value))
                return true;

            // Prism 4 hands UIThread deliveries to the WPF dispatcher without waiting for them.
            // This stub runs them on the context captured at subscription, and with no context it
            // calls on the publisher's thread.
            if (_threadOption == ThreadOption.UIThread && _context != null)
                _context.Send(_ => action(value), null); // synchronous, so answers reach the publisher
            else
                action(value);
            return true;
        }
    }
}
