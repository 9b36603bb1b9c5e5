using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.Views;

namespace yaanp.ViewModels
{
	public partial class MainViewModel : Screen
	{

		#region 就地菜单；主菜单

		#endregion

		#region Help

		#endregion

		#region 名字；标题；空间；样式

		public bool IsnotWithYaanp => false;

		public string PaneLeftTitle
		{
			get => _paneLeftTitle;
			set
			{
				_paneLeftTitle = value;
				NotifyOfPropertyChange(() => PaneLeftTitle);
			}
		}

		public string PaneRightTitle
		{
			get => _paneRightTitle;
			set
			{
				_paneRightTitle = value;
				NotifyOfPropertyChange(() => PaneRightTitle);
			}
		}

		#endregion
	}
}
