// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Spreadsheet.Worksheets
// (worksheet editor): only what the program calls, no behaviour of its own.
using System.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Controls.Spreadsheet.Worksheets
{
    public class RadWorksheetEditor : Control
    {
        public void FreezePanes(CellIndex fixedPosition) { }

        public void UnfreezePanes() { }
    }
}
