// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Docking (a control suite no
// served package provides): plain types, only those the program uses.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Docking")]

namespace Telerik.Windows.Controls.Docking
{
    public enum DockState
    {
        DockedLeft,
        DockedRight
    }
}
