using System.Windows.Media;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace yaanp.XlsxHelper
{
    /// <summary>
    /// The styles of the FCE side's sheets; InitCellStyles and ResetCustomCellStyles take them in.
    /// </summary>
    public partial class Styles
    {
        // Same base as WeightRowHeaderStyle.
        public static string MaxMembershipStyle = "WeightRowHeaderStyle";
        private static CellStyle _maxMembershipCellStyle = null;
        public static string MaxMembershipCellStyle = "MIRONOR MaxMembershipCellStyle";
        private static CellStyle _normalCellLeftBlackText = null;
        public static string NormalCellLeftBlackText = "NormalCellLeftBlackText";

        private static void ResetFceCellStyles()
        {
            _maxMembershipCellStyle = null;
            _normalCellLeftBlackText = null;
        }

        private static void InitFceCellStyles(Workbook workbook)
        {
            if (_maxMembershipCellStyle == null)
                _maxMembershipCellStyle = NewCellStyle(workbook, MaxMembershipStyle, MaxMembershipCellStyle, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Red, false);

            if (_normalCellLeftBlackText == null)
                _normalCellLeftBlackText = NewCellStyle(workbook, NormalStyle, NormalCellLeftBlackText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Left, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Black, false);
        }
    }
}
