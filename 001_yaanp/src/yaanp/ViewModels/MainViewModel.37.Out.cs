// Out of the build: CurrentDocumentName of MainViewModel.37, moved unchanged. Its setter hands the name to the result chart by
// ResultChartCtrl.SetProjectName and redraws it by SetChartData, which nothing declares (the chart's full-data view is out too,
// ResultChartCtrl.11.Out.cs). Its twin in 002 MainViewModel.23 (the same property without the chart calls) is the copy to build.
using Caliburn.Micro;
using AnpLib.Common;
using yaanp.Models;
using yaanp.Controls;
using Telerik.Windows.Controls.Diagrams;
using System.Windows;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Drawing;
using yaanp.Views;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Diagrams.Core;
using System.Windows.Interop;
using Telerik.Windows.Controls.GridView;
using System.Windows.Media;
using Telerik.Windows.Controls;
using FensaZa;

namespace yaanp.ViewModels
{
  public partial class MainViewModel : Screen
    {
    public string CurrentDocumentName
    {
      get { return _model.CurrentDocumentName; }
      set
      {
        _model.CurrentDocumentName = value;

        NotifyOfPropertyChange(() => CurrentDocumentName);
        // The title text combines the name and dirty state, so it must be re-raised whenever
        // either changes.
        NotifyOfPropertyChange(() => AppTitleCurrentDocumentName);


        // Result Chart - 문서 이름
        _resultChartMain.SetProjectName(_model.CurrentDocumentName);
        // The chart is refreshed after the name is set, so a rename redraws the result chart with
        // the new project name.
        _resultChartMain.SetChartData();
      }
    }

    }
}
