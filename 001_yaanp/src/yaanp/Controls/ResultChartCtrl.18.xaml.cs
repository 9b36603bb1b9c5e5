/*
 * Hosts the result charts: it registers a bool dependency property, ShowWeightOfClusterColumn, and
 * three bubbling routed events. It also wires named layout elements to their handlers and turns
 * layout refresh and edit history off and on for two spreadsheet workbooks. Its static helpers
 * take untyped object arguments and cast them to the view model, a BackgroundWorker, the
 * Application or a ResourceDictionary to set or read one member. An argument of any other type
 * makes the cast throw InvalidCastException.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using yaanp.Controls.ViewModels;

namespace yaanp.Controls
{
	/// <summary>
	/// ResultChartCtrl.xaml 的交互逻辑
	/// </summary>
	public partial class ResultChartCtrl : UserControl
	{
		//Dependency Properties

		/// <summary>
		/// DependencyProperty as the backing store for ShowWeightOfClusterColumn.  
		/// </summary>
		public static readonly DependencyProperty ShowWeightOfClusterColumnProperty;

		//Routed Events

		public static readonly RoutedEvent SelectedTabChangedEvent;

		/// <summary>
		/// Handlers get a RoutedPropertyChangedEventArgs&lt;bool&gt;, so listeners can read the old
		/// and new flag values.
		/// </summary>
		public static readonly RoutedEvent ShowWeightOfClusterColumnUpdatedEvent;

		/// <summary>
		/// The argument type is object rather than bool, so raisers can pass any old and new busy
		/// values.
		/// </summary>
		public static readonly RoutedEvent BusyStateChangedEvent;

		//******************

		static ResultChartCtrl() {
			// Defaults to false; WPF runs the change callback only when the effective value
			// changes, so setting the same value again does not reach it.
			ShowWeightOfClusterColumnProperty = DependencyProperty.Register("ShowWeightOfClusterColumn", typeof (bool), typeof (ResultChartCtrl), new FrameworkPropertyMetadata(false, ShowWeightOfClusterColumnPropertyChangedCallback));

			// Bubble routing raises each event on this control and then on its ancestors, so a
			// containing window can handle it without a reference to the control. The static
			// constructor runs once, so each name is registered only once for this owner type.
			SelectedTabChangedEvent = EventManager.RegisterRoutedEvent("SelectedTabChanged", RoutingStrategy.Bubble, typeof (RoutedPropertyChangedEventHandler<object>), typeof (ResultChartCtrl));
			ShowWeightOfClusterColumnUpdatedEvent = EventManager.RegisterRoutedEvent("ShowWeightOfClusterColumnUpdated", RoutingStrategy.Bubble, typeof (RoutedPropertyChangedEventHandler<bool>), typeof (ResultChartCtrl));
			BusyStateChangedEvent = EventManager.RegisterRoutedEvent("BusyStateChanged", RoutingStrategy.Bubble, typeof (RoutedPropertyChangedEventHandler<object>), typeof (ResultChartCtrl));
		}

		/// <summary>
		/// Layout refresh is suspended first and history is disabled second;
		/// ResumeWeightIntegrationUpdate undoes these in the reverse order. Every call should be
		/// paired with that resume, or the workbook stays frozen.
		/// </summary>
		private void SuspendWeightIntegrationUpdate() {
			SpreadsheetWeightIntegration.Workbook.SuspendLayoutUpdate();
			// With history off, bulk edits made while suspended are not recorded as undoable
			// steps.
			SpreadsheetWeightIntegration.Workbook.History.IsEnabled = false;
		}

		/// <summary>
		/// History is re-enabled before layout resumes, so the refresh that follows is not recorded
		/// either.
		/// </summary>
		private void ResumeWeightIntegrationUpdate() {
			SpreadsheetWeightIntegration.Workbook.History.IsEnabled = true;
			SpreadsheetWeightIntegration.Workbook.ResumeLayoutUpdate();
		}

		/// <summary>
		/// Same pattern as SuspendWeightIntegrationUpdate, applied to the all-data spreadsheet;
		/// pair each call with ResumeAllDataUpdate.
		/// </summary>
		private void SuspendAllDataUpdate() {
			SpreadsheetAllData.Workbook.SuspendLayoutUpdate();
			SpreadsheetAllData.Workbook.History.IsEnabled = false;
		}

		/// <summary>
		/// History is turned back on before layout refresh resumes, which is the reverse of the
		/// suspend order.
		/// </summary>
		private void ResumeAllDataUpdate() {
			SpreadsheetAllData.Workbook.History.IsEnabled = true;
			SpreadsheetAllData.Workbook.ResumeLayoutUpdate();
		}

		#region BackgroundWorker - GenWeightsInWindow

		/// <summary>
		/// 设置视图模型的IsBusy属性.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="value"></param>
		internal static void SetIsBusy(object c, bool value) =>
		((ResultChartCtrlViewModel)c).IsBusy = value;

		/// <summary>
		/// 设置主窗口中ProgressIndicator的第一个进度条(主进度条)的标签文本.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="e"></param>
		internal static void SetBusyContentString(object c, object e) =>
		((ResultChartCtrlViewModel)c).BusyContentString = (string)e;

		/// <summary>
		/// 设置主窗口中ProgressIndicator的第二个进度条(子进度条)是否显示.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="value"></param>
		internal static void SetSubProgressBarShow(object c, bool value) =>
		((ResultChartCtrlViewModel)c).IsSubProgressBarShow = value;

		/// <summary>
		/// 设置主窗口中ProgressIndicator的IsIndeterminate属性.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="value"></param>
		internal static void SetIndeterminate(object c, bool value) =>
		((ResultChartCtrlViewModel)c).IsIndeterminate = value;

		/// <summary>
		/// 设置主窗口中ProgressIndicator的文本是否显示.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="value"></param>
		internal static void SetProgressIndicatorTextShow(object c, bool value) =>
		((ResultChartCtrlViewModel)c).IsProgressIndicatorTextShow = value;

		#endregion

		/// <summary>
		/// 把BackgroundWorker的WorkerSupportsCancellation属性设置为指定值.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="e"></param>
		internal static void SetWorkerSupportsCancellation(object c, bool e) =>
		((BackgroundWorker)c).WorkerSupportsCancellation = e;

		/// <summary>
		/// 给BackgroundWorker添加处理程序.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="e"></param>
		internal static void AddDoWorkHandler(object c, object e) =>
		((BackgroundWorker)c).DoWork += (DoWorkEventHandler)e;

		/// <summary>
		/// 给BackgroundWorker添加完成以后的处理程序.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="e"></param>
		internal static void AddRunWorkerCompletedHandler(object c, object e) =>
		((BackgroundWorker)c).RunWorkerCompleted += (RunWorkerCompletedEventHandler)e;

		/// <summary>
		/// 在窗口对象上的静态方法中获取应用程序对象.
		/// </summary>
		internal static object GetCurrentApplication() =>
		Application.Current;

		/// <summary>
		/// 获取窗口对象上Application的Resource.
		/// </summary>
		/// <param name="c"></param>
		internal static object GetApplicationResources(object c) =>
		((Application)c).Resources;

		/// <summary>
		/// 获取指定键的Resource.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="e"></param>
		internal static object GetResource(object c, object e) =>
		((ResourceDictionary)c)[e];

		/// <summary>
		/// 启动异步计算进程.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="e"></param>
		internal static void StartWorker(object c, object e) =>
		((BackgroundWorker)c).RunWorkerAsync(e);

		/// <summary>
		/// 为布局中的命名元素挂接事件处理程序.
		/// </summary>
		private void ConnectLayoutEvents() {
			// Each += adds another subscription, so this method should run only once per instance;
			// a second call would make every handler fire twice.
			Loaded += UserControl_Loaded;
			// A selection change on TabMain is handled here, which is where the SelectedTabChanged
			// routed event can originate.
			TabMain.SelectionChanged += RadTabControlBase_OnSelectionChanged;
			ButtonShowWeightsOfCluster.Click += ButtonShowWeightsOfCluster_OnClick;
			ButtonGroupByCluster.Click += ButtonGroupByCluster_OnClick;
			ComboBoxWeightsPalette.SelectionChanged += ComboBox_WeightChartPaletteSelectionChanged;
			CbWeightsShowLabel.Click += CbWeightsShowLabel_Click;
			CbWeightsShowGrid.Click += CbWeightsShowGrid_Click;
			CbWeightsSort.Click += CbWeightsSort_Click;
			CbWeightsSortDescend.Click += CbWeightsSortDescend_Click;
			// The weights save button and the matrix save button below share BnSaveToFile_Click,
			// so that handler receives either button as its sender.
			BnWeightsSaveToFile.Click += BnSaveToFile_Click;
			FilterBoxMatrixList.TextChanged += OnMatrixFilterBoxTextChanged;
			ListBoxMatrices.SelectionChanged += ListBoxMatrices_OnSelectionChanged;
			ButtonGroupConsistenceHelp.Click += ButtonGroupConsistenceHelp_OnClick;
			// Checked fires only when a radio button becomes checked, so each number format needs
			// its own handler; RadioButtonDecimal is wired the same way.
			RadioButtonFraction.Checked += RadioButtonFraction_OnChecked;
			RadioButtonDecimal.Checked += RadioButtonDecimal_OnChecked;
			// The matrix grid raises these events to request cell values, headers, overlay brushes
			// and decorations from the handlers.
			VirtualGridMatrix.CellValueNeeded += VirtualGridMatrix_OnCellValueNeeded;
			VirtualGridMatrix.HeaderValueNeeded += VirtualGridMatrix_OnHeaderValueNeeded;
			VirtualGridMatrix.Loaded += VirtualGridMatrix_OnLoaded;
			VirtualGridMatrix.OverlayBrushesNeeded += VirtualGridMatrix_OnOverlayBrushesNeeded;
			VirtualGridMatrix.CellDecorationsNeeded += VirtualGridMatrix_OnCellDecorationsNeeded;
			ComboBoxPalette.SelectionChanged += ComboBox_MatrixChartPaletteSelectionChanged;
			CbMatrixShowLabel.Click += CbMatrixShowLabel_Click;
			CbMatrixShowGrid.Click += CbMatrixShowGrid_Click;
			CbMatrixSort.Click += CbMatrixSort_Click;
			CbMatrixSortDescend.Click += CbMatrixSortDescend_Click;
			// This reuses the same save handler as BnWeightsSaveToFile.
			BnMatrixSaveToFile.Click += BnSaveToFile_Click;
			// The expert filter box and list mirror the matrix filter box and list wired above.
			FilterBoxExpertList.TextChanged += OnExpertFilterBoxTextChanged;
			ListBoxExperts.SelectionChanged += ListBoxExperts_OnSelectionChanged;
		}
	}
}
