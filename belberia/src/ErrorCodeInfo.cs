using System;
using Peak.Can.Basic;

namespace belberia
{
    /// <summary>
    /// One shared reporter of the CAN link's error and state records: each goes to the debug
    /// output.
    /// </summary>
    public class ErrorCodeInfo
    {
        private static ErrorCodeInfo instance;

        public static ErrorCodeInfo getInstance()
        {
            if (instance == null)
                instance = new ErrorCodeInfo();
            return instance;
        }

        /// <summary>
        /// Writes "source code: text".
        /// </summary>
        public bool StoreError(string source, string code, string text)
        {
            System.Diagnostics.Debug.WriteLine(source + " " + code + ": " + text);
            return true;
        }

        /// <summary>
        /// Reports a status other than OK, with the step it came from.
        /// </summary>
        public void PrintErrorInfo(TPCANStatus status, string step)
        {
            if (status != TPCANStatus.PCAN_ERROR_OK)
                StoreError("PCANLink", step, status.ToString());
        }
    }
}
