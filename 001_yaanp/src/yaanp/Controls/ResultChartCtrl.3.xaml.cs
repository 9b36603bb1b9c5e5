using System.IO;
using System.Windows;
using Telerik.Windows.Controls;
using MessageLevel = yaanp.UiUtilities.MessageLevel;

namespace yaanp.Controls
{
    public partial class ResultChartCtrl
    {

        /// <summary>
        /// Set Busy to false and GenerateFullReport
        /// </summary>
        private void SetBusyFalse()
        {
            IsBusy = false;
            IsGenFullReport = false;
        }

    }
}
