/*
 * Converts images between WPF BitmapSource and GDI+ Bitmap, and joins two bitmaps side by side.
 * All of these are static helpers. The public methods take object parameters and cast them, so a
 * caller that passes the wrong type gets an InvalidCastException. The conversions use one of three
 * routes: a locked pixel buffer, a GDI bitmap handle, or a BMP encoding held in memory.
 */
using System;
using System.Linq;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.IO;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows;



namespace FensaZa
{
    class ImageHelper
    {
        #region Public Methods
        /// <summary>
        /// Builds a bitmap as wide as both inputs together and as tall as the taller one. For
        /// example, 100x50 plus 30x80 gives 130x80, with the second image starting at x=100, and
        /// the pixels below the shorter image are not written. Both inputs are disposed, so callers
        /// must not use them afterwards.
        /// </summary>
        public static Bitmap AddBitmap(object first, object second)
        {
            int num = Math.Max(((Image)first).Height, ((Image)second).Height);
            Bitmap val = new Bitmap(((Image)first).Width + ((Image)second).Width, num);
            for (int i = 0; i <= ((Image)first).Width - 1; i++)
            {
                for (int j = 0; j <= ((Image)first).Height - 1; j++)
                {
                    Color pixel = ((Bitmap)first).GetPixel(i, j);
                    val.SetPixel(i, j, pixel);
                }
            }
            for (int k = 0; k <= ((Image)second).Width - 1; k++)
            {
                for (int l = 0; l <= ((Image)second).Height - 1; l++)
                {
                    Color pixel2 = ((Bitmap)second).GetPixel(k, l);
                    val.SetPixel(k + ((Image)first).Width, l, pixel2);
                }
            }
            if (first != null)
            {
                ((Image)first).Dispose();
            }
            if (second != null)
            {
                ((Image)second).Dispose();
            }
            return val;
        }

        public static Bitmap GetBitmap(object source)
        {
            // Copies the source's pixels, as stored, into a locked 32bpp premultiplied buffer;
            // Int32Rect.Empty selects the whole source, and the buffer holds Height times Stride
            // bytes.
            Bitmap result = new Bitmap(((BitmapSource)source).PixelWidth, ((BitmapSource)source).PixelHeight, PixelFormat.Format32bppPArgb);
            BitmapData bitmapData = result.LockBits(new System.Drawing.Rectangle(System.Drawing.Point.Empty, result.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb);
            ((BitmapSource)source).CopyPixels(Int32Rect.Empty, bitmapData.Scan0, bitmapData.Height * bitmapData.Stride, bitmapData.Stride);
            result.UnlockBits(bitmapData);
            return result;
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public static BitmapSource ConvertBitmapToBitmapSource(object bmp)
        {
            // GetHbitmap allocates a new GDI handle on each call, and garbage collection does not
            // free it, so DeleteObject runs in finally even when the conversion throws.
            IntPtr hBitmap = ((Bitmap)bmp).GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }

        public static Bitmap GetBitmapFromBitmapSource(object bmpSource)
        {
            Bitmap result = null;
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                BmpBitmapEncoder encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create((BitmapSource)bmpSource));
                encoder.Save(memoryStream);
                // Bitmap keeps reading its stream, so a copy independent of the stream is returned.
                using (Bitmap streamBitmap = new Bitmap(memoryStream))
                {
                    result = new Bitmap(streamBitmap);
                }
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                }
            }
            return result;
        }
        #endregion Public Methods
    }
}
