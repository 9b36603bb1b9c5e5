/*
 * Hosts the result charts, result list and two spreadsheets of a results view, and passes settings
 * down to its child controls. The setters for the window, document name, free flag, grouping and
 * cluster-weight column push each new value into WeightsDistribution or ResultListCtrl. The export
 * and diagram options are only stored here for other code to read. The constructor must run
 * InitializeComponent first, because it then fills the chart controls, takes the view model from
 * DataContext and wires up the spreadsheets. Routed events report the busy state, tab changes and
 * cluster-column updates to ancestor elements.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FensaZa;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Spreadsheet;
using yaanp.Controls.ViewModels;
using yaanp.DataStructures;


namespace yaanp.Controls
{
    /// <summary>
    /// Interaction logic for ResultChartCtrl.xaml
    /// </summary>
    public partial class ResultChartCtrl : UserControl
    {
        /// <summary>
        ///     Occurs when the IsBusy state is changed.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> BusyStateChanged
        {
            // Handlers go into the element's routed-event store, so RaiseEvent reaches them along
            // the element tree rather than through a private delegate field.
            add { AddHandler(BusyStateChangedEvent, value); }
            remove { RemoveHandler(BusyStateChangedEvent, value); }
        }

        public void OnBusyStateChanged(bool isBusy)
        {
            // The old value is always false, so a handler can rely only on the new state; for
            // example, OnBusyStateChanged(true) raises old=false, new=true, and
            // OnBusyStateChanged(false) raises old=false, new=false.
            var args = new RoutedPropertyChangedEventArgs<object>(false, isBusy, BusyStateChangedEvent);
            RaiseEvent(args);
        }

        public Window MainWnd
        {
            get { return _mainWnd; }
            set
            {
                _mainWnd = value;
                // Each assignment is forwarded to WeightsDistribution, so that child receives the
                // window only when it is set through this property; the getter reads the local
                // copy.
                WeightsDistribution.MainWnd = _mainWnd;
            }
        }

        public string CurrentDocumentName
        {
            get { return _currentDocumentName; }
            set
            {
                _currentDocumentName = value;
                // Forwarded the same way as MainWnd, so WeightsDistribution gets the name only
                // through this setter.
                WeightsDistribution.CurrentDocumentName = _currentDocumentName;
            }
        }

        public bool IsFree
        {
            get { return _isFree; }
            set
            {
                _isFree = value;
                // Forwarded to WeightsDistribution on every set, as with MainWnd.
                WeightsDistribution.IsFree = _isFree;
            }
        }

        /// <summary>
        /// This and the following option and palette properties only store a value; nothing here
        /// reacts when they change, so they take effect only when other code reads them.
        /// </summary>
        public bool IsExportWithDiagram
        {
            get { return _isExportWithDiagram; }
            set { _isExportWithDiagram = value; }
        }

        public bool UsingWeightedDiagram
        {
            get { return _usingWeightedDiagram; }
            set { _usingWeightedDiagram = value; }
        }

        public bool IsShowTitleTextOfDiagram
        {
            get { return _isShowTitleTextOfDiagram; }
            set { _isShowTitleTextOfDiagram = value; }
        }

        public bool IsDiagramHorizonInReport
        {
            get { return _isDiagramHorizonInReport; }
            set { _isDiagramHorizonInReport = value; }
        }

        public System.Windows.Media.Color BkgroundOfDiagram
        {
            get { return _bkgroundOfDiagram; }
            set { _bkgroundOfDiagram = value; }
        }

        public bool IsResultExportAlternatives
        {
            get { return qs; }
            set { qs = value; }
        }

        public bool IsResultExportCriteria
        {
            get { return qt; }
            set { qt = value; }
        }

        public bool IsResultExportWeightsIntegration
        {
            get { return qu; }
            set { qu = value; }
        }

        public bool IsResultExportAggregateJm
        {
            get { return qv; }
            set { qv = value; }
        }

        public bool IsResultExportJms
        {
            get { return qw; }
            set { qw = value; }
        }

        public bool IsResultExportClusterWeightedMatrix
        {
            get { return qx; }
            set { qx = value; }
        }

        public bool IsResultExportUnweightedSupermatrix
        {
            get { return qy; }
            set { qy = value; }
        }

        public bool IsResultExportWeightedSupermatrix
        {
            get { return qz; }
            set { qz = value; }
        }

        public bool IsResultExportLimitSupermatrix
        {
            get { return ra; }
            set { ra = value; }
        }

        public ChartPalette PaletteMatrixChart
        {
            get { return rb; }
            set { rb = value; }
        }

        public ChartPalette PaletteMainChart
        {
            get { return rd; }
            set { rd = value; }
        }


        #region Events

        public bool GroupByCluster
        {
            get { return _groupByCluster; }
            set
            {
                _groupByCluster = value;
                // Regrouping is applied to the result list at once on every set, even when the
                // value is unchanged.
                this.ResultListCtrl.GroupByCluster(value);
            }
        }


        #region 是否在复核组织权重表中显示增加的陪集权重值列（合成需要）
        [Category("Common Properties")]
        [Description("Get or set the ShowWeightOfClusterColumn.")]
        public bool ShowWeightOfClusterColumn
        {
            get { return (bool)GetValue(ShowWeightOfClusterColumnProperty); }
            // The changed callback also updates ResultListCtrl, so a value set through binding or
            // SetValue reaches it as well, and the callback raises the updated event.
            set
            {
                SetValue(ShowWeightOfClusterColumnProperty, value);
                this.ResultListCtrl.ShowWeightOfClusterColumn = value;
            }
        }

        /// <summary>
        /// Runs on every change of the dependency property, whether it comes from the setter,
        /// SetValue or a binding; WPF skips it when the effective value stays the same, so setting
        /// true twice raises the updated event once. The list control is updated before the event
        /// is raised, so handlers already see the new column state.
        /// </summary>
        private static void ShowWeightOfClusterColumnPropertyChangedCallback(object sender,
            DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is ResultChartCtrl)
            {
                (sender as ResultChartCtrl).ResultListCtrl.ShowWeightOfClusterColumn = (bool) arg.NewValue;
                (sender as ResultChartCtrl).OnShowWeightOfClusterColumnUpdated((bool) arg.OldValue,
                    (bool) arg.NewValue);
            }
        }

        [Description("Occurs after the ShowWeightOfClusterColumn propertie updated!")]
        public event RoutedPropertyChangedEventHandler<bool> ShowWeightOfClusterColumnUpdated
        {
            add { AddHandler(ShowWeightOfClusterColumnUpdatedEvent, value); }
            remove { RemoveHandler(ShowWeightOfClusterColumnUpdatedEvent, value); }
        }

        /// <summary>
        /// Overridable so a derived control can act on the change; calling the base method raises
        /// the routed event with both values.
        /// </summary>
        protected virtual void OnShowWeightOfClusterColumnUpdated(bool oldValue, bool newValue)
        {
            var args = new RoutedPropertyChangedEventArgs<bool>(oldValue, newValue, ShowWeightOfClusterColumnUpdatedEvent);
            RaiseEvent(args);
        }

        #endregion

        #region 选项卡改变事件
        public event RoutedPropertyChangedEventHandler<object> SelectedTabChanged
        {
            add { AddHandler(SelectedTabChangedEvent, value); }
            remove { RemoveHandler(SelectedTabChangedEvent, value); }
        }

        /// <summary>
        /// Public, so the code that owns the tab selection passes in the previous and new tab
        /// objects and this control only routes them.
        /// </summary>
        public void OnSelectedTabChanged(object oldValue, object newValue)
        {
            var args = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, SelectedTabChangedEvent);
            RaiseEvent(args);
        }
        #endregion

        #endregion

        public ResultChartCtrl()
        {
            // Must run first, because the named child controls and the DataContext used below are
            // created here.
            InitializeComponent();
            ConnectLayoutEvents();

            FensaZaControlBarVertical.AxisTitleHorizontal = null;
            FensaZaControlBarHorizonal.AxisTitleHorizontal = null;

            var data = new List<BaseData>();

            // The same list instance is given to all four charts and later to the view model.
            FensaZaControlBarVertical.Data = data;
            FensaZaControlBarVertical.Palette = (ChartPalette)ComboBoxPalette.SelectedItem;
            FensaZaControlBarHorizonal.Data = data;
            FensaZaControlBarHorizonal.Palette = (ChartPalette)ComboBoxPalette.SelectedItem;
            FensaZaControlPie.Data = data;
            FensaZaControlPie.Palette = (ChartPalette)ComboBoxPalette.SelectedItem;
            FensaZaControlDoughnut.Data = data;
            FensaZaControlDoughnut.Palette = (ChartPalette)ComboBoxPalette.SelectedItem;

            // The resource indexer returns null for a missing key, so this line throws unless the
            // application resources define ResultChartAxisTitle.
            var axisTitle = Application.Current.Resources["ResultChartAxisTitle"].ToString();

            FensaZaControlBarHorizonal.AxisTitleVerical = axisTitle;
            FensaZaControlBarVertical.AxisTitleVerical = axisTitle;
            FensaZaControlBarHorizonal.AxisTitleHorizontal = "";
            FensaZaControlBarVertical.AxisTitleHorizontal = "";

            FensaZaControlBarHorizonalMatrix.AxisTitleVerical = axisTitle;
            FensaZaControlBarVerticalMatrix.AxisTitleVerical = axisTitle;
            FensaZaControlBarHorizonalMatrix.AxisTitleHorizontal = "";
            FensaZaControlBarVerticalMatrix.AxisTitleHorizontal = "";

            // DataContext must already hold a ResultChartCtrlViewModel after InitializeComponent;
            // any other type fails the cast, and a null fails on the next line.
            _viewModel = (ResultChartCtrlViewModel)DataContext;
            _viewModel.Palette = ChartPalettes.Windows8;
            _viewModel.ChartProperties = new ChartProp();
            _viewModel.AlternativesWeightResult = data;
            // The view model gets direct references to the two list boxes, so it can read or
            // change them without bindings.
            _viewModel.MatrixListBox = ListBoxMatrices;
            _viewModel.ExpertListBox = ListBoxExperts;

            var weightInfos = new ObservableCollection<RealtimeWeightInfo>();
            // Each chart item becomes a list row with its element name, cluster name and both
            // values, and 1 and 0 as the last two arguments.
            foreach (var baseData in data)
            {
                var weightInfo = new RealtimeWeightInfo(baseData.ElementName, baseData.ClusterName, baseData.Val,
                    baseData.ValOfCluster, 1d, 0);
                weightInfos.Add(weightInfo);
            }

            // The result list gets its own view model, built from these rows and seeded with the
            // parent view model's current cluster-column flag.
            var resultListViewModel = new ResultListCtrlViewModel(weightInfos, _viewModel.ShowWeightOfClusterColumn);
            _viewModel.ResultListCtrlVm = resultListViewModel;

            // Assigning new, empty menus replaces the spreadsheet's built-in context menus, so a
            // right-click offers no commands.
            SpreadsheetAllData.WorksheetEditorContextMenu = new RadContextMenu();
            SpreadsheetAllData.SheetSelectorContextMenu = new RadContextMenu();
            SpreadsheetAllData.MessageShowing += SpreadsheetAllDataOnMessageShowing;
            SpreadsheetAllData.PreviewKeyDown += SpreadsheetAllDataOnPreviewKeyDown;
            SpreadsheetAllData.PreviewKeyUp += SpreadsheetAllDataOnPreviewKeyUp;

            // The second spreadsheet uses the same three handlers, so both apply identical key
            // blocking and message handling.
            SpreadsheetWeightIntegration.WorksheetEditorContextMenu = new RadContextMenu();
            SpreadsheetWeightIntegration.SheetSelectorContextMenu = new RadContextMenu();
            SpreadsheetWeightIntegration.MessageShowing += SpreadsheetAllDataOnMessageShowing;
            SpreadsheetWeightIntegration.PreviewKeyDown += SpreadsheetAllDataOnPreviewKeyDown;
            SpreadsheetWeightIntegration.PreviewKeyUp += SpreadsheetAllDataOnPreviewKeyUp;

            // Dropping files or data onto either spreadsheet is turned off.
            SpreadsheetWeightIntegration.AllowDrop = false;
            SpreadsheetAllData.AllowDrop = false;
        }

        /// <summary>
        /// PreviewKeyUp事件对 Ctrl+S Ctrl+N Ctrl+O Ctrl+P Ctrl+V, Ctrl+F, Ctrl+H, Delete按键后操作进行屏蔽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsheetAllDataOnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl is read from the live keyboard state at the moment of release, not from the
            // event's recorded modifiers; if Ctrl is let go before V, the V release passes
            // through.
            var ctrlFlag = Keyboard.IsKeyDown(Key.LeftCtrl) ||
                           Keyboard.IsKeyDown(Key.RightCtrl);

            // Each shortcut is checked on its own; a match marks only the key-up as handled, and
            // the matching key-down is left to the PreviewKeyDown handler.
            if (ctrlFlag && e.Key == Key.S)
                e.Handled = true;

            if (ctrlFlag && e.Key == Key.N)
                e.Handled = true;

            if (ctrlFlag && e.Key == Key.O)
                e.Handled = true;

            if (ctrlFlag && e.Key == Key.P)
                e.Handled = true;

            if (ctrlFlag && e.Key == Key.V)
                e.Handled = true;

            if (ctrlFlag && e.Key == Key.F)
                e.Handled = true;

            if (ctrlFlag && e.Key == Key.H)
                e.Handled = true;

            // Delete is blocked with or without Ctrl; marking the release as handled keeps the
            // KeyUp event from reaching the spreadsheet and its parents.
            if (e.Key == Key.Delete)
                e.Handled = true;
        }
    }
}
