// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Diagrams.Extensions (diagram
// toolbox and export helpers): only what the program calls, no behaviour of its own.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Diagrams.Extensions
{
    public class RadDiagramToolbox : ItemsControl { }
}
