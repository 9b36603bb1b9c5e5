using System;
using System.Text;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The error text MainViewModel.54 shows when a save or import fails.
    /// </summary>
    public static class UtilsTool
    {
        /// <summary>
        /// The exception's message followed by those of its inner exceptions.
        /// </summary>
        public static string GetCompleteMessage(Exception ex)
        {
            StringBuilder builder = new StringBuilder(ex.Message);
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                builder.Append(Environment.NewLine).Append(inner.Message);
            return builder.ToString();
        }

        public static string GetStackTrace(Exception ex)
        {
            return ex.StackTrace;
        }
    }
}
