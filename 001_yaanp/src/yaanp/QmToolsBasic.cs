using System.Windows;

namespace yaanp
{
    /// <summary>
    /// The application whose resources the report's diagram captions come from (ResultChartCtrl.5).
    /// </summary>
    public static class QmToolsBasic
    {
        public static Application GetApp() => Application.Current;
    }
}
