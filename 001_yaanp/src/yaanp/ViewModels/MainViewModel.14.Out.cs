// Out of the build: JudgementMatrixButtonTextOfResultList of MainViewModel.14, moved unchanged. It reads
// MainModel.Settings.SupportMethodNumbering(AppSettings.NumVersion.X); nothing declares Settings, SupportMethodNumbering or
// AppSettings, and no caller shows what the numbering is. Nothing binds the property.
// Also RefreshResultListFunctionButtonStatus: it names that property and the export options that went out with the full-data report
// (MainViewModel.12/.13.Out.cs); its only caller, EndOfCalcNormally, is out (MainViewModel.11.Out.cs).
using AnpLib.Common;
using AnpLib.DataStructure;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// ビュー向けのプロパティ定義
        public string JudgementMatrixButtonTextOfResultList
        {
            get
            {
                // The caption is the numbering for the plain judgement matrix unless group
                // calculation is on, in which case the aggregated numbering replaces it.
                string tmp = _model.Settings.SupportMethodNumbering(AppSettings.NumVersion.Judgement).ToString();
                if (_isGroupCalc) tmp = _model.Settings.SupportMethodNumbering(AppSettings.NumVersion.JudgementAggregated).ToString();
                return tmp; 
            }
        }

        /// コンテキストメニューに絡んだボタンの有効状態を更新する
        private void RefreshResultListFunctionButtonStatus()
        {
            // Caliburn.Micro only re-reads a bound property when notified, so every state derived
            // from the model or from group calculation must be raised here after those change.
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
            // The caption depends on group calculation too, so it is refreshed alongside the
            // enabled states.
            NotifyOfPropertyChange(() => JudgementMatrixButtonTextOfResultList);
            NotifyOfPropertyChange(() => IsResultExportWeightsIntegration);
            NotifyOfPropertyChange(() => IsAhpCriteriaButtonEnabled);
            NotifyOfPropertyChange(() => IsResultExportClusterWeightedMatrix);
            NotifyOfPropertyChange(() => IsResultExportUnweightedMatrix);
        }
    }
}
