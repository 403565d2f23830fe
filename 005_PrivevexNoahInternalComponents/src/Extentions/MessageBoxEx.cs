using System.Windows;

namespace Privevex.Noah.InternalComponents.Extentions
{
    /// <summary>
    /// The program's message box, shown over its owner window when one is given.
    /// </summary>
    public static class MessageBoxEx
    {
        public static MessageBoxResult Show(Window owner, string message, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(owner, message, string.Empty, button, icon);
        }

        public static MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return owner != null
                ? MessageBox.Show(owner, message, caption, button, icon)
                : MessageBox.Show(message, caption, button, icon);
        }

        /// <summary>
        /// languageID names the language of the texts, which the caller has already localized.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID)
        {
            return Show(owner, message, caption, button, icon);
        }

        /// <summary>
        /// The title is the window caption; the caption is shown above the message.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID, string title)
        {
            return Show(owner, string.IsNullOrEmpty(caption) ? message : caption + "\n\n" + message, title, button, icon);
        }
    }
}
