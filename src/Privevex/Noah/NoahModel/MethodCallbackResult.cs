namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// The user's answer to MethodCallbackMsgBuilder.ShowMessageBox.
    /// </summary>
    public class MethodCallbackResult
    {
        public eMethodCallbackResult Status { get; set; }
    }
}
