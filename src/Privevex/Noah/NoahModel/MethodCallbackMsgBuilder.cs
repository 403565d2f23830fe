using System;
using System.Windows;
using Privevex.Noah.InternalComponents;

namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// Turns call results into error messages for the host, and asks the user through a message box.
    /// </summary>
    public class MethodCallbackMsgBuilder
    {
        private ExecResult _execResult;

        public MethodCallbackMsgBuilder()
        {
        }

        public MethodCallbackMsgBuilder(ExecResult execResult)
        {
            _execResult = execResult;
        }

        public string MsgBoxCaption { get; set; }

        /// <summary>
        /// The error of the last result handled, for the host's Error event; null when none.
        /// </summary>
        public EventArgs EventArgs { get; private set; }

        /// <summary>
        /// True when the result is an error to report; EventArgs then carries its message.
        /// </summary>
        public bool HandleResult(eMethodCallbackResult result)
        {
            if (result == eMethodCallbackResult.OK)
            {
                EventArgs = null;
                return false;
            }
            string message = _execResult != null ? _execResult.ErrorMessage : null;
            EventArgs = new ControlsErrorEventArgs { ErrorMessage = string.IsNullOrEmpty(MsgBoxCaption) ? message : MsgBoxCaption + ": " + message };
            return true;
        }

        /// <summary>
        /// Takes the result's error message and handles its outcome.
        /// </summary>
        internal bool HandleResult(ExecResult execResult)
        {
            _execResult = execResult;
            return HandleResult(execResult.Result);
        }

        /// <summary>
        /// Asks with OK and Cancel; Status is OK only when the user chose OK.
        /// </summary>
        public static MethodCallbackResult ShowMessageBox(string text, string title)
        {
            MessageBoxResult answer = MessageBox.Show(text, title, MessageBoxButton.OKCancel, MessageBoxImage.Question);
            return new MethodCallbackResult { Status = answer == MessageBoxResult.OK ? eMethodCallbackResult.OK : eMethodCallbackResult.Cancel };
        }
    }
}
