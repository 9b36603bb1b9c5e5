/*
 * Supplies row header text for a Telerik virtual grid by looking up localized strings in the
 * application resources by row index.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls.VirtualGrid;

namespace yaanp.FunctionDialogs.ViewModels
{
    public class SensitiveIntergraScaleSettingsDataProvider : DataProvider
    {
        protected override void OnHeaderValueNeeded(HeaderValueEventArgs e)
        {
            string strValue = "";
            if (e.HeaderOrientation == VirtualGridOrientation.Vertical)
            {
                var index = e.Index;
                // Rows 0 to 2 get named resource strings, and any other row index keeps the empty
                // string as its header.
                switch (index)
                {
                    case 0:
                        strValue = Application.Current.Resources["str_Sit_ShowVertically"].ToString();
                        break;
                    case 1:
                        strValue = Application.Current.Resources["str_Sit_ShowHorizontally"].ToString();
                        break;
                    case 2:
                        strValue = Application.Current.Resources["str_Sit_RowHeader3"].ToString();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Column headers return here without setting e.Value, so only vertical headers are
                // ever assigned text.
                return;
            }

            e.Value = strValue;
        }
    }
}
