// Stand-in for Prism 4: Microsoft.Practices.Prism.Events.ThreadOption, the thread a subscriber is called on.
namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread
    }
}
