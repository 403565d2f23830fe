using System;

namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// Sends requests from the views to the data layer.
    /// </summary>
    public static class UIFacade
    {
        /// <summary>
        /// Stores the request's configuration with its parameters. A failure is returned in
        /// output.ErrorMessage and handed to callbackMsgBuilder.
        /// </summary>
        public static void SendRequest(SavePrintConfigRequest input, out SavePrintConfigResponse output, MethodCallbackMsgBuilder callbackMsgBuilder = null)
        {
            output = new SavePrintConfigResponse();
            ExecResult result = new ExecResult();
            try
            {
                DataAccessHandler.PutPrintConfig(input.config, input.Parameters);
            }
            catch (Exception ex)
            {
                result.Result = eMethodCallbackResult.Error;
                result.ErrorMessage = ex.Message;
                output.ErrorMessage = ex.Message;
            }
            result.Report();
            if (callbackMsgBuilder != null)
                callbackMsgBuilder.HandleResult(result);
        }
    }
}
