/*
 * Handles clearing the recent-file list and opening a model document into the main view. OpenInner
 * first leaves any edit or review mode. It then checks the path, offers to save unsaved changes
 * and, when no path is given, asks for a file. It loads the file by extension through _model and
 * resets the ribbon, diagram layout and message panes for the loaded project type. Connection
 * bridges are switched off during the load and restored in the finally block. A DispatcherTimer
 * started at the end calls UpdateOutlineTimerOnTick once to refresh the outline of the focused
 * diagram.
 */
using Caliburn.Micro;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using AnpLib.Common;
using AnpLib.DataStructure;
using Common.Settings;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.Views;

namespace yaanp.ViewModels
{
	/// <summary>
	/// 模型主视图的ViewModel
	/// </summary>
	///
	public partial class MainViewModel : Screen
	{
		#region Functions

		#region Window Methods

		#endregion Window Methods

		#region Events Response

		/// <summary>
		/// 清除最近使用的文件列表
		/// </summary>
		public void ButtonClearRecentFileList()
		{
			// A new RecentFiles instance is built on the list file each time, so the clear goes
			// straight to that file and nothing is cached here.
			new RecentFiles(Const.RecentFileListFile).CleanRecentFileList();

			//触发关联属性的更改
			RecentFileInfos = null;
		}

		/// <summary>
		/// Runs after the delay OpenInner sets, once the newly loaded diagrams have been laid out.
		/// </summary>
		private void UpdateOutlineTimerOnTick(object sender, EventArgs e)
		{
			// Stopping the timer on its first tick makes the outline refresh happen only once per
			// open.
			if (_updateOutlineTimer != null)
			{
				_updateOutlineTimer.Stop();
			}

			// NetworkAndAlternatives models work only in the main network diagram, which OpenInner
			// maximises. Every other type is focused on the control-layer diagram.
			if (ModelType == ProjectType.NetworkAndAlternatives)
			{
				_currentFocusDiagram = _model.DiagramMain as RadDiagram;
			}
			else
			{
				_currentFocusDiagram = _model.DiagramControlLayer as RadDiagram;
			}

			UpdateDiagramOutlineByCluster(_currentFocusDiagram, true);

			// Redraws the diagram so the corrected outline and scroll position become visible.
			_currentFocusDiagram.RefreshGraphics();
		}

		#endregion Events Response

		#endregion Functions

		/// <summary>
		/// 打开方法(需要触发部分按钮和菜单项的Enable值的改变，需要通知)
		/// </summary>
		/// <param name="openFilename">打开文件的绝对路径</param>
		/// <param name="isAhp">是否为从无冗余层次分析模型导入的Anp文件</param>
		public void OpenInner(string openFilename = null, bool isNewBocr = false, bool isAhp = false)
		{
			// These flags are cleared through their properties rather than their fields, so the
			// setters' handling runs before the old model is replaced.
			if (_isNetworkSortIndexEditMode)
				IsNetworkSortIndexEditMode = false;
			if (_isCtrlSortIndexEditMode)
				IsCtrlSortIndexEditMode = false;
			if (_isNetworkDiagramReview)
				IsNetworkDiagramReview = false;

			// This stays false unless a loader returns true, and only a true value shows the
			// success alert at the end.
			bool isOpenSuccess = false;

			//文件不存在
			if (openFilename != null && !File.Exists(openFilename))
			{
				// When the file is missing, this returns before the model or diagram is touched. A
				// new BOCR file only gets an error message; a recent-list entry can be removed if
				// the user agrees.
				string notFoundCaption = Application.Current.Resources["MessageBoxTitle"].ToString();
				if (isNewBocr)
				{
					string notFoundError = Application.Current.Resources["MessageBoxNewBocrFileNotFound"].ToString();
					MessageBox.Show(_mainViewWindow, notFoundError, notFoundCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
					return;
				}

				string removeQuestion = Application.Current.Resources["MessageBoxRemoveMissingRecentFile"].ToString();
				if (MessageBox.Show(_mainViewWindow, removeQuestion, notFoundCaption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
					new RecentFiles(Const.RecentFileListFile).RemoveFile(openFilename);
					RecentFileInfos = null;
				}
				return;
			}

			// The bridge style saved below and the whole load depend on DiagramMain, so opening
			// stops here without it.
			if (_model.DiagramMain == null)
			{
				string diagramErrorCaption = Application.Current.Resources["MessageBoxOpenErrorTitle"].ToString();
				MessageBox.Show(_mainViewWindow, "The network diagram is not available.", diagramErrorCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}

			// The question has only Yes and No. No discards the changes, and the open always goes
			// on.
			if (Dirty)
			{
				string title = Application.Current.Resources["MessageBoxTitle"].ToString();
				string tip = Application.Current.Resources["MessageBoxSaveChangedMessage"].ToString();
				if (MessageBox.Show(_mainViewWindow, tip, title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
					Save();
			}

			// A null path means the user picks the file. With extension E, the filter becomes
			// "text (*E)|*E". Cancelling returns before any state has changed.
			if (openFilename == null)
			{
				OpenFileDialog op = new OpenFileDialog();
				op.DefaultExt = Const.FileExtName;
				string filter = Application.Current.Resources["DialogueFilter"].ToString();
				string ahpFilter = Application.Current.Resources["DialogueFilterOfAhp"].ToString();
				if (isAhp)
				{
					op.Filter = ahpFilter + @" (*" + Const.AhpFileExtName + @")|*" + Const.AhpFileExtName;
				}
				else
				{
					op.Filter = filter + @" (*" + Const.FileExtName + @")|*" + Const.FileExtName;
				}
				if (op.ShowDialog() == true)
				{
					openFilename = op.FileName;
				}
				else
					return;
			}

			//打开文件期间关闭网络图连线交叉处的桥接样式
			BridgeType bridgeType = _model.DiagramMain.ConnectionBridge;
			// Connection bridges are off while the file loads; the finally block restores the saved
			// style, so every way out of the load turns them back on.
			_model.DiagramMain.ConnectionBridge = BridgeType.None;

			try
			{
				// Writes the backing field, so the selection goes back to index 0 without a
				// property-change notice.
				if (CurrentSelectedIndex != 0)
				{
					_currentSelectedIndex = 0;
				}

				// Paired with StopWatch(false) in the finally block, so the two calls match on
				// every path.
				_model.StopWatch(true);
				_model.SetCriterion(null);
				_model.DiagramMain.SelectedItem = null;

				String fileName = openFilename;
				// For "a.b.AHP" this takes ".AHP", which is lowercased before the comparison. A
				// name with no dot gives -1, and Substring then throws into the outer catch.
				int dotIndex = fileName.LastIndexOf('.');
				string extensionName = fileName.Substring(dotIndex);
				// An AHP import forces ClusterAndCriteria and has its own error message. Its
				// return still runs the finally block, which restores the bridges.
				if (extensionName.ToLower() == Const.AhpFileExtName)
				{
					try
					{
						isOpenSuccess = _model.OpenAnpFromAhpModel(openFilename);
						_model.ProjectType = ProjectType.ClusterAndCriteria;
					}
					catch (Exception ex)
					{
						String MessageBoxErrorString = Application.Current.Resources["MessageBoxOpenAhpError"] + "\n" +
													   ex.Message;
						String MessageBoxErrorCaption = Application.Current.Resources["MessageBoxOpenErrorCaption"].ToString();
						MessageBox.Show(MessageBoxErrorString, MessageBoxErrorCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
						return;
					}
				}
				else if (extensionName.ToLower() == Const.FileExtName || extensionName.ToLower() == Const.BocrFileExtName)
				{
					// Anp and BOCR files share one loader. Any other extension loads nothing and
					// leaves isOpenSuccess false, but the UI reset below still runs.
					isOpenSuccess = _model.OpenAnp(openFilename);
				}

				NotifyOfPropertyChange(() => CurrentScaleTypeText); //status bar: 显示计算类型
				NotifyOfPropertyChange(() => IsSensitiveAnalysisWithAlternativesEnabled);

				ExpertsNumberString = null;

				if (_model.ProjectType == ProjectType.ClusterAndCriteria)
				{
					ShowModelSettingTab = false;
				}
				else
				{
					ShowModelSettingTab = true;
				}


				IsNetworkDiagramReview = false;
				IsNetworkSortIndexEditMode = false;
				IsCtrlSortIndexEditMode = false;

				// With at most one control criterion, only Existing, StockSelection and
				// NetworkAndAlternatives enable the network diagram. With more than one, the
				// network diagram is cleared and disabled.
				if (GetCtrlCriterionNumber() <= 1)
				{
					if (ModelType == ProjectType.Existing ||
						ModelType == ProjectType.StockSelection ||
						ModelType == ProjectType.NetworkAndAlternatives)
					{
						EnableNetworkDiagram();
					}
				}
				else
				{
					ClearAndDisableNetworkDiagram();
				}

				//将Info面板中Shape数量和Connection数量清空或设为默认值
				RefreshShapeAndConnNumberOfCurrentFocusedDiagram();

				_isNewOrOpenFile = true;

				//add recent files
				if (!isNewBocr && !isAhp)
				{
					// AHP imports and new BOCR files are not added to the recent list.
					new RecentFiles(Const.RecentFileListFile).AddFile(openFilename);
					RecentFileInfos = null;
				}

				//close backstage view
				if (IsBackstageOpen)
				{
					IsBackstageOpen = false;
				}

				// ClusterAndCriteria maximises the control area and NetworkAndAlternatives
				// maximises the network area. All other types show both areas with a movable
				// splitter.
				switch (ModelType)
				{
					case ProjectType.ClusterAndCriteria:
						GridSplitterEnabled = false;
						ShowDiagramSizeButton = false;
						MaxCtrlDiagramArea();
						CheckHierarchyEnabled = true;
						CheckNetworkEnabled = false;
						break;
					case ProjectType.NetworkAndAlternatives:
						GridSplitterEnabled = false;
						ShowDiagramSizeButton = false;
						MaxNetworkDiagramArea();
						CheckHierarchyEnabled = false;
						CheckNetworkEnabled = true;
						break;
					case ProjectType.Existing:
					case ProjectType.StockSelection:
						GridSplitterEnabled = true;
						ShowDiagramSizeButton = true;
						NormalizeCtrlAndNetworkArea();
						CheckHierarchyEnabled = true;
						CheckNetworkEnabled = true;
						break;
					default:
						GridSplitterEnabled = true;
						ShowDiagramSizeButton = true;
						NormalizeCtrlAndNetworkArea();
						CheckHierarchyEnabled = true;
						CheckNetworkEnabled = true;
						break;
				}

				InitTools();

				//由于Undo/Redo改变文档的类型导致应该显示的状态栏的Report菜单显示为非属性渲染导致重绘，而此刻仍然需要模型的类型值，所以采用本方法。
				if (_isChangeStatusText)
				{
					_model.PurgeReatingScales(AppConst.DefaultObjectName);
					ApplyChangeToLeftTextOfStatusBar();
				}

				NotifyOfPropertyChange(() => ResultExportCriteriaOrCtrlLayerText);
				NotifyOfPropertyChange(() => ResultExportCriteriaOrCtrlLayerTooltip);
				NotifyOfPropertyChange(() => IsRealignOfClusterNodesEnabled);
				RestoreShapesStyleOnReview();
				NotifyOfPropertyChange(() => ContextMenuCheckCtrlModelText);

				//显示File选项卡的内容
				_ribbonViewMain.SelectedIndex = 0;

				//清空上一次文件的检查消息
				ModelCheckErrors = null; //触发绑定
				// The header and active state of both message panes go back to their base values
				// for the new document.
				IsModelMessageActived = false;
				PaneModelMessageHeader = _paneMessageHeaderBase;
				MatrixCheckErrors = null; //触发绑定
				PaneMatrixMessageHeader = _paneMessageHeaderBase;
				IsMatrixMessageActived = false;

				//更新最后一次保存的操作时间
				ResetLastSaveDateTime();

				//当Model被重新加载时，会出现只显示了一个顶层模型但仍出现滚动条（Ctrl）的情况，因此需要强制刷新大纲图，还原其位置
				//此处使用定时器方法更新
				_updateOutlineTimer = new DispatcherTimer();
				// A new timer is created on each open. Its interval is whole seconds taken from
				// Const.
				_updateOutlineTimer.Tick += UpdateOutlineTimerOnTick;
				_updateOutlineTimer.Interval = new TimeSpan(0, 0, Const.UpdateDelayAfterOpenDocumentDispearSecond);
				_updateOutlineTimer.Start();
			}
			catch (Exception ex)
			{
				// Any other failure shows the exception message and stack trace. isOpenSuccess
				// keeps whatever value it had reached, so an exception after a successful load can
				// still end in the alert.
				String MessageBoxErrorString = "Failed to open the file: " + ex.Message + "\n" + ex.StackTrace;
				String MessageBoxErrorCaption = Application.Current.Resources["MessageBoxOpenErrorCaption"].ToString();
				MessageBox.Show(_mainViewWindow, MessageBoxErrorString, MessageBoxErrorCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			finally
			{
				// This block runs after success, after a caught failure and after the AHP return.
				// Dirty follows the model, while ModelDirty is always reset.
				Dirty = _model.IsDirty();
				ModelDirty = false;
				CurrentDocumentName = _model.GetFileName();
				_model.StopWatch(false);

				_itemRelations = null;
				NotifyOfPropertyChange(() => CtrlLayoutHeader);
				// Puts back the bridge style saved before loading.
				_model.DiagramMain.ConnectionBridge = bridgeType;
			}


			// The alert is built from three resource strings with a literal 2 between the first
			// two, and it stays up for 5000 ms.
			if (isOpenSuccess)
			{
				string alertTitle = Application.Current.Resources["DesktopAlertOpenTitle"].ToString();
				string alertPart1 = Application.Current.Resources["DesktopAlertOpenPart1"].ToString();
				string alertPart2 = Application.Current.Resources["DesktopAlertOpenPart2"].ToString();
				string alertPart3 = Application.Current.Resources["DesktopAlertOpenPart3"].ToString();
				string alertContent = alertPart1 + 2.ToString() + alertPart2 + "\n" + alertPart3;
				UiUtilities.UiUtilities.ShowDesktopAlert(alertTitle, alertContent, 5000, null, MessageLevel.Information, true, true, null, default(AlertScreenPosition));
			}
		}

	}
}
