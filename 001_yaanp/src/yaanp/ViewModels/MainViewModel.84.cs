using Common.Settings;
using Caliburn.Micro;
using yaanp.Models;
using DiagramDomain.Models;
using AnpLib.Utilities;
using NodeDefault = AnpLib.Utilities.AnpDiagramHelper.NodeDefault;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.UiUtilities;
using Telerik.Windows.Controls;
using MBoxVcon = System.Windows.MessageBoxImage;
using AnpLib.JudgementMatrix;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Extensions;
using AnpLib.DataStructures;
using Telerik.Windows;
using JModel = AnpLib.JudgementMatrix.JudgementModel;
using static AnpLib.Utilities.AnpDiagramHelper;
using System.Windows;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
    }
}
