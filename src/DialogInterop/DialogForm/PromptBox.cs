using System.Windows;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View.Windows;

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
            OkCancelMessageBox.Results result = OkCancelMessageBox.ShowDialog(caption, caption, text, GlobalResources.GetText("OK"), GlobalResources.GetText("Cancel"), MessageBoxImage.Question);
            return result == OkCancelMessageBox.Results.OK ? 1 : 2;
        }
    }
}
