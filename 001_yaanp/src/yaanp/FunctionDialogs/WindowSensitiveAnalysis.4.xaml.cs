using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using AnpLib.JudgementMatrix.SuperMatrixRelated;
using FensaZa;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Spreadsheet;
using Telerik.Windows.Diagrams.Core;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Models;
using yaanp.ViewModels;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {

    }
}
