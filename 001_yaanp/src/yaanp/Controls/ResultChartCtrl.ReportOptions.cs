using System.IO;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace yaanp.Controls
{
    // Members of ResultChartCtrl that its pieces use: the backing fields of the
    // export-option, row-limit and palette properties (ResultChartCtrl.5 and .6).
    public partial class ResultChartCtrl
    {
        private int qr;
        // Each section is in the report from the start, as MainViewModel's options start (002 MainViewModel.20).
        private bool qs = true;
        private bool qt = true;
        private bool qu = true;
        private bool qv = true;
        private bool qw = true;
        private bool qx = true;
        private bool qy = true;
        private bool qz = true;
        private bool ra = true;
        private ChartPalette rb;
        private ChartPalette rd;

        /// <summary>
        /// The hidden string of the number id, under the name ResultChartCtrl.2 reads it by.
        /// </summary>
        private static string GetStringById(int id) => btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);

        /// <summary>
        /// The row limit of the result spreadsheets, set before each calculation (MainViewModel.58).
        /// </summary>
        public void SetMaxRowForSpreadsheet(int maxRow)
        {
            MaxSpreadsheetRowToShow = maxRow;
        }

        private RadDiagram _diagram4Report;

        /// <summary>
        /// The UI thread the report worker hands its end and error messages to (ResultChartCtrl.2).
        /// </summary>
        private Dispatcher yyWorkspace => Dispatcher;

        /// <summary>
        /// The diagram that a saved diagram text is loaded into before it is drawn into the report
        /// (InsertImageToWorksheet, ResultChartCtrl.17); made on first use.
        /// </summary>
        private RadDiagram Diagram4Report => _diagram4Report ?? (_diagram4Report = new RadDiagram());

        /// <summary>
        /// The document name (MainViewModel.37): it names the exported files and, without its
        /// extension, titles the report.
        /// </summary>
        public void SetProjectName(string name)
        {
            CurrentDocumentName = name;
            _viewModel.ProjectName = name == null ? null : Path.GetFileNameWithoutExtension(name);
        }

        /// <summary>
        /// Redraws the full-data report with the current name and options (MainViewModel.37).
        /// </summary>
        public void SetChartData() => ReGenFullDataView();

        /// <summary>
        /// The results export of the main view's Export menu (MainViewModel.15): 1 spreadsheet, 2 PDF, 3 CSV, 4 text.
        /// It is the full report: built afresh with the current options, then written in that type.
        /// </summary>
        public void ExportResults(int fileType) => ExportFullReport(fileType);

        /// <summary>
        /// Redraws the full-data report with the current export options (MainViewModel.12 and .13).
        /// </summary>
        public void RefreshData() => ReGenFullDataView();

        public void RefreshDrawingCanvas() => ReGenFullDataView();

        // The export options as MainViewModel.12 and .13 set them: they hand on to the options the
        // report reads (ResultChartCtrl.6).
        public bool DiagramVisibility { get => IsExportWithDiagram; set => IsExportWithDiagram = value; }

        public void SetDiagramType(bool isWeighted) => UsingWeightedDiagram = isWeighted;

        public bool IsDiagramOrientationHorizon { get => IsDiagramHorizonInReport; set => IsDiagramHorizonInReport = value; }

        public bool IsDiagramHorizontalOrientation { get => IsDiagramHorizonInReport; set => IsDiagramHorizonInReport = value; }

        public Color DiagramChartBackground { get => BkgroundOfDiagram; set => BkgroundOfDiagram = value; }

        public bool Alternatives { get => IsResultExportAlternatives; set => IsResultExportAlternatives = value; }

        public bool Criteria { get => IsResultExportCriteria; set => IsResultExportCriteria = value; }

        public bool WeightsIntegration { get => IsResultExportWeightsIntegration; set => IsResultExportWeightsIntegration = value; }

        public bool AggregateJm { get => IsResultExportAggregateJm; set => IsResultExportAggregateJm = value; }

        public bool Jms { get => IsResultExportJms; set => IsResultExportJms = value; }

        public bool ClusterWeightedMatrix { get => IsResultExportClusterWeightedMatrix; set => IsResultExportClusterWeightedMatrix = value; }

        public bool Supermatrix { get => IsResultExportUnweightedSupermatrix; set => IsResultExportUnweightedSupermatrix = value; }

        public bool WeightedSupermatrix { get => IsResultExportWeightedSupermatrix; set => IsResultExportWeightedSupermatrix = value; }

        public bool LimitSupermatrix { get => IsResultExportLimitSupermatrix; set => IsResultExportLimitSupermatrix = value; }
    }
}
