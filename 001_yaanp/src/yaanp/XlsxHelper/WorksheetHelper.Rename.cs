using System;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace yaanp.XlsxHelper
{
    /// <summary>
    /// Renames a worksheet (the older full-data sheet builder, ResultChartCtrl.12); a null worksheet is
    /// left alone, like the other helpers.
    /// </summary>
    public partial class WorksheetHelper
    {
        public static void RenameSheet(Worksheet worksheet, String name)
        {
            if (worksheet == null)
                return;
            worksheet.Name = name;
        }
    }
}
