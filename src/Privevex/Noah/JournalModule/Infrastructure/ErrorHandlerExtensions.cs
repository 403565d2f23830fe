using System;
using System.Windows;
using Noah.Utilities.Internal;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public static class ErrorHandlerExtensions
    {
        /// <summary>
        /// Lets the element handle the exceptions its controls raise.
        /// </summary>
        public static void RegisterErrorHandler(this FrameworkElement element, EventHandler<EventArgs> handler)
        {
            element.AddHandler(BasicExceptionEvent.ExceptionEvent, handler);
        }
    }
}
