// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Spreadsheet.Worksheets
// (worksheet editor): only what the program calls, no behaviour of its own.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Spreadsheet.Worksheets
{
    public class RadWorksheetEditor : Control { }
}
