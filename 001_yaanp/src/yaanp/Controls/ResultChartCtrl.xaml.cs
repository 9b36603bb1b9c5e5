/*
 * Writes the result workbook to a file on a background worker and puts the control back in its
 * idle state afterwards. StartFullDataExport checks that the view model, _currentWorkbook and
 * _currentWorksheet exist, switches the view model into an indeterminate busy state and starts the
 * worker with the chosen file type. The worker's completion handler moves to the UI thread and
 * calls EndFullDataExport, which re-protects the sheet, clears the export state and reports
 * success or failure. The four Export*InvokeFun methods each write _currentWorkbook to
 * _currentExportFileName in one format: PDF, TXT, CSV or XLSX.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AnpLib;
using AnpLib.Common;
using AnpLib.DataStructure;
using Microsoft.WindowsAPICodePack.Taskbar;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Protection;
using yaanp.Controls.Models;
using yaanp.Controls.ViewModels;
using yaanp.UiUtilities;
using AnpLib.GroupDecision;
using AnpLib.JudgementMatrix;

namespace yaanp.Controls
{
	/// <summary>
	/// Interaction logic for ResultChartCtrl.xaml
	/// </summary>
	public partial class ResultChartCtrl : UserControl
	{
		/// <summary>
		/// Backing field for IsGenFullReport, which StartFullDataExport sets to true when an export
		/// begins.
		/// </summary>
		private bool _isGenFullReport;

		public bool IsGenFullReport
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _isGenFullReport;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isGenFullReport = value;
			}
		}

		/// <summary>
		/// Recreated on every StartFullDataExport call, so each export gets its own worker and its
		/// own handler subscriptions.
		/// </summary>
		private BackgroundWorker _workerFullDataExport;
		/// <summary>
		/// When true, a successful export also replaces the on-screen sheet's contents with a
		/// notice naming the saved file.
		/// </summary>
		private bool _isExportXlsxMoreThan10KRows;
		private TaskbarManager _taskbarManager;
		private BackgroundWorker _workerGenFullData;
		/// <summary>
		/// The worker that is running now; EndFullDataExport sets it back to null.
		/// </summary>
		private BackgroundWorker _currentBkWorker;
		/// <summary>
		/// Created unsignaled, so a wait on it blocks until Set is called.
		/// </summary>
		private readonly ManualResetEvent _manualReset = new ManualResetEvent(false);
		private Worksheet _currentWorksheet;
		private int _curRow;
		private int _curColumn;
		private ProjectType _modelType;
		private PairwiseScale _pairwiseScaleType;
		private AggregateAlgorithm _aggregateAlgorithm;
		private bool _isGroup;

		private int _stateValue;

		private bool _isBusy;


		private Window _mainWnd;
		private string _currentDocumentName;

		private bool _isFree;

		/// <summary>
		/// Starts as true, like _usingWeightedDiagram below, while the other diagram and report
		/// flags start as false.
		/// </summary>
		private bool _isExportWithDiagram = true;

		private bool _usingWeightedDiagram = true;

		private bool _isShowTitleTextOfDiagram;

		private bool _isDiagramHorizonInReport;

		private System.Windows.Media.Color _bkgroundOfDiagram;
		private bool _reportOptionA;
		private bool _reportOptionB;
		private bool _reportOptionC;
		private bool _reportOptionD;

		private bool _reportOptionE;
		private bool _reportOptionF;
		private bool _reportOptionG;
		private bool _reportOptionH;
		private bool _reportOptionI;

		private ResultChartCtrlViewModel _viewModel;
		private int _currentTabIndex;
		private MatrixInfo _currentMatrixInfo;
		private ExpertInfo _currentExpertInfo;
		private JudgementMatrix _currentMatrix;
		private AdjustOrFill[][] _adjustOrFillFlagOfMatrix;
		private Expert _expertAggr;
		private bool _groupByCluster;
		private ChartPalette _weightsPalette;
		private ChartPalette _matrixPalette;

		private bool _genAllDataGrid;
		/// <summary>
		/// Target path shared by the four export methods and by the success and error messages;
		/// EndFullDataExport keeps it after it clears the workbook.
		/// </summary>
		private string _currentExportFileName;

		private Workbook _currentWorkbook;

		private bool _isExportReport;

		private string _filenameExportReport;

		private int _filetypeExportReport;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExportPdfInvokeFun()
		{
			// FileMode.Create makes a new file or truncates an existing one. If opening the stream
			// throws, the exception leaves the method before the try block.
			Stream exportPdfFileStream = new FileStream(_currentExportFileName, FileMode.Create);

			var pdfFormatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf.PdfFormatProvider();
			try
			{
				// Writes the whole workbook as PDF; the finally block closes the stream even if
				// the export throws.
				pdfFormatProvider.Export(_currentWorkbook, exportPdfFileStream);
			}
			finally
			{
				if (exportPdfFileStream != null)
				{
					exportPdfFileStream.Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExportTxtInvokeFun()
		{
			// Same open, export and dispose steps as the PDF export, but the workbook is written
			// as plain text.
			Stream exportTxtFileStream = new FileStream(_currentExportFileName, FileMode.Create);
			var txtFormatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt.TxtFormatProvider();
			try
			{
				txtFormatProvider.Export(_currentWorkbook, exportTxtFileStream);
			}
			finally
			{
				if (exportTxtFileStream != null)
				{
					exportTxtFileStream.Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExportCvsInvokeFun()
		{
			// Same pattern again with the CSV provider.
			Stream exportCsvFileStream = new FileStream(_currentExportFileName, FileMode.Create);

			var csvFormatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv.CsvFormatProvider();

			try
			{
				csvFormatProvider.Export(_currentWorkbook, exportCsvFileStream);
			}
			finally
			{
				if (exportCsvFileStream != null)
				{
					exportCsvFileStream.Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExportXlsxInvokeFun()
		{
			// Same pattern again, writing the workbook as an XLSX package.
			Stream exportFileStream = new FileStream(_currentExportFileName, FileMode.Create);

			var xlsxFormatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();

			try
			{
				xlsxFormatProvider.Export(_currentWorkbook, exportFileStream);
			}
			finally
			{
				if (exportFileStream != null)
				{
					exportFileStream.Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartFullDataExport(int reportFileType)
		{
			// Without a view model the busy and progress state can't be shown, so the user gets an
			// error instead of a silent return.
			if (_viewModel == null)
			{
				MessageBox.Show("Unable to start the export.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}

			// Nothing has been built to export yet, so the method returns without any message.
			if (_currentWorkbook == null || _currentWorksheet == null)
			{
				return;
			}

			_workerFullDataExport = new BackgroundWorker();
			_workerFullDataExport.WorkerSupportsCancellation = true;
			_workerFullDataExport.DoWork += WorkerFullDataExportDoWork;
			// The completion handler runs whether the work finished, threw or was cancelled, so
			// the UI state is always restored.
			_workerFullDataExport.RunWorkerCompleted += WorkerFullDataExportDoWorkRunWorkerCompleted;

			_viewModel.BusyInfo = Application.Current.Resources[StringResources.ID_GeneratingReportInfo].ToString();
			// Turns off further exports and sets the progress bar to indeterminate for the length
			// of the run.
			_viewModel.CanExport = false;
			_viewModel.IsProgressIndeterminate = true;

			TaskbarIndeterminate();

			_viewModel.HasExportedFile = false;
			_viewModel.HasProgressStarted = true;
			EnableStopAndSuspendButton(false);

			// Recorded so that other code can tell which worker is active; EndFullDataExport
			// clears it.
			_currentBkWorker = _workerFullDataExport;

			IsGenFullReport = true;
			IsBusy = true;

			// The file type is handed to the worker as its argument and isn't kept in a field.
			_workerFullDataExport.RunWorkerAsync(reportFileType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WorkerFullDataExportDoWorkRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (Dispatcher != null)
			{
				// Counts both an exception and a cancellation as failure. Invoke runs
				// EndFullDataExport on the UI thread and waits for it, because it changes view
				// model and spreadsheet objects.
				Dispatcher.Invoke(new Action(() => EndFullDataExport(e.Error != null || e.Cancelled)));
			}
		}

		/// <summary>
		/// Runs on the UI thread through the completion handler. Ends the export in a fixed order:
		/// the worksheet that was built is protected again, the progress and busy state is cleared,
		/// and the references to the workbook, worksheet and worker are dropped before the success
		/// alert, or for a failed export the error message, appears.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EndFullDataExport(bool failed)
		{
			// The worksheet is protected again before its reference is dropped, so it ends
			// protected whatever the outcome.
			if (_currentWorksheet != null && !_currentWorksheet.IsProtected)
			{
				_currentWorksheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd, WorksheetProtectionOptions.Default);
			}

			if (_viewModel != null)
			{
				_viewModel.HasProgressStarted = false;
			}

			_currentBkWorker = null;
			_currentWorkbook = null;
			_currentWorksheet = null;
			SetBusyFalse();
			FinishProgressShow();
			if (failed)
			{
				ShowErrorMsgOfExportFullData();
				return;
			}

			string hintTitle = Application.Current.Resources[StringResources.ID_ExportResultSuccessfullyTitle].ToString();
			string hintText = Application.Current.Resources[StringResources.ID_ExportResultSuccessfullyInfo].ToString() + _currentExportFileName;

			UiUtilities.UiUtilities.ShowDesktopAlert(hintTitle, hintText, 5000);

			// Only the large-XLSX case goes on to change the on-screen spreadsheet; other exports
			// stop after the alert.
			if (!_isExportXlsxMoreThan10KRows)
			{
				return;
			}

			if (SpreadsheetAllData == null || SpreadsheetAllData.Workbook == null)
			{
				return;
			}

			Worksheet worksheet = SpreadsheetAllData.Workbook.ActiveWorksheet;
			if (worksheet == null)
			{
				return;
			}

			// Protection has to be lifted first, or the unmerge and clear steps below would be
			// refused.
			if (worksheet.IsProtected)
			{
				worksheet.Unprotect(Const.SupermatrixSpreadsheetProtectedPwd);
			}

			// Merged areas are split before clearing, so that the new title rows can be merged
			// afresh.
			worksheet.Cells[worksheet.UsedCellRange].Unmerge();

			// The range is anchored at 0,0 and reaches the used range's last row and column, so
			// it also covers cells that lie before the used range's top-left offset.
			CellSelection usedCells = worksheet.Cells[0, 0, worksheet.UsedCellRange.ToIndex.RowIndex, worksheet.UsedCellRange.ToIndex.ColumnIndex];
			usedCells.ClearValue();
			usedCells.ClearFormat();
			usedCells.ClearFill();

			// Drops charts and pictures as well, because clearing cells doesn't remove shapes.
			worksheet.Shapes.Clear();

			string titlePrefix = Application.Current.Resources[StringResources.ID_SpreadsheetStreamingCentreText].ToString();
			string titleSuffix = Application.Current.Resources[StringResources.ID_RowsText].ToString();
			string hintDoingXlsxCSaveText = Application.Current.Resources[StringResources.ID_DoingWriteReportToTsOrCsvFile].ToString() + _currentExportFileName;

			worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, XlsxHelper.Styles.ReportTitleWidthColumns)].Merge();
			// The row count is joined between the two resource strings with no separators added,
			// so any spacing must come from the resources.
			worksheet.Cells[0, 0].SetValue(string.Concat(titlePrefix, MaxSpreadsheetRowToShow.ToString(), titleSuffix));
			worksheet.Cells[0, 0].SetStyleName(XlsxHelper.Styles.NormalCellLeftBlueText);

			// The second notice row spans the same columns as the title and names the file that
			// was written.
			worksheet.Cells[new CellIndex(1, 0), new CellIndex(1, XlsxHelper.Styles.ReportTitleWidthColumns)].Merge();
			worksheet.Cells[1, 0].SetValue(hintDoingXlsxCSaveText);
			worksheet.Cells[1, 0].SetStyleName(XlsxHelper.Styles.NormalCellLeftBlueText);

			// Restores the protection that was removed above, leaving the notice read-only.
			if (!worksheet.IsProtected)
			{
				worksheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd, WorksheetProtectionOptions.Default);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowErrorMsgOfExportFullData()
		{
			var title = Application.Current.Resources[StringResources.ID_ExportResultErrorTitle].ToString();
			// The file name goes on its own line; when no name was set, the message ends with an
			// empty line.
			var text = Application.Current.Resources[StringResources.ID_ExportResultErrorInfo].ToString() + Environment.NewLine + (_currentExportFileName ?? "");
			MessageBox.Show(text, title, MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}
}
