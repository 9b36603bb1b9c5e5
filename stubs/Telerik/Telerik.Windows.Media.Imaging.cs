// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Media.Imaging (exporting a control to
// an image): renders the element as it is laid out and writes it with the given encoder.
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
}
