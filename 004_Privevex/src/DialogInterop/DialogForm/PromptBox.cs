using System.Windows;

namespace DialogInterop.DialogForm
{
    /// <summary>
    /// Asks the user a question and answers with the number of the button pressed.
    /// </summary>
    public class PromptBox
    {
        public enum PBoxButton
        {
            OKCancel
        }

        /// <summary>
        /// Returns 1 for OK and 2 for Cancel or a closed box.
        /// </summary>
        public static int Show(string text, string caption, PBoxButton button)
        {
            MessageBoxResult result = MessageBox.Show(text, caption, MessageBoxButton.OKCancel, MessageBoxImage.Question);
            return result == MessageBoxResult.OK ? 1 : 2;
        }
    }
}
