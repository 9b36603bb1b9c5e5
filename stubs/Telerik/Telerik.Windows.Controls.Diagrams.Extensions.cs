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

    /// <summary>
    /// Names of a diagram library that yaanp MainViewModel.85 (export of a diagram to an image) uses: a port's
    /// shape, a node's value provider and its id, and what an image export takes.
    /// </summary>
    public class DiagramPort
    {
        public object ParentShape { get; set; }
    }

    public class DiagramNodeShape
    {
        public object ValueProvider { get; set; }
    }

    public class ShapeValueProvider
    {
        public string Id { get; set; }
    }

    public class ExportArgument
    {
        public string ExportTo { get; set; }
        public string ImageType { get; set; }
        public object FileData { get; set; }
        public System.Windows.Thickness Padding { get; set; }
        public double DpiX { get; set; }
        public double DpiY { get; set; }
    }

    public static class DiagramExportExtensions
    {
        /// <summary>
        /// Writes the diagram as an image to the file ExportTo: a PNG, or a JPEG or BMP as ImageType names.
        /// </summary>
        public static void ExportToImage(this RadDiagram diagram, ExportArgument argument)
        {
            System.Windows.Media.Imaging.BitmapEncoder encoder;
            switch ((argument.ImageType ?? "").TrimStart('.').ToLowerInvariant())
            {
                case "jpg":
                case "jpeg":
                    encoder = new System.Windows.Media.Imaging.JpegBitmapEncoder();
                    break;
                case "bmp":
                    encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();
                    break;
                default:
                    encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
                    break;
            }
            using (var stream = System.IO.File.Create(argument.ExportTo))
                diagram.ExportToImage(stream, encoder, null, null, null, argument.Padding, argument.DpiX);
        }

        /// <summary>
        /// Adds the shapes among the items.
        /// </summary>
        public static void AddRange(this List<IShape> shapes, IEnumerable items)
        {
            foreach (var item in items)
                if (item is IShape shape)
                    shapes.Add(shape);
        }
    }
}
