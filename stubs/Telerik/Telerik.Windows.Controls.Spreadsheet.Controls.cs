// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Spreadsheet.Controls (the sheet
// selector of the spreadsheet control): only what the program calls, no behaviour of its own.
using System.Windows;

namespace Telerik.Windows.Controls.Spreadsheet.Controls
{
    public static class RadSpreadsheetSheetSelector
    {
        public static readonly DependencyProperty IsAddButtonVisibleProperty =
            DependencyProperty.RegisterAttached("IsAddButtonVisible", typeof(bool), typeof(RadSpreadsheetSheetSelector), new PropertyMetadata(true));

        public static bool GetIsAddButtonVisible(DependencyObject element) => (bool)element.GetValue(IsAddButtonVisibleProperty);

        public static void SetIsAddButtonVisible(DependencyObject element, bool value) => element.SetValue(IsAddButtonVisibleProperty, value);
    }
}
