/*
 * Backs the main window's bindable settings and status values for this partial MainViewModel. Each
 * setter stores its value in a private field and then raises Caliburn.Micro's
 * NotifyOfPropertyChange so bound controls refresh, without first checking whether the value
 * changed. Some setters also have side effects: opening the backstage resets the wizard, the
 * outline toggles rebuild the focused diagram's outline, count setters also notify their read-only
 * display strings, the adjust algorithm keeps three check flags in step, and choosing tab 6 opens
 * the setup view.
 */
using AnpLib;
using Caliburn.Micro;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 界面属性
        /// <summary>
        /// 左侧标签界面是否打开
        /// </summary>
        public bool IsBackstageOpen
        {
            get => _isBackstageOpen;
            set
            {
                _isBackstageOpen = value;
                // The wizard is reset only when the backstage opens, so closing it leaves the
                // wizard on whatever page it showed.
                if (_isBackstageOpen) 
                {
                    // The null-conditional call skips the reset when the wizard has not been
                    // assigned. Setting SelectedIndexProperty to 0 returns the RadWizard to its
                    // first page each time the backstage is opened.
                    _wjxWizardSurvey?.SetValue(RadWizard.SelectedIndexProperty, 0);
                }
                NotifyOfPropertyChange(() => IsBackstageOpen);
            }
        }
        /// <summary>
        /// 信息面板宽度
        /// </summary>
        public int InfoPaneWidth
        {
            get => _infoPaneWidth;
            set 
            {
                _infoPaneWidth = value;
                NotifyOfPropertyChange(() => InfoPaneWidth);
            }
        }
        /// <summary>
        /// 默认字体Family
        /// </summary>
        public string DefaultFontFamily 
        { 
            get => _defaultFontFamily; 
            set 
            {
                _defaultFontFamily = value;
                NotifyOfPropertyChange(() => DefaultFontFamily);
            } 
        }
        /// <summary>
        /// 默认字号
        /// </summary>
        public double DefaultFontSize 
        { 
            get => _defaultFontSize; 
            set 
            {
                _defaultFontSize = value;
                NotifyOfPropertyChange(() => DefaultFontSize);
            }
        }
        /// <summary>
        /// 在大纲中显示连接
        /// </summary>
        public bool ShowConnectionsInOutline
        {
            get => _showConnectionsInOutline; 
            set 
            {
                _showConnectionsInOutline = value;
                NotifyOfPropertyChange(() => ShowConnectionsInOutline);
                // The outline is rebuilt here whether or not auto-refresh is on, so toggling
                // connection display takes effect at once. Nothing happens while no diagram has
                // focus.
                if (_currentFocusDiagram != null)
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                } 
            }
        }
        /// <summary>
        /// 大纲自动刷新
        /// </summary>
        public bool IsAutoRefreshOutline
        {
            get => _isAutoRefreshOutline; 
            set 
            {
                _isAutoRefreshOutline = value;
                NotifyOfPropertyChange(() => IsAutoRefreshOutline);
                // Unlike ShowConnectionsInOutline, this refreshes only when the flag is turned on.
                // Turning it off leaves the current outline as it is.
                if (_currentFocusDiagram != null && _isAutoRefreshOutline) 
                {
                    UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
                } 
            }
        }
        /// <summary>
        /// 图形数目
        /// </summary>
        public int ShapeNumber
        {
            get => _shapeNumber;
            set
            {
                _shapeNumber = value;
                NotifyOfPropertyChange(() => ShapeNumber);
                // ShapeNumberString has no setter and no field of its own, so this setter is where
                // its change notice is raised. Writing _shapeNumber directly would leave the
                // displayed total stale.
                NotifyOfPropertyChange(() => ShapeNumberString);
            }
        }
        /// <summary>
        /// 连接数目
        /// </summary>
        public int ConnectionNumber
        {
            get => _connectionNumber;
            set
            {
                _connectionNumber = value;
                NotifyOfPropertyChange(() => ConnectionNumber);
                // Same pairing as ShapeNumber: ConnectionNumberString only refreshes through this
                // setter.
                NotifyOfPropertyChange(() => ConnectionNumberString);
            }
        }
        /// <summary>
        /// 图形数目
        /// </summary>
        public string ShapeNumberString
        {
            // The total is formatted on each read, so with _shapeNumber set to 5 this returns "总计:
            // 5个".
            get => "总计: " + _shapeNumber.ToString() + "个";
        }
        /// <summary>
        /// 连接数目
        /// </summary>
        public string ConnectionNumberString
        {
            get => "总计: " + _connectionNumber.ToString() + "个";
        }
        /// <summary>
        /// 最近文件预览
        /// </summary>
        public ImageSource RecentFilePreview
        {
            get => _recentFilePreview; 
            set
            {
                _recentFilePreview = value;
                NotifyOfPropertyChange(() => RecentFilePreview);
            }
        }

        /// <summary>
        /// 选择的图形数量是否大于2
        /// </summary>
        public bool IsSelectedShapeCountLargeThanTwo
        {
            get => _isSelectedShapeCountLargeThanTwo; 
            set 
            {
                _isSelectedShapeCountLargeThanTwo = value;
                NotifyOfPropertyChange(() => IsSelectedShapeCountLargeThanTwo);
            }
        }
        /// <summary>
        /// 选择的图形数量是否大于1
        /// </summary>
        public bool IsSelectedShapeCountLargeThanOne
        {
            get => _isSelectedShapeCountLargeThanOne;
            set
            {
                _isSelectedShapeCountLargeThanOne = value;
                NotifyOfPropertyChange(() => IsSelectedShapeCountLargeThanOne);
            }
        }
        /// <summary>
        /// 选择的图形数量是否大于0
        /// </summary>
        public bool IsSelectedShapeCountLargeThanZero
        {
            get => _isSelectedShapeCountLargeThanZero;
            set
            {
                _isSelectedShapeCountLargeThanZero = value;
                NotifyOfPropertyChange(() => IsSelectedShapeCountLargeThanZero);
            }
        }
        /// <summary>
        /// 检查是否是一致的判断矩阵组
        /// </summary>
        public bool CheckBaseConsistent
        {
            get => _checkBaseConsistent; 
            set 
            {
                _checkBaseConsistent = value;
                NotifyOfPropertyChange(() => CheckBaseConsistent);
                // The new value is also written to the debug output for tracing.
                System.Diagnostics.Debug.WriteLine("CheckBaseConsistent: " + _checkBaseConsistent);
            }
        }
        /// <summary>
        /// 判断矩阵组的调整算法
        /// </summary>
        public AnpLib.JudgementMatrix.AdjustMethod MatrixAdjustAlgorithm 
        { 
            get => _matrixAdjustAlgorithm; 
            set 
            {
                _matrixAdjustAlgorithm = value;
                NotifyOfPropertyChange(() => MatrixAdjustAlgorithm);
                // Exactly one of the three check flags ends up true for any value. For example,
                // BetterMinChange sets the auto flag to false, the min-change flag to true and the
                // max-change-direction flag to false.
                if (_matrixAdjustAlgorithm == AnpLib.JudgementMatrix.AdjustMethod.AHPLowest)
                {
                    IsMatrixAdjustAutoChecked = true;
                    IsMatrixAdjustMinChangeChecked = false;
                    IsMatrixAdjustMaxChangeDirectionChecked = false;
                    System.Diagnostics.Debug.WriteLine("MatrixAdjustAlgorithm: " + "Default");
                }
                else if (_matrixAdjustAlgorithm == AnpLib.JudgementMatrix.AdjustMethod.BetterMinChange)
                {
                    IsMatrixAdjustAutoChecked = false;
                    IsMatrixAdjustMinChangeChecked = true;
                    IsMatrixAdjustMaxChangeDirectionChecked = false;
                    System.Diagnostics.Debug.WriteLine("MatrixAdjustAlgorithm: " + "BetterMinChange");
                }
                else if (_matrixAdjustAlgorithm == AnpLib.JudgementMatrix.AdjustMethod.MaxChangeDirection)
                {
                    IsMatrixAdjustAutoChecked = false;
                    IsMatrixAdjustMinChangeChecked = false;
                    IsMatrixAdjustMaxChangeDirectionChecked = true;
                    System.Diagnostics.Debug.WriteLine("MatrixAdjustAlgorithm: " + "MaxChangeDirection");
                }
                else
                {
                    // Any value not matched above falls back to the same flags as AHPLowest and is
                    // logged as "Default", so the auto option stays checked.
                    IsMatrixAdjustAutoChecked = true;
                    IsMatrixAdjustMinChangeChecked = false;
                    IsMatrixAdjustMaxChangeDirectionChecked = false;
                    System.Diagnostics.Debug.WriteLine("MatrixAdjustAlgorithm: " + "Default");
                }
            }
        }
        #endregion

        /// <summary>
        /// 当前选择的标签
        /// </summary>
        public int CurrentSelectedIndex
        {
            get => _currentSelectedIndex; 
            set 
            {
                // ShowSetupView runs before the index is stored, so it sees the previous value in
                // _currentSelectedIndex.
                if (value == 6)
                {
                    ShowSetupView();
                }

                // The value is stored even when it is negative.
                _currentSelectedIndex = value;

                // A negative index is saved without raising a change notice, so bound controls
                // keep showing the last non-negative selection.
                if (_currentSelectedIndex >= 0)
                {
                    NotifyOfPropertyChange(() => CurrentSelectedIndex);
                }
            }
        }   
    }
}
