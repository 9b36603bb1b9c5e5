using System;
using System.Diagnostics;

namespace yaanp
{
    /// <summary>
    /// The program's log (called by MainViewModel .40 and .85).
    /// Writes through System.Diagnostics.Trace, so the listeners of the configuration receive it.
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// A setting change: its caption and the value chosen.
        /// </summary>
        public static void LogDebug(string caption, string value)
        {
            Trace.WriteLine(string.Concat(caption, value), "Debug");
        }

        /// <summary>
        /// An error, with the exception that caused it when there is one.
        /// </summary>
        public static void Error(string message, Exception ex = null)
        {
            Trace.TraceError(ex == null ? message : string.Concat(message, Environment.NewLine, ex));
        }
    }
}
