// Out of the build: ChartReGenFullDataView and ChartExportFullReport of MainViewModel.83, moved unchanged. They call
// ResultChartCtrl.ReGenFullDataView / ExportFullReport, which stay out of the build with the full-data report (ResultChartCtrl.11.Out.cs,
// .17.Out.cs: its texts come from GlobalSetting.SaveData.CurrentLanguage, declared nowhere). Neither helper has a caller. Cuts no job of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Caliburn.Micro;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.Algorithm;
using AnpLib.JudgementMatrix;
using Common;
using System.IO;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows;
using yaanp.Models;
using Common.DataStruct;
using System.Collections;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Media.Imaging;
using System.Windows.Media;
using yaanp.Controls;
using System.Windows.Threading;
using System.Drawing;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChartReGenFullDataView(object chart)
        {
            ((ResultChartCtrl)chart).ReGenFullDataView();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChartExportFullReport(object chart, int reportFileType)
        {
            ((ResultChartCtrl)chart).ExportFullReport(reportFileType);
        }
    }
}
