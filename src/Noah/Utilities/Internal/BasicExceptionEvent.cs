using System;
using System.Windows;

namespace Noah.Utilities.Internal
{
    /// <summary>
    /// Routed event that controls raise when they catch an exception, so a window can show it.
    /// </summary>
    public static class BasicExceptionEvent
    {
        public static readonly RoutedEvent ExceptionEvent = EventManager.RegisterRoutedEvent(
            "Exception", RoutingStrategy.Bubble, typeof(EventHandler<EventArgs>), typeof(BasicExceptionEvent));
    }
}
