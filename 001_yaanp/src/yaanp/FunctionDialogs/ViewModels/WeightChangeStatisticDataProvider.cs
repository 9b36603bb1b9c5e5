/*
 * Supplies header text for a Telerik virtual grid: row headers come from five localized resource
 * strings, and column headers are numbers counted from one.
 */
using System.Windows;
using Telerik.Windows.Controls.VirtualGrid;

namespace yaanp.FunctionDialogs.ViewModels
{
    public class WeightChangeStatisticDataProvider : DataProvider
    {
        protected override void OnHeaderValueNeeded(HeaderValueEventArgs e)
        {
            string strValue = "";
            if (e.HeaderOrientation == VirtualGridOrientation.Vertical)
            {
                var index = e.Index;
                // Indexes 0 to 4 map to resources numbered 1 to 5, and any larger index leaves the
                // empty string.
                switch (index)
                {
                    case 0:
                        strValue = Application.Current.Resources["str_WCMatrixRowHeader1"].ToString();
                        break;
                    case 1:
                        strValue = Application.Current.Resources["str_WCMatrixRowHeader2"].ToString();
                        break;
                    case 2:
                        strValue = Application.Current.Resources["str_WCMatrixRowHeader3"].ToString();
                        break;
                    case 3:
                        strValue = Application.Current.Resources["str_WCMatrixRowHeader4"].ToString();
                        break;
                    case 4:
                        strValue = Application.Current.Resources["str_WCMatrixRowHeader5"].ToString();
                        break;
                    default:
                        break;
                }
            }

            if (e.HeaderOrientation == VirtualGridOrientation.Horizontal)
            {
                var index = e.Index;
                // Column index 0 shows "1" and index 4 shows "5".
                e.Value = (index + 1).ToString();
            }
            else
            {
                // Every header that is not horizontal gets strValue, which stays empty unless the
                // vertical switch filled it.
                e.Value = strValue;
            }
        }
    }
}
