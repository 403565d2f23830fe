// Stand-in for Prism 4: Microsoft.Practices.Prism.Events.SubscriptionToken, the opaque value that
// names one subscription so it can be unsubscribed.
namespace Microsoft.Practices.Prism.Events
{
    public class SubscriptionToken
    {
        internal SubscriptionToken()
        {
        }
    }
}
