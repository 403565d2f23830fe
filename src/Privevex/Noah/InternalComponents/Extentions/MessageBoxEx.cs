using System.Windows;

namespace Privevex.Noah.InternalComponents.Extentions
{
    /// <summary>
    /// The program's message box (CustomMessageBox), shown over its owner window when one is given;
    /// without an owner it stays on top of all windows.
    /// </summary>
    public static class MessageBoxEx
    {
        public static MessageBoxResult Show(Window owner, string message, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(owner, message, string.Empty, button, icon);
        }

        /// <summary>
        /// The button texts are read in the neutral language.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(owner, message, caption, button, icon, 0);
        }

        /// <summary>
        /// languageID names the language of the button texts; the caller has already localized
        /// the message and the caption.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID)
        {
            return Show(owner, message, caption, button, icon, languageID, null);
        }

        /// <summary>
        /// The title is the window caption; the caption is shown above the message.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID, string title)
        {
            var box = new CustomMessageBox
            {
                Owner = owner,
                Topmost = owner == null,
                Title = title,
                Message = message,
                Caption = caption,
                MessageBoxButton = button,
                MessageBoxImage = icon,
                LanguageID = languageID
            };
            box.ShowDialog();
            return box.MessageBoxResult;
        }
    }
}
