/*
 * Registers a bubbling routed Search event and raises it from two overrides, each after the base
 * handling has run: when Enter is pressed, and when a text change leaves the box empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// A text box that raises Search when the user presses Enter and when its text is cleared.
    /// </summary>
    public class SearchTextBox : TextBox
    {
        public static readonly RoutedEvent SearchEvent = EventManager.RegisterRoutedEvent("Search",
                    RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox));

        public event RoutedEventHandler Search
        {
            add { AddHandler(SearchEvent, value); }
            remove { RemoveHandler(SearchEvent, value); }
        }

        private void RaiseSearchEvent()
        {
            RaiseEvent(new RoutedEventArgs(SearchEvent, this));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Enter)
                RaiseSearchEvent();
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // This fires on every change that ends with an empty text, whether typed or set in
            // code, so clearing the box raises Search without Enter.
            if (Text.Length == 0)
                RaiseSearchEvent();
        }
    }
}
