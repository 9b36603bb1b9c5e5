// Out of the build: JudgementMatrixButtonTextOfResultList of MainViewModel.14, moved unchanged. It reads
// MainModel.Settings.SupportMethodNumbering(AppSettings.NumVersion.X); nothing declares Settings, SupportMethodNumbering or
// AppSettings, and no caller shows what the numbering is. Nothing binds the property (RefreshResultListFunctionButtonStatus names it).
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
    }
}
