using Telerik.Windows.Controls;

namespace YAANP.Util.Diagram
{
    /// <summary>
    /// Loads a saved diagram text into a diagram (ResultChartCtrl.17, before the diagram is drawn into the report).
    /// </summary>
    public static class DocumentManager
    {
        public static void Load(RadDiagram diagram, string diagramData)
        {
            diagram.Load(diagramData);
        }
    }
}
