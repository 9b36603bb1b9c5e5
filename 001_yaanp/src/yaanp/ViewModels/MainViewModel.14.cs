/*
 * Computes, for the main view, which result-list buttons are enabled and what label one button
 * shows, based on the loaded model's project type, layers and networks and on the
 * group-calculation flag. None of these getters stores anything; each reads _model and
 * _isGroupCalc again every time it is asked. Bound controls only see new values after a change
 * notification, so RefreshResultListFunctionButtonStatus must run after the model or _isGroupCalc
 * changes.
 */
using AnpLib.Common;
using AnpLib.DataStructure;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region ビュー用の変数
        /// <summary>
        /// 階層πの表示ボタンが有効（押すことが出来る）がどうか
        /// </summary>
        public bool IsAhpCriteriaButtonEnabled { get { return (_model.ControlLayers != null && _model.ControlLayers.Count > 2 && model_NullChk() == ProjectType.Ahp) ? true : false; } }

        /// <summary>
        /// 加重重合ボタン
        /// </summary> 
        public bool IsWeightsIntegrationEnabled
        {
            // Enabled only for non-AHP projects that have at least two networks with nodes; a null
            // Networks list disables it.
            get
            {
                //AHPファイルの時は無効
                if (model_NullChk() == ProjectType.Ahp) return false;

                // nd counts only networks that have at least one node. For example, three networks
                // with 5, 0 and 2 nodes give nd = 2, so the button is enabled.
                int nd = 0;
                if (_model.Networks != null)
                {
                    foreach (AnpNetwork network in _model.Networks)
                    {
                        if (network.Nodes != null && network.Nodes.Count > 0) nd++;
                    }
                }
                else return false;

                if (nd <= 1) return false;

                return true;
            }
        }

        /// <summary>
        /// 集合評価値行列のボタンが有効（押すことが出来る）がどうか
        /// </summary>
        public bool IsAggregatedJmEnabled { get { return _isGroupCalc; } }

        /// <summary>
        /// 行列表示のボタンが有効（押すことが出来る）がどうか
        /// </summary>
        public bool IsSupermatrixEnabled { get { return (model_NullChk() == ProjectType.Ahp) ? false : true; } }
        #endregion

        #region プライベートフィールド

        #endregion

        /// ビュー向けのプロパティ定義
        public string JudgementMatrixButtonTextOfResultList
        {
            get
            {
                // The label starts as the judgement numbering and is replaced by the
                // aggregated-judgement numbering while a group calculation is active.
                string tmp = _model.Settings.SupportMethodNumbering(AppSettings.NumVersion.Judgement).ToString();
                if (_isGroupCalc) tmp = _model.Settings.SupportMethodNumbering(AppSettings.NumVersion.JudgementAggregated).ToString();
                return tmp; 
            }
        }

        /// コンテキストメニューに絡んだボタンの有効状態を更新する
        private void RefreshResultListFunctionButtonStatus()
        {
            // Bound controls re-read each property listed here; a bound property left off this
            // list keeps its old value in the view.
            NotifyOfPropertyChange(() => IsAggregatedJmEnabled);
            NotifyOfPropertyChange(() => IsSupermatrixEnabled);
            NotifyOfPropertyChange(() => IsModelDiagramOrientationEnabled);
            NotifyOfPropertyChange(() => IsWeightsIntegrationEnabled);
            NotifyOfPropertyChange(() => IsResultExportAggregateJm);
            NotifyOfPropertyChange(() => IsResultExportCriteria);
            NotifyOfPropertyChange(() => IsResultExportWeightedSupermatrix);
            NotifyOfPropertyChange(() => IsResultExportUnweightedSupermatrix);
            NotifyOfPropertyChange(() => IsResultExportLimitSupermatrix);
            NotifyOfPropertyChange(() => IsResultExportWeightedMatrix);
            NotifyOfPropertyChange(() => JudgementMatrixButtonTextOfResultList);
            NotifyOfPropertyChange(() => IsResultExportWeightsIntegration);
            NotifyOfPropertyChange(() => IsAhpCriteriaButtonEnabled);
            NotifyOfPropertyChange(() => IsResultExportClusterWeightedMatrix);
            NotifyOfPropertyChange(() => IsResultExportUnweightedMatrix);
        }
    }
}
