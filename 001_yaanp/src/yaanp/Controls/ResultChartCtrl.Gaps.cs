using Telerik.Windows.Controls.ChartView;

namespace yaanp.Controls
{
    // Members of ResultChartCtrl that its pieces use and no piece declares: the backing fields of the
    // export-option, row-limit and palette properties (ResultChartCtrl.5 and .6).
    public partial class ResultChartCtrl
    {
        private int qr;
        private bool qs;
        private bool qt;
        private bool qu;
        private bool qv;
        private bool qw;
        private bool qx;
        private bool qy;
        private bool qz;
        private bool ra;
        private ChartPalette rb;
        private ChartPalette rd;

        /// <summary>
        /// The hidden-string accessor under the name ResultChartCtrl.2 calls it: hands on to the stand-in.
        /// </summary>
        private static string GetStringById(int id) => btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
    }
}

namespace Anp
{
    /// <summary>
    /// The shared messages ResultChartCtrl shows (ResultChartCtrl.cs: a null weight list, a result matrix that no
    /// judgement matrix of the expert takes).
    /// </summary>
    internal static class SharedResource
    {
        public static string NullParamHit => "The parameter must not be null.";
        public static string NoCalcResultMatrixFound => "No judgement matrix was found for a calculated result matrix.";
        public static string Warning => "Warning";
    }
}

namespace yaanp.Controls
{
    public partial class ResultChartCtrl
    {
        /// <summary>
        /// Exports the results sheet to a file the user picks (MainViewModel.15's export buttons):
        /// 1 spreadsheet, 2 PDF, 3 CSV, 4 text.
        /// </summary>
        public void ExportResults(int fileType)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = fileType == 2 ? "PDF|*.pdf" : fileType == 3 ? "CSV|*.csv" : fileType == 4 ? "TXT|*.txt" : "XLSX|*.xlsx"
            };
            if (dialog.ShowDialog() != true) return;
            _currentExportFileName = dialog.FileName;
            _currentWorkbook = SpreadsheetAllData.Workbook;
            if (fileType == 2) ExportPdfInvokeFun();
            else if (fileType == 3) ExportCvsInvokeFun();
            else if (fileType == 4) ExportTxtInvokeFun();
            else ExportXlsxInvokeFun();
        }
    }
}
