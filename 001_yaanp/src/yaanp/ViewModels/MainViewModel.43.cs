/*
 * Holds bindable state for the main screen: gallery author and date, license registration text, a
 * button brush, the direct or inverse scale of the current judgement matrix, the group aggregation
 * choice and the supermatrix calculation options. Every setter stores its value and raises a
 * Caliburn.Micro change notification so bound views re-read it. The two scale flags exclude each
 * other: turning one on converts the current matrix, clears the other flag, rebinds relative
 * values and may mark the document dirty. The aggregate and average selectors together choose one
 * of four aggregation algorithms.
 */
using AnpLib.DataStructure;
using AnpLib.GroupDecision;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;
using FensaZa;
using AnpLib.Algorithm;
namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        private Expert _currentExpert;
        #region create user gallery infomation
        public string CreateUserGalleryAuthor
        {
            get => _createUserGalleryAuthor;
            set
            {
                _createUserGalleryAuthor = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Starts at the default DateTime value, the same as default(DateTime), until something
        /// assigns a real date.
        /// </summary>
        DateTime _createUserGalleryDate = new DateTime();
        public DateTime CreateUserGalleryDate
        {
            get => _createUserGalleryDate;
            set
            {
                _createUserGalleryDate = value;
                NotifyOfPropertyChange();
            }
        }

        #endregion

        #region 序列号注册
        // 是否显示自动匹配产生的序列号
        private bool _isShowLicenseButton;
        public bool IsShowLicenseButton
        {
            get => _isShowLicenseButton;
            set
            {
                _isShowLicenseButton = value;
                NotifyOfPropertyChange();
            }
        }

        // 显示用户唯一的hid编码
        private string _serialHidText;
        /// <summary>
        /// Setting any of these registration texts only stores and announces it; no validation or
        /// formatting happens here.
        /// </summary>
        public string SerialHidText
        {
            get => _serialHidText;
            set
            {
                _serialHidText = value;
                NotifyOfPropertyChange();
            }
        }

        // 序列号
        private string _serialNumberText;
        public string SerialNumberText
        {
            get => _serialNumberText;
            set
            {
                _serialNumberText = value;
                NotifyOfPropertyChange();
            }
        }

        // 序列号用户名
        private string _serialUserNameText;
        public string SerialUserNameText
        {
            get => _serialUserNameText;
            set
            {
                _serialUserNameText = value;
                NotifyOfPropertyChange();
            }
        }
        #endregion 序列号注册

        /// <summary>
        /// One brush instance per view model; replacing it through the property is what the view
        /// sees, since the brush is exposed by reference.
        /// </summary>
        SolidColorBrush _addtionalButtonForegroundBrush
            = new SolidColorBrush(Colors.WhiteSmoke);

        public SolidColorBrush AddtionalButtonForegroundBrush
        {
            get => _addtionalButtonForegroundBrush;
            set
            {
                _addtionalButtonForegroundBrush = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// 设置当前判断矩阵初始状态为正互反矩阵
        /// </summary>
        bool _isChangeCurrentMatrixInitDirectOrInverseFlag = false;

        /// <summary>
        /// While false, switching between direct and inverse scale leaves Dirty untouched; only
        /// after it is set true does a scale switch mark the document modified.
        /// </summary>
        bool _isSetToDirtyWhenScaleDirectChanged = false;

        bool _isScaleDirect = false;
        public bool IsScaleDirect
        {
            get => _isScaleDirect;
            set
            {
                // Work happens only when turning the flag on with a matrix loaded; setting false,
                // or setting true with no matrix, just stores the value and notifies.
                if (value && _currentJudgementMatrix != null)
                {
                    // When this flag is set, the matrix itself is not converted and only the
                    // toggle state and bindings change.
                    if (!_isChangeCurrentMatrixInitDirectOrInverseFlag)
                    {
                        ChangeCurrentJudgementMatrixInitDirectOrInverse(false);
                    }

                    // This cannot recurse: IsScaleInverse's setter only acts on true, so assigning
                    // false just clears it and notifies.
                    IsScaleInverse = false;

                    RebindRelativeAfterAbsoluteValueSet();

                    if (_isSetToDirtyWhenScaleDirectChanged) // bug fix : 切换到正反矩阵也会导致当前文件状态变为脏
                    {
                        Dirty = true;
                    }
                }

                // The field is written after the side effects, so while the matrix converts and
                // rebinds, the getter still returns the previous value.
                _isScaleDirect = value;
                NotifyOfPropertyChange();
            }
        }

        public bool IsScaleInverse
        {
            get => _isScaleInverse;
            set
            {
                if (value && _currentJudgementMatrix != null)
                {
                    // Only the inverse path re-announces Experts, so bindings to the expert list
                    // re-read it when switching to inverse.
                    NotifyOfPropertyChange(() => Experts);

                    if (!_isChangeCurrentMatrixInitDirectOrInverseFlag)
                    {
                        ChangeCurrentJudgementMatrixInitDirectOrInverse(true);
                    }

                    IsScaleDirect = false;

                    RebindRelativeAfterAbsoluteValueSet();
                    if (_isSetToDirtyWhenScaleDirectChanged) // bug fix : 切换到正反矩阵也会导致当前文件状态变为脏
                    {
                        Dirty = true;
                    }
                }

                _isScaleInverse = value;
                NotifyOfPropertyChange();
            }
        }

        public int SelectedAggregateMethod
        {
            get => _selectedAggregateMethod;
            set
            {
                _selectedAggregateMethod = value;

                // GroupAverageMethod1 and GroupAverageMethod2 are computed from
                // _selectedAggregateMethod, so their labels must be re-announced whenever it
                // changes.
                NotifyOfPropertyChange(() => SelectedAggregateMethod);
                NotifyOfPropertyChange(() => GroupAverageMethod1);
                NotifyOfPropertyChange(() => GroupAverageMethod2);

                // This runs SelectedAverageMethod's setter, which already recomputes
                // _aggregateAlgorithm for average 0; the blocks below therefore always take their
                // average 0 branch. Example: aggregate 1 resets average to 0 and yields
                // WeightedAverageOfGeometricMean. A value other than 0 or 1 keeps the algorithm
                // set by that setter.
                SelectedAverageMethod = 0;

                if (SelectedAggregateMethod == 0)
                {
                    if (SelectedAverageMethod == 0)
                    {
                        _aggregateAlgorithm = AggregateAlgorithm.WeightedGeometricMean;
                    }
                    else if (SelectedAverageMethod == 1)
                    {
                        _aggregateAlgorithm = AggregateAlgorithm.WeightedArithmeticMean;
                    }
                }

                if (SelectedAggregateMethod == 1)
                {
                    if (SelectedAverageMethod == 0)
                    {
                        _aggregateAlgorithm = AggregateAlgorithm.WeightedAverageOfGeometricMean;
                    }
                    else if (SelectedAverageMethod == 1)
                    {
                        _aggregateAlgorithm = AggregateAlgorithm.WeightedAverageOfArithmeticMean;
                    }
                }
            }
        }
        /// <summary>
        /// Together with SelectedAggregateMethod this forms a table: (0,0) WeightedGeometricMean,
        /// (0,1) WeightedArithmeticMean, (1,0) WeightedAverageOfGeometricMean, (1,1)
        /// WeightedAverageOfArithmeticMean. Any value outside 0 and 1 leaves _aggregateAlgorithm as
        /// it was.
        /// </summary>
        public int SelectedAverageMethod
        {
            get => _selectedAverageMethod;
            set
            {
                _selectedAverageMethod = value;

                NotifyOfPropertyChange(() => SelectedAverageMethod);

                if (SelectedAverageMethod == 0)
                {
                    if (SelectedAggregateMethod == 0)
                    {
                        _aggregateAlgorithm = AggregateAlgorithm.WeightedGeometricMean;
                    }
                    else if (SelectedAggregateMethod == 1)
                    {
                        _aggregateAlgorithm = AggregateAlgorithm.WeightedAverageOfGeometricMean;
                    }
                }

                if (SelectedAverageMethod == 1)
                {
                    if (SelectedAggregateMethod == 0)
                    {
                        _aggregateAlgorithm = AggregateAlgorithm.WeightedArithmeticMean;
                    }
                    else if (SelectedAggregateMethod == 1)
                    {
                        _aggregateAlgorithm = AggregateAlgorithm.WeightedAverageOfArithmeticMean;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the label from application resources by key; aggregate method 0 picks the
        /// geometric key and any other value picks the arithmetic key.
        /// </summary>
        public string GroupAverageMethod1
        {
            get
            {
                string text = "";

                if (_selectedAggregateMethod == 0)
                {
                    text = Application.Current.Resources["AverageGeometricAggregationMethod"].ToString();
                }
                else
                {
                    text = Application.Current.Resources["AverageArithmeticAggregationMethod"].ToString();
                }

                return text;
            }
        }

        /// <summary>
        /// Follows the same rule as GroupAverageMethod1: 0 selects the geometric consistency text,
        /// any other value the arithmetic one.
        /// </summary>
        public string GroupAverageMethod2
        {
            get
            {
                string text = "";

                if (_selectedAggregateMethod == 0)
                {
                    text = Application.Current.Resources["AverageFinalConsistecy_GMGM"].ToString();
                }
                else
                {
                    text = Application.Current.Resources["AverageFinalConsistecy_AMAM"].ToString();
                }

                return text;
            }
        }
        /// <summary>
        /// This and the next two options only store and announce the value; nothing here checks it
        /// or recalculates results.
        /// </summary>
        public LimitMatrixCalcMethod CalcMethodOfLimitMatrix
        {
            get => _calcMethodOfLimitMatrix;
            set
            {
                _calcMethodOfLimitMatrix = value;
                NotifyOfPropertyChange();
            }
        }
        public SupermatrixCalcPrecise SupermatrixCalcPreciseOfCalc
        {
            get => _supermatrixCalcPreciseOfCalc;
            set
            {
                _supermatrixCalcPreciseOfCalc = value;
                NotifyOfPropertyChange();
            }
        }

        public bool NormalizeAllColumnPostCalculus
        {
            get => _normalizeAllColumnPostCalculus;
            set
            {
                _normalizeAllColumnPostCalculus = value;
                NotifyOfPropertyChange();
            }
        }
        /// <summary>
        /// Replacing the whole collection raises a notification here, while adding or removing
        /// items is announced by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<BaseData> ResultWeightsData
        {
            get => _resultWeightsData;
            set
            {
                _resultWeightsData = value;
                NotifyOfPropertyChange();
            }
        }
        public bool CheckHierarchyEnabled
        {
            get
            {
                // While sort-index edit mode is on, the getter reports false whatever is stored;
                // the stored value is kept and returned again once edit mode is off. Nothing in
                // this getter announces a change of edit mode.
                if (_isCtrlSortIndexEditMode)
                    return false;
                return _checkHierarchyEnabled;
            }
            set
            {
                _checkHierarchyEnabled = value;
                NotifyOfPropertyChange();
            }
        }
    }
}
