using Common.Settings;
using Caliburn.Micro;
using yaanp.Models;
using AnpLib.Utilities;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.UiUtilities;
using Telerik.Windows.Controls;
using MBoxVcon = System.Windows.MessageBoxImage;
using AnpLib.JudgementMatrix;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Controls.Diagrams.Extensions;
using AnpLib.DataStructures;
using Telerik.Windows;
using System.Windows;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
    }
}
