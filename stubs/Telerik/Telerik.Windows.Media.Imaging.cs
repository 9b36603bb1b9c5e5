// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Media.Imaging (exporting a control to
// an image, a bitmap snapshot of an element): renders the element as it is laid out.
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Media.Imaging
{
    public static class ExportExtensions
    {
        public static void ExportToImage(this FrameworkElement element, Stream stream, BitmapEncoder encoder)
        {
            ExportToImage(element, stream, 96d, 96d, encoder);
        }

        public static void ExportToImage(this FrameworkElement element, Stream stream, double dpiX, double dpiY, BitmapEncoder encoder)
        {
            var width = (int)Math.Ceiling(element.ActualWidth * dpiX / 96d);
            var height = (int)Math.Ceiling(element.ActualHeight * dpiY / 96d);
            var bitmap = new RenderTargetBitmap(Math.Max(width, 1), Math.Max(height, 1), dpiX, dpiY, PixelFormats.Pbgra32);
            bitmap.Render(element);
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }

    /// <summary>A snapshot of a rendered element; Bitmap is what an Image can show.</summary>
    public class RadBitmap
    {
        public RadBitmap(UIElement element)
        {
            var size = element.RenderSize;
            var bitmap = new RenderTargetBitmap(Math.Max((int)Math.Ceiling(size.Width), 1),
                Math.Max((int)Math.Ceiling(size.Height), 1), 96d, 96d, PixelFormats.Pbgra32);
            bitmap.Render(element);
            Bitmap = new WriteableBitmap(bitmap);
        }

        public WriteableBitmap Bitmap { get; }
    }
}
