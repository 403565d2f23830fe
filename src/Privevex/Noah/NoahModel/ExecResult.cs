using log4net;

namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// The result of a data-access call.
    /// </summary>
    public class ExecResult
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ExecResult));

        public eMethodCallbackResult Result { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Writes a failed result to the log.
        /// </summary>
        public void Report()
        {
            if (Result != eMethodCallbackResult.OK)
                Log.Error(ErrorMessage);
        }
    }
}
