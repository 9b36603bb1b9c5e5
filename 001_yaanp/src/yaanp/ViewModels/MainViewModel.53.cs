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
			new RecentFiles(Const.RecentFileListFile).CleanRecentFileList();

			//触发关联属性的更改
			RecentFileInfos = null;
		}

		private void UpdateOutlineTimerOnTick(object sender, EventArgs e)
		{
			if (_updateOutlineTimer != null)
			{
				_updateOutlineTimer.Stop();
			}

			if (ModelType == ProjectType.NetworkAndAlternatives)
			{
				// The outline follows the network diagram only for NetworkAndAlternatives models;
				// every other type uses the cluster diagram.
				_currentFocusDiagram = _model.DiagramMain as RadDiagram;
			}
			else
			{
				_currentFocusDiagram = _model.DiagramControlLayer as RadDiagram;
			}

			UpdateDiagramOutlineByCluster(_currentFocusDiagram, true);

			_currentFocusDiagram.RefreshGraphics();
		}

		#endregion Events Response

		#endregion Functions
	}
}
