namespace yaanp.FunctionDialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using AnpLib;
    using AnpLib.Algorithm;
    using AnpLib.DataStructure;
    using AnpLib.JudgementMatrix;
    using DataStructures;
    using FensaZa;
    using FensaZa.DataStructure;
    using Microsoft.WindowsAPICodePack.Taskbar;
    using Models;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;
    using Telerik.Windows.Controls.Spreadsheet;
    using Telerik.Windows.Controls.Spreadsheet.Dialogs;
    using Workbook = Telerik.Windows.Documents.Spreadsheet.Model.Workbook;
    using ViewModels;

    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis
    {
        /// <summary>
        /// The matrix data
        /// </summary>
        private readonly List<MatrixItemOfTree> _matrixData;
        /// <summary>
        /// The alternatives
        /// </summary>
        private readonly List<BaseData> _alternatives;
        /// <summary>
        /// The model
        /// </summary>
        private readonly MainModel _model;
        /// <summary>
        /// The aggregated matrices
        /// </summary>
        private readonly List<JudgementMatrix4Calc> _aggregatedMatrices;
        /// <summary>
        /// The result matrices of AHP
        /// </summary>
        private readonly List<JudgementMatrix4Calc> _resultMatricesOfAhp;
        /// <summary>
        /// The calculate result data of networks
        /// </summary>
        private readonly List<CalcResultDataOfNetwork> _calcResultDataOfNetworks;
        /// <summary>
        /// The final results of AHP
        /// </summary>
        private readonly List<AhpResultItem> _finalResultsOfAhp;
        /// <summary>
        /// The item relations
        /// </summary>
        private readonly List<ElementRelation> _itemRelations;
        /// <summary>
        /// The calculate method of limit matrix
        /// </summary>
        private readonly LimitMatrixCalcMethod _calcMethodOfLimitMatrix;

        /// <summary>
        /// The background worker of vertical
        /// </summary>
        private BackgroundWorker _bkVerticalWorker;
        /// <summary>
        /// The background worker of horizal
        /// </summary>
        private BackgroundWorker _bkHorizalWorker;
        /// <summary>
        /// The current background worker
        /// </summary>
        private BackgroundWorker _currentBkWorker;

        /// <summary>
        /// The terminated by click vertical tree node
        /// </summary>
        private bool _terminatedByClickVerticalTreeNode;
        /// <summary>
        /// The terminated by click horizal list node
        /// </summary>
        private bool _terminatedByClickHorizalListNode;
        /// <summary>
        /// The terminated by change tab main
        /// </summary>
        private bool _terminatedByChangeTabMain;
        /// <summary>
        /// The terminated by close window
        /// </summary>
        private bool _terminatedByCloseWindow;

        /// <summary>
        /// The taskbar manager
        /// </summary>
        private TaskbarManager _taskbarManager;

        /// <summary>
        /// The results of vertical analysis
        /// </summary>
        private List<List<BaseData>> _resultsOfVerticalAnalysis;
        /// <summary>
        /// The selected item text
        /// </summary>
        private string _selectedItemText = "";
        /// <summary>
        /// The error MSG of calc
        /// </summary>
        private string _errorMsgOfCalc;
        /// <summary>
        /// The show MSG in busy UI
        /// </summary>
        private bool _showMsgInBusyUi;
        /// <summary>
        /// The progress of sensitive stage1
        /// </summary>
        private int _progressOfSensitiveStage1 = 50;
        /// <summary>
        /// The progress of sensitive stage2
        /// </summary>
        private int _progressOfSensitiveStage2 = 98;

        /// <summary>
        /// The is top alternative changed
        /// </summary>
        private bool _isTopAlternativeChanged;
        /// <summary>
        /// The change points data
        /// </summary>
        private List<ChangePointData> _changePointsData;
        /// <summary>
        /// The results range of horizal analysis
        /// </summary>
        private List<RangeData> _resultsRangeOfHorizalAnalysis;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowSensitiveAnalysis"/> class.
        /// </summary>
        /// <param name="matrixData">The matrix data.</param>
        /// <param name="alternatives">The alternatives.</param>
        /// <param name="resultMatricesOfAhp">The result matrices of AHP.</param>
        /// <param name="model">The model.</param>
        /// <param name="aggregatedMatrices">The aggregated matrices.</param>
        /// <param name="calcResultDataOfNetworks">The calc result data of networks.</param>
        /// <param name="finalResultsOfAhp">The final results of oAhp.</param>
        /// <param name="itemRelations">The item relations.</param>
        /// <param name="calcMethodOfLimitMatrix">The calc method of limit matrix.</param>
        public WindowSensitiveAnalysis(List<MatrixItemOfTree> matrixData, List<BaseData> alternatives,
            List<JudgementMatrix4Calc> resultMatricesOfAhp, MainModel model,
            List<JudgementMatrix4Calc> aggregatedMatrices, List<CalcResultDataOfNetwork> calcResultDataOfNetworks,
            List<AhpResultItem> finalResultsOfAhp, List<ElementRelation> itemRelations,
            LimitMatrixCalcMethod calcMethodOfLimitMatrix)
        {
            InitializeComponent();

            this._matrixData = matrixData;
            this._alternatives = alternatives;
            this._resultMatricesOfAhp = resultMatricesOfAhp;
            this._model = model;
            this._aggregatedMatrices = aggregatedMatrices;
            this._calcResultDataOfNetworks = calcResultDataOfNetworks;
            this._finalResultsOfAhp = finalResultsOfAhp;
            this._itemRelations = itemRelations;
            this._calcMethodOfLimitMatrix = calcMethodOfLimitMatrix;

            //chart
            var data = new List<List<BaseData>>();
            this.FensaZaControlLinear.Data = data;
            // The palette is read from the combo box right after InitializeComponent, so the combo
            // box must already have a selected item at this point, or the cast yields null.
            this.FensaZaControlLinear.Palette = ((ChartPalette)this.ComboBoxVerticalPalette.SelectedItem);

            var barData = new List<BaseData>();
            this.FensaZaControlBar.Data = barData;
            this.FensaZaControlBar.Palette = ((ChartPalette)this.ComboBoxHorizalPalette.SelectedItem);

            var rangeData = new List<RangeData>();
            this.FensaZaControlRange.Data = rangeData;
            // The bar chart and the range chart share the horizontal palette combo box.
            this.FensaZaControlRange.Palette = ((ChartPalette)this.ComboBoxHorizalPalette.SelectedItem);

            // Empty context menus replace the default right-click menus on the sheet tabs and the
            // cells, so their commands cannot be reached by mouse either.
            this.SpreadsheetHorizal.SheetSelectorContextMenu = new RadContextMenu();
            this.SpreadsheetHorizal.WorksheetEditorContextMenu = new RadContextMenu();
            this.SpreadsheetHorizal.MessageShowing += this.SpreadsheetHorizalOnMessageShowing;
            this.SpreadsheetHorizal.PreviewKeyDown += this.SpreadsheetHorizalOnPreviewKeyDown;
            this.SpreadsheetHorizal.PreviewKeyUp += this.SpreadsheetHorizalOnPreviewKeyUp;

            // The vertical spreadsheet reuses the handlers named for the horizontal one, so both
            // sheets block the same keys and messages.
            this.SpreadsheetVerticle.SheetSelectorContextMenu = new RadContextMenu();
            this.SpreadsheetVerticle.WorksheetEditorContextMenu = new RadContextMenu();
            this.SpreadsheetVerticle.MessageShowing += this.SpreadsheetHorizalOnMessageShowing;
            this.SpreadsheetVerticle.PreviewKeyDown += this.SpreadsheetHorizalOnPreviewKeyDown;
            this.SpreadsheetVerticle.PreviewKeyUp += this.SpreadsheetHorizalOnPreviewKeyUp;
        }

        /// <summary>
        /// Handles the PreviewKey event of the SpreadsheetHorizal_OnPreviewKeyUp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void SpreadsheetHorizalOnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            bool isSave = false;

            // Ctrl with S, N, O, P, V, F or H is blocked, and the same set is blocked on key down
            // as well, so neither half of the key press reaches the spreadsheet. If one list
            // changes, the other has to change with it.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (e.Key == Key.S)
                {
                    isSave = true;
                }
                if (e.Key == Key.N)
                {
                    isSave = true;
                }
                if (e.Key == Key.O)
                {
                    isSave = true;
                }
                if (e.Key == Key.P)
                {
                    isSave = true;
                }
                if (e.Key == Key.V)
                {
                    isSave = true;
                }
                if (e.Key == Key.F)
                {
                    isSave = true;
                }
                if (e.Key == Key.H)
                {
                    isSave = true;
                }
            }

            // Delete is blocked with or without Ctrl, so cell contents cannot be cleared from the
            // keyboard.
            if (e.Key == Key.Delete)
            {
                isSave = true;
            }

            // Marking the event handled in the preview phase keeps the spreadsheet from seeing the
            // key, so these shortcuts never reach its built-in commands.
            if (isSave)
            {
                e.Handled = true;
            }
        }

        private void SpreadsheetHorizalOnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool isSave = false;

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (e.Key == Key.S)
                {
                    isSave = true;
                }
                if (e.Key == Key.N)
                {
                    isSave = true;
                }
                if (e.Key == Key.O)
                {
                    isSave = true;
                }
                if (e.Key == Key.P)
                {
                    isSave = true;
                }
                if (e.Key == Key.V)
                {
                    isSave = true;
                }
                if (e.Key == Key.F)
                {
                    isSave = true;
                }
                if (e.Key == Key.H)
                {
                    isSave = true;
                }
            }

            if (e.Key == Key.Delete)
            {
                isSave = true;
            }

            if (isSave)
            {
                e.Handled = true;
            }
        }

        private void SpreadsheetHorizalOnMessageShowing(object sender, MessageShowingEventArgs e)
        {
            // Only yes/no and warning boxes are suppressed; every other message type from the
            // spreadsheet is still shown.
            if (e.MessageBoxNotificationType == MessageBoxNotificationType.YesNo || e.MessageBoxNotificationType == MessageBoxNotificationType.Warning)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the OnLoaded event of the WindowSensitiveAnalysis control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void WindowSensitiveAnalysis_OnLoaded(object sender, RoutedEventArgs e)
        {
            string strAppend = Properties.Resources.ResourceManager.GetObject("AppendPluginInNewGraphData").ToString();

            var viewModel = (WindowSensitiveAnalysisViewModel)this.DataContext;
            viewModel.VerticalMaskDescription = strAppend;

            // MatricesData may already have been filled by the DataContext change handler; the
            // null check keeps that collection instead of building a second one.
            if (viewModel.MatricesData == null)
            {
                if (this._matrixData != null)
                {
                    viewModel.MatricesData = new System.Collections.ObjectModel.ObservableCollection<MatrixItemOfTree>(_matrixData);
                }
            }

            if (viewModel.Alternatives == null)
            {
                viewModel.Alternatives = new System.Collections.ObjectModel.ObservableCollection<string>();

                // This assumes _alternatives is not null once Alternatives has to be built.
                foreach (var alterItem in this._alternatives)
                {
                    if (alterItem.ElementName != null)
                    {
                        viewModel.Alternatives.Add(alterItem.ElementName);
                        continue;
                    }

                    // An alternative without a name is shown by its X and Y values instead.
                    viewModel.Alternatives.Add("【" + alterItem.XAxisVal.ToString() + "," + alterItem.Val);
                }
            }

            strAppend = Properties.Resources.ResourceManager.GetObject("HorizalMask_Up").ToString() + Environment.NewLine +
                        Properties.Resources.ResourceManager.GetObject("HorizalMask_2").ToString();
            viewModel.HorizalMaskDescription = strAppend;

            // This sets a private field of the busy indicators by name; the field name must match
            // the Telerik version in use, or the call has no effect or fails.
            this.BusyIndicatorForVerticalMessage.SetField("_useNewBusyAnimation", true);
            this.BusyIndicatorForHorizalMessage.SetField("_useNewBusyAnimation", true);
        }


        /// <summary>
        /// Handles the OnClosing event of the WindowSensitiveAnalysis control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void WindowSensitiveAnalysis_OnClosing(object sender, CancelEventArgs e)
        {
            if (this._currentBkWorker != null)
            {
                this._terminatedByCloseWindow = true;

                this.StopCalcThread();

                // While a worker is running the close is cancelled here; the window stays open
                // until the stopped calculation has unwound. If the worker reference were not
                // cleared after stopping, every later close attempt would also be cancelled.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles the OnDataContextChanged event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void WindowSensitiveAnalysis_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This handler can run before or after OnLoaded, so it fills MatricesData only when it
            // is still empty, mirroring the check in OnLoaded.
            if (this.DataContext != null)
            {
                var viewModel = (WindowSensitiveAnalysisViewModel)this.DataContext;
                if (viewModel.MatricesData == null && this._matrixData != null)
                {
                    viewModel.MatricesData = new System.Collections.ObjectModel.ObservableCollection<MatrixItemOfTree>(_matrixData);
                }
            }
        }

        /// <summary>
        /// Handles the OnSelectionChanged event of the TabControlMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RadSelectionChangedEventArgs"/> instance containing the event data.</param>
        private void TabControlMain_OnSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Only a running calculation is stopped; switching tabs with no worker active does
            // nothing.
            if (this._currentBkWorker != null)
            {
                // Mark the reason before stopping, so the completion path can tell a tab switch
                // apart from a window close and will not close the window.
                this._terminatedByChangeTabMain = true;

                this.StopCalcThread();
            }
        }


        /// <summary>
        /// Combos the box vertical weight chart palette selection changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void ComboBox_VerticalWeightChartPaletteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection can change while XAML is still loading, before the chart field exists;
            // the null check skips that early call, and the constructor applies the palette
            // afterwards.
            if (this.FensaZaControlLinear != null)
            {
                this.UpdateUiRadToggleButton();
                this.FensaZaControlLinear.Palette = ((ChartPalette)this.ComboBoxVerticalPalette.SelectedItem);
            }
        }

        /// <summary>
        /// Combos the box horizal weight chart palette selection changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void ComboBox_HorizalWeightChartPaletteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same guard as for the vertical palette: this can fire during InitializeComponent,
            // before the chart fields are assigned.
            if (this.FensaZaControlBar != null)
            {
                this.UpdateUiRadToggleButton();
                this.FensaZaControlBar.Palette = ((ChartPalette)this.ComboBoxHorizalPalette.SelectedItem);

                // The range chart is not null-checked separately; this relies on it being created
                // along with the bar chart.
                this.FensaZaControlRange.Palette = ((ChartPalette)this.ComboBoxHorizalPalette.SelectedItem);
            }
        }
    }
}
