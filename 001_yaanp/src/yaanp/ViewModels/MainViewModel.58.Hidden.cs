using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.XWPF.UserModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Data;
using AnpLib.DataStructure;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using Caliburn.Micro;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Diagrams.Core;
using AnpLib.Common;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonCalculateSingleClick()
        {
            string caption = "计算正常结束";

            // With no experts a message is shown but the calculation still goes on to the check
            // below; _isGroupCalc keeps its earlier value in that case.
            if (_model.Experts == null || _model.Experts.Count <= 0)
            {
                MessageBox.Show("计算暂时还不支持一个方案模型有多个专家", caption, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                _isGroupCalc = false;
            }

            if (CheckCanBeginCalc())
            {
                MatrixCheckErrors = null;
                PaneMatrixMessageHeader = _paneMessageHeaderBase;

                // The spreadsheet row limit is pushed before the run so results are cut to the
                // current setting.
                _resultChartMain.SetMaxRowForSpreadsheet((int)MaxSpreadsheetRowToShow);

                StartPreProcessOfCalc();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonCalculateGroupClick()
        {
            string question = "该方案有多个专家, 您确定要进行群组计算？";
            string caption = "计算正常结束";
            if (_model.Experts == null || _model.Experts.Count <= 0)
            {
                MessageBox.Show("专家数目为1， 不能进行群组计算。\n请使用‘常规计算’功能。", caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // A single expert always runs as a plain calculation, even from the group command.
            if (_model.Experts.Count == 1)
            {
                _isGroupCalc = false;
            }
            else
            {
                int cntExpertSelected = 0;
                foreach (var expertAndJudge in _model.Experts)
                {
                    if (expertAndJudge.IsSelected)
                        cntExpertSelected++;
                }

                // When no expert is selected, the user must confirm before the run goes ahead, and
                // it then runs as a non-group calculation.
                if (cntExpertSelected == 0)
                {
                    if (MessageBox.Show(question, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                        return;

                    _isGroupCalc = false;
                }
                else
                {
                    _isGroupCalc = true;
                }
            }

            if (CheckCanBeginCalc())
            {
                MatrixCheckErrors = null;
                PaneMatrixMessageHeader = _paneMessageHeaderBase;

                _resultChartMain.SetMaxRowForSpreadsheet((int)MaxSpreadsheetRowToShow);

                StartPreProcessOfCalc();
            }
        }

    }
}
