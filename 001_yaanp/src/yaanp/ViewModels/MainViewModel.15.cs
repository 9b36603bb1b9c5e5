using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Timers;
using System.Windows;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 灵敏度分析

        #endregion

        #region 导出
        public void ExportExcel()
        {
            // The argument picks the export format: 1 for spreadsheet, 2 for PDF, 3 for CSV and 4
            // for text, matching these four handlers.
            _resultChartMain.ExportFullReport(1);
        }

        public void ExportPdf()
        {
            _resultChartMain.ExportFullReport(2);
        }

        public void ExportCsv()
        {
            _resultChartMain.ExportFullReport(3);
        }

        public void ExportTxt()
        {
            _resultChartMain.ExportFullReport(4);
        }
        #endregion
    }
}
