using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;

namespace yaanp.ViewModels
{
    /// <summary>
    /// Extension methods that the MainViewModel pieces call: the outline pane (.62) and the report image export (002 .15).
    /// </summary>
    public static class ViewModelExtensions
    {
        /// <summary>
        /// The exception as shown in a message box: its type and message (002 MainViewModel.15).
        /// </summary>
        public static string P4Ex(this Exception ex)
        {
            return ex == null ? string.Empty : string.Concat(ex.GetType().FullName, ": ", ex.Message);
        }

        /// <summary>
        /// Length of the text in bytes of the system code page, so a Chinese character counts twice
        /// (.62 tests the titles of the outline items with it).
        /// </summary>
        public static int LengthB(this string text)
        {
            return text == null ? 0 : Encoding.Default.GetByteCount(text);
        }

        /// <summary>
        /// The brush colour as #AARRGGBB text (.62, outline item colours).
        /// </summary>
        public static string ToHex(this SolidColorBrush brush)
        {
            return brush.Color.ToString();
        }

        /// <summary>
        /// The items of a diagram, shapes and connections (.72 counts its control-layer criteria).
        /// </summary>
        public static IEnumerable<object> DiagramItems(this Telerik.Windows.Controls.RadDiagram diagram)
        {
            return diagram.Items.Cast<object>();
        }

        /// <summary>
        /// The colours of the gradient stops as #AARRGGBB texts, in stop order (.62).
        /// </summary>
        public static List<string> GetGradientStopsHex(this GradientBrush brush)
        {
            return brush.GradientStops.Select(stop => stop.Color.ToString()).ToList();
        }
    }
}
