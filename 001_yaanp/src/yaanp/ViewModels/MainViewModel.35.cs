/*
 * Supplies the main window's bound layout sizes, pane header texts, recent-file list,
 * influence-level choices and theme-dependent text brushes as one part of the MainViewModel
 * partial class. Each size property subtracts a fixed margin from the current ActualHeight or
 * ActualWidth of _model.AppWindowMain and falls back to a constant while _model is null. Several
 * setters ignore the assigned value and only raise Caliburn.Micro change notification. Assigning
 * anything to them makes bindings re-read a getter that recomputes from _model or from the
 * recent-files store. Most of the remaining properties keep a backing field and notify on each
 * set.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using yaanp.Models;
using yaanp.DataStructures;
using AnpLib.Common;
#pragma warning disable 1591

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// 成员属性
        /// </summary>
        #region 成员属性
        public double RecentFileListHeight
        {
            // While _model is null this returns 666. Otherwise it is the window's current
            // ActualHeight minus 206, so a 900-pixel window gives 694. The result is not clamped,
            // so a window shorter than 206 pixels gives a negative height.
            get { 
                double height = (_model == null) ? 666 : _model.AppWindowMain.ActualHeight - 206;
                return height;
            }
            // The assigned value is discarded. Setting the property only raises PropertyChanged,
            // so bound controls call the getter again and pick up the current window size.
            set {
                NotifyOfPropertyChange(() => this.RecentFileListHeight);
            }
        }

        public double RiSettingGridviewHeight
        {
            get {
                // This uses the same scheme with a 249-pixel margin: a 900-pixel window gives 651,
                // and a null _model gives 666.
                double height = (_model == null) ? 666 : _model.AppWindowMain.ActualHeight - 249;
                return height;
            }
            set {
                NotifyOfPropertyChange(() => this.RiSettingGridviewHeight);
            }
        }

        public double ExcelSurveyMatrixSelectGridviewHeight
        {
            get {
                // This uses a 536-pixel margin: a 900-pixel window gives 364.
                double height = (_model == null) ? 666 : _model.AppWindowMain.ActualHeight - 536;
                return height;
            }
            set {
                NotifyOfPropertyChange(() => this.ExcelSurveyMatrixSelectGridviewHeight);
            }
        }

        public string ExpertsNumberString
        {
            get {
                // Returns the expert count as text, or a fixed message when the Experts collection
                // is null. An empty collection gives "0".
                string str = (_model.Experts == null) ? "专家组未定义." : _model.Experts.Count.ToString();
                return str;
            }
            // As with the size properties, the value is ignored and only the change notification
            // is raised.
            set {
                NotifyOfPropertyChange(() => this.ExpertsNumberString);
            }
        }

        public double WjxSurveyWizardWidth
        {
            get {
            // The width falls back to 366 while _model is null. Otherwise it is ActualWidth minus
            // 223, so a 1200-pixel-wide window gives 977.
            return (_model == null) ? 366 : _model.AppWindowMain.ActualWidth - 223;
            }
            set
            {
                NotifyOfPropertyChange(() => this.WjxSurveyWizardWidth);
            }
        }

        public double WjxSurveyWizardHeight
        {
            get {
                // The height subtracts a 166-pixel margin: a 900-pixel window gives 734.
                return (_model == null) ? 666 : _model.AppWindowMain.ActualHeight - 166;
            }
            set
            {
                NotifyOfPropertyChange(() => this.WjxSurveyWizardHeight);
            }
        }

        /// <summary>
        /// This is a plain auto-property; unlike its neighbours, setting it raises no change
        /// notification.
        /// </summary>
        public bool IsDeleteCtrlLayerElement { set; get; }
        public ProjectType ModelType
        {
            get { return _model.ModelType; }
            // The value lives on _model and the view model keeps no copy. After notifying, the
            // setter makes ShowModelSettingTab true only for RequirementDiagnose and false for
            // every other project type.
            set {
                _model.ModelType = value;
                NotifyOfPropertyChange(() => this.ModelType);
                if (_model.ModelType == ProjectType.RequirementDiagnose)
                    ShowModelSettingTab = true;
                else
                    ShowModelSettingTab = false;
            }
        }
        #endregion

        public ObservableCollection<MaxInfluencedItem> MaxInfluencedItems
        {
            get
            {
                // The collection is built lazily on the first read, and later reads return that
                // same instance until the setter replaces it.
                if (_maxInfluencedItems == null)
                {
                    _maxInfluencedItems = new ObservableCollection<MaxInfluencedItem>();
                    // Each of the four resource keys must resolve to a non-null object, because
                    // ToString is called directly on every lookup result.
                    string maxInx = Application.Current.Resources["MaxIndexInCtrlLayerBegin"].ToString();
                    string midInx = Application.Current.Resources["MidIndexInCtrlLayerBegin"].ToString();
                    string minInx = Application.Current.Resources["MinIndexInCtrlLayerBegin"].ToString();
                    string noInx = Application.Current.Resources["InfluenceOneByAnother"].ToString();

                    // Items are added in descending level order 3, 2, 1, 0, each paired with its
                    // resource text, and a bound list shows them in this order.
                    MaxInfluencedItem item = new MaxInfluencedItem(3, maxInx);
                    _maxInfluencedItems.Add(item);
                    item = new MaxInfluencedItem(2, midInx);
                    _maxInfluencedItems.Add(item);
                    item = new MaxInfluencedItem(1, minInx);
                    _maxInfluencedItems.Add(item);
                    item = new MaxInfluencedItem(0, noInx);
                    _maxInfluencedItems.Add(item);
                }
                return _maxInfluencedItems;
            }
            set
            {
                _maxInfluencedItems = value;
                NotifyOfPropertyChange(() => MaxInfluencedItems);
            }
        }

        #region 成员属性
        public ObservableCollection<RecentFileInfo> RecentFileInfos
        {
            get
            {
                // Every read builds a new RecentFiles reader over Const.RecentFilePathname and
                // reads the file again. The returned collection is therefore a fresh snapshot, and
                // changes made to a previously returned collection are not kept.
                Common.Settings.RecentFiles recentFilers = new Common.Settings.RecentFiles(Const.RecentFilePathname);
                //从文档读取最新文件列表
                recentFilers.ReadRecentFilesList();

                _recentFileInfos = new ObservableCollection<RecentFileInfo>();
                // The loop walks the stored list backwards, so the last entry read becomes the
                // first item in the collection.
                for (int i = recentFilers.RecentFilesList.Count - 1; i >= 0; i--)
                {
                    // Each entry is split at its last backslash: "C:\data\a.anp" gives name
                    // "a.anp" and path "C:\data\", keeping the trailing backslash. With no
                    // backslash LastIndexOf returns -1, so the path is empty and the name is the
                    // whole entry.
                    int last = recentFilers.RecentFilesList[i].LastIndexOf('\\');
                    string path = recentFilers.RecentFilesList[i].Substring(0, last + 1);
                    RecentFileInfo fileInfo = new RecentFileInfo(recentFilers.RecentFilesList[i].Substring(last + 1), path);
                    _recentFileInfos.Add(fileInfo);
                }
                return _recentFileInfos;
            }
            set
            {
                // The assigned value is ignored. The setter rebuilds _recentFileInfos from the
                // file exactly as the getter does and then notifies, so assigning anything
                // refreshes the list from disk.
                Common.Settings.RecentFiles recentFilers = new Common.Settings.RecentFiles(Const.RecentFilePathname);
                //从文档读取最新文件列表
                recentFilers.ReadRecentFilesList();

                _recentFileInfos = new ObservableCollection<RecentFileInfo>();
                for (int i = recentFilers.RecentFilesList.Count - 1; i >= 0; i--)
                {
                    int last = recentFilers.RecentFilesList[i].LastIndexOf('\\');
                    string path = recentFilers.RecentFilesList[i].Substring(0, last + 1);
                    RecentFileInfo fileInfo = new RecentFileInfo(recentFilers.RecentFilesList[i].Substring(last + 1), path);
                    _recentFileInfos.Add(fileInfo);
                }
                NotifyOfPropertyChange(() => RecentFileInfos);
            }
        }

        /// <summary>
        /// This header property and the ones after it store the text in a backing field and notify
        /// on every set, including when the text is unchanged.
        /// </summary>
        public string PaneProperitiesHeader
        {
            get { return _paneProperitiesHeader; }
            set
            {
                _paneProperitiesHeader = value;
                NotifyOfPropertyChange(() => this.PaneProperitiesHeader);
            }
        }

        public string PaneEffectHeader
        {
            get { return _paneEffectHeader; }
            set
            {
                _paneEffectHeader = value;
                NotifyOfPropertyChange(() => this.PaneEffectHeader);
            }
        }

        public string PaneElementsHeader
        {
            get { return _paneElementsHeader; }
            set
            {
                _paneElementsHeader = value;
                NotifyOfPropertyChange(() => this.PaneElementsHeader);
            }
        }

        public string PaneControlLayerSettingHeader
        {
            get { return _paneControlLayerSettingHeader; }
            set
            {
                _paneControlLayerSettingHeader = value;
                NotifyOfPropertyChange(() => this.PaneControlLayerSettingHeader);
            }
        }

        public string PaneModelMessageHeader
        {
            get { return _paneModelMessageHeader; }
            set
            {
                _paneModelMessageHeader = value;
                NotifyOfPropertyChange(() => this.PaneModelMessageHeader);
            }
        }

        public string PaneMatrixMessageHeader
        {
            get { return _paneMatrixMessageHeader; }
            set
            {
                _paneMatrixMessageHeader = value;
                NotifyOfPropertyChange(() => this.PaneMatrixMessageHeader);
            }
        }

        /// <summary>
        /// This flag and the one after it only store and notify. Any layout change on maximizing
        /// must come from whatever binds to them.
        /// </summary>
        public bool IsControlLayerDiagramMaxiumed
        {
            get { return _isControlLayerDiagramMaxiumed; }
            set
            {
                _isControlLayerDiagramMaxiumed = value;
                NotifyOfPropertyChange(() => this.IsControlLayerDiagramMaxiumed);
            }
        }

        public bool IsNetworkDiagramMaximumed
        {
            get { return _isNetworkDiagramMaximumed; }
            set
            {
                _isNetworkDiagramMaximumed = value;
                NotifyOfPropertyChange(() => this.IsNetworkDiagramMaximumed);
            }
        }

        public string PaneMatrixIntimeWeightHeader
        {
            get { return _paneMatrixIntimeWeightHeader; }
            set
            {
                _paneMatrixIntimeWeightHeader = value;
                NotifyOfPropertyChange(() => this.PaneMatrixIntimeWeightHeader);
            }
        }

        public string PaneMatrixGroupPanelHeader
        {
            get { return _paneMatrixGroupPanelHeader; }
            set
            {
                _paneMatrixGroupPanelHeader = value;
                NotifyOfPropertyChange(() => this.PaneMatrixGroupPanelHeader);
            }
        }

        public string PaneMatrixMatrixListHeader
        {
            get { return _paneMatrixMatrixListHeader; }
            set
            {
                _paneMatrixMatrixListHeader = value;
                NotifyOfPropertyChange(() => this.PaneMatrixMatrixListHeader);
            }
        }

        public Brush ForeColorInBackstageContent
        {
            get
            {
                // The brush is recreated on every read from the current theme. It is black when
                // there is no model or the theme is SystemDefault or Windows7, and white for any
                // other theme.
                if (_model == null || _model.CurrentUiTheme == UiTheme.SystemDefault || _model.CurrentUiTheme == UiTheme.Windows7)
                {
                    _foreColorInBackstageContent = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    _foreColorInBackstageContent = new SolidColorBrush(Colors.White);
                }
                return _foreColorInBackstageContent;
            }
            set
            {
                // The stored brush is overwritten on the next read, because the getter recomputes
                // it from the theme. Assigning therefore acts only as a refresh trigger.
                _foreColorInBackstageContent = value;
                NotifyOfPropertyChange(() => this.ForeColorInBackstageContent);
            }
        }

        public Brush ForeColorInHelpButtons
        {
            get
            {
                // The rule matches the backstage brush except that FluentLight also gets black, so
                // only the remaining themes get white help-button text.
                if (_model == null || _model.CurrentUiTheme == UiTheme.SystemDefault || _model.CurrentUiTheme == UiTheme.Windows7
                    ||  _model.CurrentUiTheme == UiTheme.FluentLight)
                {
                    _foreColorInHelpButtons = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    _foreColorInHelpButtons = new SolidColorBrush(Colors.White);
                }
                return _foreColorInHelpButtons;
            }
            set
            {
                _foreColorInHelpButtons = value;
                NotifyOfPropertyChange(() => this.ForeColorInHelpButtons);
            }
        }
        #endregion
    }
}
