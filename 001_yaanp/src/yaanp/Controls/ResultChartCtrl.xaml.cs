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

		private BackgroundWorker _workerFullDataExport;
		private bool _isExportXlsxMoreThan10KRows;
		private TaskbarManager _taskbarManager;
		private BackgroundWorker _workerGenFullData;
		private BackgroundWorker _currentBkWorker;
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

		private bool _isExportWithDiagram;

		private bool _usingWeightedDiagram;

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
		private string _currentExportFileName;

		private Workbook _currentWorkbook;

		private bool _isExportReport;

		private string _filenameExportReport;

		private int _filetypeExportReport;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExportPdfInvokeFun()
		{
			// FileMode.Create overwrites any existing file at the chosen path. The stream is
			// disposed in finally even when Export throws, so the file handle is never left open.
			// The same pattern is used in each export method below.
			Stream exportPdfFileStream = new FileStream(_currentExportFileName, FileMode.Create);

			var pdfFormatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf.PdfFormatProvider();
			try
			{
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
	}
}
