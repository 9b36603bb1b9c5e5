// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Diagrams.Extensions (diagram
// toolbox and export helpers): only what the program calls, no behaviour of its own.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Windows.Diagrams.Core;

namespace Telerik.Windows.Controls.Diagrams.Extensions
{
    public class RadDiagramToolbox : ItemsControl
    {
        public IList Galleries => Items;

        public object SelectedGallery { get; set; }

        public object SelectedItem { get; set; }

        public int SelectedIndex { get; set; }

        public event RadSelectionChangedEventHandler SelectionChanged;
    }

    public class RadDiagramPrintPreview : Control
    {
        public RadDiagram Diagram { get; set; }
    }

    public class SettingsPaneView : Control
    {
        public bool IsOpen { get; set; }

        public bool IsExpanded { get; set; }

        public double Position { get; set; }

        public IEnumerable<IDiagramItem> ContextItems { get; set; } = new List<IDiagramItem>();
    }

    public class SettingsPaneBase : ContentControl
    {
        public bool IsActive { get; set; }
    }
}
