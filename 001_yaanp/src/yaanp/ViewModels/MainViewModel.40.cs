/*
 * Holds option properties of the main view model: the matrix calculation method, the
 * minimum-change adjustment precision, and the diagram grid, snap, gallery and navigation toggles.
 * Each setter stores the value, raises a property-changed notification and writes a debug log
 * entry. The enum-backed setters also keep a group of "checked" flags in step, so that exactly one
 * option in the group reads true. Some setters then push the value outward: the calculation method
 * goes through SetEmMethod4Matrix and RebindQuickWeights, precision goes to every expert's
 * matrices, and snap flags go to both diagrams in _model.
 */
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows;
using AnpLib.DataStructure;
using System.Collections.ObjectModel;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {


        private EmMethod _matrixCalcMethod;
        public EmMethod MatrixCalcMethod
        {
            get => _matrixCalcMethod;
            // There is no equality check, so every assignment re-runs the flag updates,
            // SetEmMethod4Matrix and RebindQuickWeights, even when the value has not changed.
            set
            {
                _matrixCalcMethod = value;
                // The notification is raised before the branch below, so listeners see the new
                // method while the checked flags still hold their previous values.
                NotifyOfPropertyChange(() => MatrixCalcMethod);
                // Each branch sets exactly one of the three checked flags to true. For example,
                // SumMethod sets only IsMatrixCalcSumMethodChecked, passes SumMethod on and logs
                // "1".
                if (_matrixCalcMethod == EmMethod.RootMethod)
                {
                    IsMatrixCalcRootMethodChecked = true;
                    IsMatrixCalcSumMethodChecked = false;
                    IsMatrixCalcPowerMethodChecked = false;
                    SetEmMethod4Matrix(EmMethod.RootMethod);
                    LogHelper.LogDebug("特征值计算方法 ", "0");
                }
                else if (_matrixCalcMethod == EmMethod.SumMethod)
                {
                    IsMatrixCalcRootMethodChecked = false;
                    IsMatrixCalcSumMethodChecked = true;
                    IsMatrixCalcPowerMethodChecked = false;
                    SetEmMethod4Matrix(EmMethod.SumMethod);
                    LogHelper.LogDebug("特征值计算方法 ", "1");
                }
                else if (_matrixCalcMethod == EmMethod.PowerMethod)
                {
                    IsMatrixCalcRootMethodChecked = false;
                    IsMatrixCalcSumMethodChecked = false;
                    IsMatrixCalcPowerMethodChecked = true;
                    SetEmMethod4Matrix(EmMethod.PowerMethod);
                    LogHelper.LogDebug("特征值计算方法 ", "2");
                }
                else
                {
                    // Any value other than the three named methods is handled as PowerMethod for
                    // the flags, the SetEmMethod4Matrix call and the log entry. The backing field
                    // still keeps the value that was assigned.
                    IsMatrixCalcRootMethodChecked = false;
                    IsMatrixCalcSumMethodChecked = false;
                    IsMatrixCalcPowerMethodChecked = true;
                    SetEmMethod4Matrix(EmMethod.PowerMethod);
                    LogHelper.LogDebug("特征值计算方法 ", "2");
                }
                // Runs on every branch, after SetEmMethod4Matrix has been called with the chosen
                // method.
                RebindQuickWeights(true);
            }
        }

        #region 最小偏离度调整方法模块
        private MinimumChangePrecise _minimumChangeAdjustPrecise;
        public MinimumChangePrecise MinimumChangeAdjustPrecise
        {
            get => _minimumChangeAdjustPrecise;
            // The setter does two things: it updates the checked flags and the log first, then
            // writes a numeric precision into the PSO arguments of every reachable matrix.
            set
            {
                _minimumChangeAdjustPrecise = value;
                NotifyOfPropertyChange(() => MinimumChangeAdjustPrecise);
                // Each branch leaves exactly one precision flag true. The log codes are 0 for
                // High, 1 for Medium and 2 for Low.
                if (_minimumChangeAdjustPrecise == MinimumChangePrecise.High)
                {
                    IsMatrixAdjustPreciseHighChecked = true;
                    IsMatrixAdjustPreciseMediumChecked = false;
                    IsMatrixAdjustPreciseLowChecked = false; 
                    LogHelper.LogDebug("最小偏离度调整精度 ", "0");
                }
                else if (_minimumChangeAdjustPrecise == MinimumChangePrecise.Medium)
                {
                    IsMatrixAdjustPreciseMediumChecked = true;
                    IsMatrixAdjustPreciseHighChecked = false;
                    IsMatrixAdjustPreciseLowChecked = false;
                    LogHelper.LogDebug("最小偏离度调整精度 ", "1");
                }
                else if (_minimumChangeAdjustPrecise == MinimumChangePrecise.Low)
                {
                    IsMatrixAdjustPreciseLowChecked = true;
                    IsMatrixAdjustPreciseHighChecked = false;
                    IsMatrixAdjustPreciseMediumChecked = false;
                    LogHelper.LogDebug("最小偏离度调整精度 ", "2");
                }
                else
                {
                    // An unrecognised value marks Medium as checked and logs "1". The matrix loop
                    // below handles the same value through its default case, which writes 3.
                    IsMatrixAdjustPreciseHighChecked = false;
                    IsMatrixAdjustPreciseMediumChecked = true;
                    IsMatrixAdjustPreciseLowChecked = false;
                    LogHelper.LogDebug("最小偏离度调整精度 ", "1");
                }

                // The walk covers control matrices, network cluster matrices and network node
                // matrices for each expert. A null at any level, whether the expert list, an
                // expert, its Matrices, a collection or an element, is skipped rather than thrown
                // on. When there are no experts, only the flags change.
                if (_model.Experts != null)
                    foreach (var expert in _model.Experts)
                    {
                        if (expert == null) continue;
                        if (expert.Matrices == null) continue;
                        if (expert.Matrices.ControlMatrices != null)
                            foreach (var m in expert.Matrices.ControlMatrices)
                            {
                                if (m == null) continue;
                                // `m.PsoArguments` is used without a check, so every non-null control
                                // matrix must already have its PSO arguments (the constructors set them).
                                switch (_minimumChangeAdjustPrecise)
                                {
                                    // Precision maps to AdjustPrecise as High → 5, Medium → 4, Low
                                    // → 3, and anything else → 3. For example, choosing Medium
                                    // sets AdjustPrecise = 4 on every control matrix.
                                    case MinimumChangePrecise.High:
                                        m.PsoArguments.AdjustPrecise = 5;
                                        break;
                                    case MinimumChangePrecise.Medium:
                                        m.PsoArguments.AdjustPrecise = 4;
                                        break;
                                    case MinimumChangePrecise.Low:
                                        m.PsoArguments.AdjustPrecise = 3;
                                        break;
                                    default:
                                        m.PsoArguments.AdjustPrecise = 3;
                                        break;

                                }
                            }
                        // Cluster entries are groups, each holding its own Matrices collection.
                        // The walk goes one level deeper and applies the same precision mapping to
                        // each non-null matrix.
                        if (expert.Matrices.NetworkClusterMatrices != null)
                            foreach (var mm in expert.Matrices.NetworkClusterMatrices)
                                if (mm != null)
                                    if (mm.Matrices != null)
                                        foreach (var m in mm.Matrices)
                                            if (m != null)
                                                switch (_minimumChangeAdjustPrecise)
                                                {
                                                    // Same mapping as the control matrices. These three
                                                    // switches must stay identical, or different matrix
                                                    // kinds would end up with different precisions for
                                                    // one setting.
                                                    case MinimumChangePrecise.High:
                                                        m.PsoArguments.AdjustPrecise = 5;
                                                        break;
                                                    case MinimumChangePrecise.Medium:
                                                        m.PsoArguments.AdjustPrecise = 4;
                                                        break;
                                                    case MinimumChangePrecise.Low:
                                                        m.PsoArguments.AdjustPrecise = 3;
                                                        break;
                                                    default:
                                                        m.PsoArguments.AdjustPrecise = 3;
                                                        break;

                                                }
                        // Node matrices use the same group-then-matrices shape as cluster
                        // matrices, and this is the last of the three walks.
                        if (expert.Matrices.NetworkNodeMatrices != null)
                            foreach (var mm in expert.Matrices.NetworkNodeMatrices)
                                if (mm != null)
                                    if (mm.Matrices != null)
                                        foreach (var m in mm.Matrices)
                                            if (m != null)
                                                switch (_minimumChangeAdjustPrecise)
                                                {
                                                    // Same mapping again: High 5, Medium 4, Low 3,
                                                    // default 3.
                                                    case MinimumChangePrecise.High:
                                                        m.PsoArguments.AdjustPrecise = 5;
                                                        break;
                                                    case MinimumChangePrecise.Medium:
                                                        m.PsoArguments.AdjustPrecise = 4;
                                                        break;
                                                    case MinimumChangePrecise.Low:
                                                        m.PsoArguments.AdjustPrecise = 3;
                                                        break;
                                                    default:
                                                        m.PsoArguments.AdjustPrecise = 3;
                                                        break;

                                                }
                    }
            }
        }
        #endregion


        #region 显示网格、贴近网格、贴近图形、视频截图视图模块

        private bool _isShowGrid;
        public bool IsShowGrid
        {
            get => _isShowGrid;
            // This setter changes no diagram. It only stores, notifies and logs, unlike the snap
            // setters below.
            set
            {
                _isShowGrid = value;
                NotifyOfPropertyChange(() => IsShowGrid);
                LogHelper.LogDebug("显示网格图元 ", _isShowGrid.ToString());
            }
        }

        private bool _isSnap2Grid;
        public bool IsSnap2Grid
        {
            get => _isSnap2Grid;
            set
            {
                // The snap flag is written to both DiagramMain and DiagramControlLayer, so the two
                // diagrams always share one setting. This assumes both diagrams exist on _model
                // when the property is set.
                _isSnap2Grid = value;
                _model.DiagramMain.SnapDiagramToGrid = _isSnap2Grid;
                _model.DiagramControlLayer.SnapDiagramToGrid = _isSnap2Grid;
                NotifyOfPropertyChange(() => IsSnap2Grid);
                LogHelper.LogDebug("贴近网格 ", _isSnap2Grid.ToString());
            }
        }

        private bool _isSnap2Item;
        public bool IsSnap2Item
        {
            get => _isSnap2Item;
            set
            {
                // Like IsSnap2Grid, item snapping is applied to both diagrams before the
                // notification is raised, so bound UI sees a value the diagrams already hold.
                _isSnap2Item = value;
                _model.DiagramMain.SnapDiagramToItem = _isSnap2Item;
                _model.DiagramControlLayer.SnapDiagramToItem = _isSnap2Item;
                NotifyOfPropertyChange(() => IsSnap2Item);
                LogHelper.LogDebug("贴近图形 ", _isSnap2Item.ToString());
            }
        }

        private bool _isShowGallery;
        public bool IsShowGallery
        {
            get => _isShowGallery;
            // Stores, notifies and logs only. No diagram or model state is changed here.
            set
            {
                _isShowGallery = value;
                NotifyOfPropertyChange(() => IsShowGallery);
                LogHelper.LogDebug("视频截图 ", _isShowGallery.ToString());
            }
        }

        private bool _isShowNavigation;
        public bool IsShowNavigation
        {
            get => _isShowNavigation;
            // Like the gallery toggle, this only stores, notifies and logs. Nothing on _model is
            // changed.
            set
            {
                _isShowNavigation = value;
                NotifyOfPropertyChange(() => IsShowNavigation);
                LogHelper.LogDebug("导航视图 ", _isShowNavigation.ToString());
            }
        }
        #endregion
    }
}
