/*
 * Converts images between GDI+ Bitmap and WPF BitmapSource, and joins two bitmaps side by side.
 * GetBitmap copies raw pixels into locked bitmap memory, while GetBitmapFromBitmapSource goes
 * through a BMP-encoded memory stream. ConvertBitmapToBitmapSource goes the other way through a
 * GDI bitmap handle and frees that handle itself.
 */
using System.Windows.Media.Imaging;
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing;

namespace Common.Utilities
{
    public class ImageHelper
    {
        /// <summary>
        /// Concat two Image Horizontally, then dispose both sources
        /// </summary>
        public static Bitmap AddBitmap(Bitmap first, Bitmap second)
        {
            // The result is as wide as both inputs together and as tall as the taller one; for
            // example, 100x40 and 50x60 give 150x60, and the area below the shorter image is never
            // written.
            int height = Math.Max(first.Height, second.Height);
            Bitmap bitmap = new Bitmap(first.Width + second.Width, height);
            // Here x walks rows and y walks columns, so GetPixel(y, x) reads (column, row); the
            // first image is copied unshifted at the left.
            for (int x = 0; x <= first.Height - 1; x++)
            {
                for (int y = 0; y <= first.Width - 1; y++)
                {
                    Color pixel = first.GetPixel(y, x);
                    bitmap.SetPixel(y, x, pixel);
                }
            }

            for (int by = 0; by <= second.Width - 1; by++)
            {
                for (int ch = 0; ch <= second.Height - 1; ch++)
                {
                    Color pixel = second.GetPixel(by, ch);
                    // Adding first.Width puts the second image directly to the right of the first.
                    bitmap.SetPixel(by + first.Width, ch, pixel);
                }
            }

            // Both sources are disposed, so callers must not use them after this call.
            if (first != null) first.Dispose();
            if (second != null) second.Dispose();

            return bitmap;
        }

        public static Bitmap GetBitmap(BitmapSource source)
        {
            Bitmap bmp;
            BitmapData data;
            bmp = new Bitmap(source.PixelWidth, source.PixelHeight, PixelFormat.Format32bppPArgb);
            data = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb);
            // Int32Rect.Empty copies the whole source into the locked buffer, sized as rows times
            // the locked stride; UnlockBits must follow before the bitmap is used.
            source.CopyPixels(System.Windows.Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
            bmp.UnlockBits(data);
            return bmp;
        }

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        public static BitmapSource ConvertBitmapToBitmapSource(Bitmap bmp)
        {
            // GetHbitmap creates a GDI handle that garbage collection does not release, so finally
            // frees it with DeleteObject even when the conversion throws.
            IntPtr hBitmap = bmp.GetHbitmap();
            try
            {
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }

        /// <summary>
        /// Save the BitmapSource to a stream, read from that
        /// stream with the Bitmap class
        /// </summary>
        public static Bitmap GetBitmapFromBitmapSource(BitmapSource bmpSource)
        {
            MemoryStream memoryStream = new MemoryStream();
            Bitmap result;
            try {
                BmpBitmapEncoder bmpBitmapEncoder = new BmpBitmapEncoder();
                bmpBitmapEncoder.Frames.Add(BitmapFrame.Create(bmpSource));
                bmpBitmapEncoder.Save(memoryStream);
                // A Bitmap read from a stream needs that stream for its whole life, so it is
                // copied into a new Bitmap before finally disposes the stream.
                Bitmap bitmap = new Bitmap(memoryStream);
                result = new Bitmap(bitmap);
                bitmap.Dispose();
            } finally { if (memoryStream != null) memoryStream.Dispose(); }
            return result;
        }
    }
}
