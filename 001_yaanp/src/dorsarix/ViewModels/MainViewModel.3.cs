/*
 * Copies a diagram shape's display properties into the serialization dictionary that the Telerik
 * diagram hands over on each shape-serialized event, so they are stored with the diagram.
 * Container shapes get their type name plus content, name, tag, stroke, foreground and stroke
 * thickness. Plain diagram shapes get the same fields and then either their background or, when
 * the content is a Viewbox holding an Image, that picture as Base64 PNG text. Encoding goes
 * through ConvertBitmapSourceToByteArray. A failure there is reported in a message box on the main
 * window instead of stopping serialization.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Screen = Caliburn.Micro.Screen;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        public void DiagramShapeSerialized(ShapeSerializationRoutedEventArgs e)
        {
            // Only container shapes record their runtime type name under "Type"; plain shapes
            // below never write that key.
            if (e.Shape is RadDiagramContainerShape)
            {
                var containerShape = e.Shape as RadDiagramContainerShape;
                e.SerializationInfo["Type"] = containerShape.GetType().ToString();
                e.SerializationInfo["Content"] = Convert.ToString(containerShape.Content);
                e.SerializationInfo["Name"] = containerShape.Name;
                e.SerializationInfo["Tag"] = containerShape.Tag;
                e.SerializationInfo["Stroke"] = Convert.ToString(containerShape.Stroke);
                e.SerializationInfo["Foreground"] = Convert.ToString(containerShape.Foreground);

                var container = (RadDiagramContainerShape) e.Shape;
                e.SerializationInfo["StrokeThickness"] = container.StrokeThickness;
            }

            // The remaining steps apply only to RadDiagramShape; any other shape ends here.
            if (!(e.Shape is RadDiagramShape))
                return;

            var shape = e.Shape as RadDiagramShape;
            e.SerializationInfo["Content"] = Convert.ToString(shape.Content);
            e.SerializationInfo["Name"] = shape.Name;
            e.SerializationInfo["Tag"] = shape.Tag;
            e.SerializationInfo["Stroke"] = Convert.ToString(shape.Stroke);
            e.SerializationInfo["Foreground"] = Convert.ToString(shape.Foreground);

            var diagramShape = (RadDiagramShape) e.Shape;
            e.SerializationInfo["StrokeThickness"] = diagramShape.StrokeThickness;

            // A non-null background is written using invariant culture and ends the method, so a
            // shape with both a background and a picture keeps only the background.
            if (diagramShape.Background != null)
            {
                e.SerializationInfo["Background"] = Convert.ToString(diagramShape.Background, CultureInfo.InvariantCulture);
                return;
            }

            // Only the layout Viewbox containing an Image is treated as a picture; any other
            // content keeps just its string form under "Content".
            if (diagramShape.Content == null || !(diagramShape.Content is Viewbox))
                return;

            var viewbox = (Viewbox) diagramShape.Content;
            if (!(viewbox.Child is Image))
                return;

            var image = (Image) viewbox.Child;
            // Encoding errors, such as a source that is not a BitmapSource, are caught here, so
            // the "Image" key is left unset.
            try
            {
                string imageStr = Convert.ToBase64String(ConvertBitmapSourceToByteArray((ImageSource) image.Source));
                e.SerializationInfo["Image"] = imageStr;
            }
            catch (Exception)
            {
                MessageBox.Show(_mainViewWindow, "Ошибка при получении картинки", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        // convert ImageSource to PNG bytes
        public byte[] ConvertBitmapSourceToByteArray(ImageSource imageSource)
        {
            // convert to bitmapSource
            var b = imageSource as BitmapSource;

            // generate encoder
            BitmapEncoder encoder = new PngBitmapEncoder();

            // encode
            encoder.Frames.Add(BitmapFrame.Create(b));

            // create memory stream for source data
            var stream = new MemoryStream();
            // bytes is assigned only after Save succeeds; if Save throws, the stream is still
            // disposed and the exception passes to the caller.
            byte[] bytes;
            try
            {
                // save source data to stream
                encoder.Save(stream);
                bytes = stream.ToArray();
            }
            finally
            {
                stream?.Dispose();
            }

            return bytes;
        }
    }
}
