/*
 * Renders a Telerik RadDiagram into a WPF bitmap and encodes it to a stream. ExportToImage fills
 * in default bounds and a PNG encoder, then calls CreateDiagramImage. CreateDiagramImage forces
 * all virtualized items into existence, renders the diagram's items host through
 * CreateWriteableBitmap, and then virtualizes again. CreateWriteableBitmap draws the element
 * through a VisualBrush into a RenderTargetBitmap. When either pixel side would exceed
 * _lengthPerBlock, it renders a grid of tiles and stitches them back together: each row left to
 * right, then the rows top to bottom. ShowPreview applies the same size test, and System.Drawing
 * helpers convert and merge bitmaps pixel by pixel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Drawing = System.Drawing;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.Helper
{
    /// <summary>
    /// All members are static, and the only state they share is the _lengthPerBlock limit, which
    /// both the preview test and the renderer read.
    /// </summary>
    public class DiagramImageExportHelper
    {
        /// <summary>
        /// This is the largest pixel width or height rendered in one piece. Larger images are split
        /// into tiles of at most about this size per side. The field is static and not readonly, so
        /// a change affects every later call.
        /// </summary>
        private static int _lengthPerBlock = 2000;

        /// <summary>
        /// Returns true when the whole diagram, shapes and connections included, would render as a
        /// single block rather than tiles. Example at 384 DPI: the scale is 2, so 1200x800 bounds
        /// become 2400x1600 pixels and the method returns false. Unlike CreateWriteableBitmap, this
        /// measurement does not add the export margin.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals"), SuppressMessage("Microsoft.Performance", "CA1811")]
        public static bool ShowPreview(RadDiagram diagram, double dpi)
        {
            Rect diagramBounds = CalculateEnclosingBounds(diagram, true, true);

            dpi = CoerceDpi(dpi);

            // The pixel size grows with the square root of the DPI ratio, not with the ratio
            // itself: 384 DPI gives a factor of 2, and 96 DPI gives 1.
            double scale = Math.Sqrt(dpi / 96);

            int width = (int)(diagramBounds.Width * scale);
            int height = (int)(diagramBounds.Height * scale);

            return width <= _lengthPerBlock && height <= _lengthPerBlock;
        }

        /// <summary>
        /// Writes one encoded image of the diagram to the stream. An encoder passed in by the
        /// caller receives one more frame on each call. If no bitmap can be produced, nothing is
        /// written and no error is raised.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals"), SuppressMessage("Microsoft.Performance", "CA1811")]
        public static void ExportToImage(RadDiagram diagram,
            Stream stream,
            BitmapEncoder encoder = null,
            Rect? enclosingBounds = null,
            Brush backgroundBrush = null,
            double margin = 1.0,
            double dpi = 96)
        {
            // Without caller bounds, the bounds of all shapes and connections are used.
            if (!enclosingBounds.HasValue)
            {
                enclosingBounds = CalculateEnclosingBounds(diagram);
            }

            // PNG is the default encoding.
            if (encoder == null)
            {
                encoder = new PngBitmapEncoder();
            }

            WriteableBitmap diagramImage = CreateDiagramImage(diagram, enclosingBounds.Value, backgroundBrush, margin, dpi);
            // The result is null when the bounds or inflated bounds are invalid; that case is
            // skipped silently.
            if (diagramImage != null)
            {
                encoder.Frames.Add(BitmapFrame.Create(diagramImage));
                encoder.Save(stream);
            }
        }

        /// <summary>
        /// Unions the enclosing rectangles of the shapes and of the connections. A flag that is
        /// turned off leaves that part as Rect.Empty before the union. The argument must be a
        /// RadDiagram, or the cast throws.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811")]
        private static Rect CalculateEnclosingBounds(object diagram, bool includeShapes = true, bool includeConnections = true)
        {
            Rect shapesBounds = Rect.Empty;
            Rect connectionsBounds = Rect.Empty;

            if (includeShapes)
            {
                // The Shapes collection is viewed as IEnumerable<IDiagramItem> so that the
                // GetEnclosingBounds extension for item sequences applies to it.
                shapesBounds = ((IEnumerable<IDiagramItem>)((RadDiagram)diagram).Shapes).GetEnclosingBounds(false, true);
            }
            if (includeConnections)
            {
                connectionsBounds = ((IEnumerable<IDiagramItem>)((RadDiagram)diagram).Connections).GetEnclosingBounds(false, true);
            }

            return Utils.Union(shapesBounds, connectionsBounds);
        }

        /// <summary>
        /// Bracketing the render with ForceRealization and Virtualize makes items that are scrolled
        /// out of view exist as visuals while the VisualBrush captures them. UpdateLayout after
        /// each switch lets the items be measured and arranged before the capture and after the
        /// restore.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope"), SuppressMessage("Microsoft.Performance", "CA1811")]
        private static WriteableBitmap CreateDiagramImage(object diagram, Rect enclosingBounds, object backgroundBrush, double margin, double dpi)
        {
            ((RadDiagram)diagram).VirtualizationService.ForceRealization();
            ((RadDiagram)diagram).UpdateLayout();

            // The brush argument is cast to Brush; a non-null value of another type throws here.
            var image = CreateWriteableBitmap((UIElement)((RadDiagram)diagram).itemsHost, enclosingBounds, (Brush)backgroundBrush, margin, dpi);

            ((RadDiagram)diagram).VirtualizationService.Virtualize();
            ((RadDiagram)diagram).UpdateLayout();

            return image;
        }

        /// <summary>
        /// Renders the element area inside enclosingBounds, grown by margin, into a Pbgra32 bitmap.
        /// The return is null for a null element or invalid bounds. Pixel size is the DIP size
        /// times sqrt(dpi/96), and rendering uses dpi/scale so the content fills those pixels.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals"), SuppressMessage("Microsoft.Performance", "CA1811")]
        public static WriteableBitmap CreateWriteableBitmap(UIElement element, Rect enclosingBounds, Brush backgroundBrush, double margin, double dpi = 96)
        {
            // The margin is added on every side before validation, so a valid rectangle can become
            // invalid after inflation and still produce null.
            Rect imageBounds = enclosingBounds.InflateRect(margin);
            if (element == null || !enclosingBounds.IsValidBounds() || !imageBounds.IsValidBounds())
            {
                return null;
            }

            WriteableBitmap resultImage = null;

            dpi = CoerceDpi(dpi);
            // At 384 DPI, dpiScale is 4, scale is 2 and renderDpi is 192. At a render DPI of 192,
            // one DIP covers two pixels, which matches a bitmap sized at DIPs times 2.
            var dpiScale = dpi / 96;
            var scale = Math.Sqrt(dpiScale);
            var renderDpi = dpi / scale;

            var diagramSize = imageBounds.ToSize();
            var width = (int)(diagramSize.Width * scale);
            var height = (int)(diagramSize.Height * scale);

            // This single-render path holds exactly when ShowPreview would report true for the
            // same bounds and DPI.
            if (width <= _lengthPerBlock && height <= _lengthPerBlock)
            {
                var scaleTransform = new ScaleTransform();

                // This guards the divisions below against a rectangle with zero size on both axes.
                if (imageBounds.Width > 0 || imageBounds.Height > 0)
                {
                    scaleTransform.ScaleX = diagramSize.Width / imageBounds.Width;
                    scaleTransform.ScaleY = diagramSize.Height / imageBounds.Height;
                }

                var transform = new TransformGroup();
                transform.Children.Add(scaleTransform);

                // With absolute units and no stretching, the Viewbox picks the imageBounds region
                // out of the element's own coordinate space. The region is then painted unscaled
                // starting at the origin.
                var visualBrush = new VisualBrush(element)
                {
                    Stretch = Stretch.None,
                    Viewbox = imageBounds,
                    ViewboxUnits = BrushMappingMode.Absolute
                };

                DrawingVisual visual = new DrawingVisual();

                using (DrawingContext drawingContext = visual.RenderOpen())
                {
                    // The transform is pushed before both rectangles, so the background and the
                    // content are scaled the same way.
                    drawingContext.PushTransform(transform);
                    if (backgroundBrush != null)
                    {
                        // A null background leaves the uncovered pixels transparent, because
                        // Pbgra32 starts at zero alpha.
                        drawingContext.DrawRectangle(backgroundBrush, null, new Rect(new Point(0, 0), imageBounds.ToSize()));
                    }

                    drawingContext.DrawRectangle(visualBrush, null, new Rect(new Point(0, 0), imageBounds.ToSize()));
                }

                // Truncating to int can drop up to one pixel on each side.
                var renderTargetBitmap = new RenderTargetBitmap(width, height, renderDpi, renderDpi, PixelFormats.Pbgra32);
                renderTargetBitmap.Render(visual);

                resultImage = new WriteableBitmap(renderTargetBitmap);
            }
            else
            {
                // This is the tile count along each axis, at least 1. At 96 DPI, a width of 4500
                // gives 4500/2000+1 = 3 columns, and 1000 gives one row.
                var colRow = width > _lengthPerBlock ? width / _lengthPerBlock + 1 : 1;
                var rowCol = height > _lengthPerBlock ? height / _lengthPerBlock + 1 : 1;

                // These are the tile sizes in DIPs. For the 4500x1000 example, each tile is 1500
                // wide, and the tiles cover imageBounds with no overlap.
                double w = imageBounds.Width / colRow;
                double h = imageBounds.Height / rowCol;
                // These are the tile sizes in pixels. They are derived from dpiScale, while the
                // single path uses scale. For the 4500x1000 example at 96 DPI, each tile is
                // 1500x1000. Truncation means a width of 4000 over 3 tiles gives 1333 pixels each,
                // 3999 in total.
                var tempWidth = (int)(diagramSize.Width * dpiScale / colRow);
                var tempHeight = (int)(diagramSize.Height * dpiScale / rowCol);

                Rect[,] pageBounds = new Rect[rowCol, colRow];

                // Tile [i, j] is row i and column j. Rows advance in y and columns advance in x
                // from the top-left corner of imageBounds.
                for (int i = 0; i < rowCol; ++i)
                {
                    for (int j = 0; j < colRow; ++j)
                    {
                        var x = imageBounds.X + j * w;
                        var y = imageBounds.Y + i * h;

                        pageBounds[i, j] = new Rect(x, y, w, h);
                    }
                }

                // One scale transform is shared by every tile. It stretches tile DIPs so that, at
                // renderDpi, they fill tempWidth by tempHeight pixels.
                var pageScale = new ScaleTransform();
                pageScale.ScaleX = scale;
                pageScale.ScaleY = scale;

                WriteableBitmap[,] pageBitmaps = new WriteableBitmap[rowCol, colRow];

                for (int i = 0; i < rowCol; ++i)
                {
                    for (int j = 0; j < colRow; ++j)
                    {
                        var transform = new TransformGroup();
                        transform.Children.Add(pageScale);

                        var visualBrush = new VisualBrush(element)
                        {
                            Stretch = Stretch.None,
                            Viewbox = pageBounds[i, j],
                            ViewboxUnits = BrushMappingMode.Absolute
                        };

                        var visual = new DrawingVisual();

                        using (var drawingContext = visual.RenderOpen())
                        {
                            drawingContext.PushTransform(transform);
                            if (backgroundBrush != null)
                            {
                                drawingContext.DrawRectangle(backgroundBrush, null, new Rect(new Point(0, 0), pageBounds[i, j].ToSize()));
                            }

                            drawingContext.DrawRectangle(visualBrush, null, new Rect(new Point(0, 0), pageBounds[i, j].ToSize()));
                        }

                        // Every tile has the same pixel size, which the merges below depend on.
                        // Each horizontal merge takes its height from the left image, and each
                        // vertical merge takes its width from the top image.
                        var renderTargetBitmap = new RenderTargetBitmap(tempWidth, tempHeight, renderDpi, renderDpi, PixelFormats.Pbgra32);
                        renderTargetBitmap.Render(visual);

                        pageBitmaps[i, j] = new WriteableBitmap(renderTargetBitmap);
                    }
                }

                // All tiles are already rendered before merging starts, so every tile bitmap is
                // held in memory at once.
                WriteableBitmap bitmapBuffer = null;
                for (int i = 0; i < rowCol; ++i)
                {
                    // The buffer is reset at each row, so that row's strip starts from its first
                    // tile. That works because merging null with a tile returns the tile itself.
                    bitmapBuffer = null;
                    for (int j = 0; j < colRow; ++j)
                    {
                        bitmapBuffer = MergeBitmapHorizonWriteableBitmap(bitmapBuffer, pageBitmaps[i, j]);
                    }

                    if (bitmapBuffer == null)
                    {
                        // A row that yields no strip would leave a gap when the rows are stacked,
                        // so the method stops here with a bare exception.
                        throw new Exception();
                    }

                    // The first row becomes the result as is, and each later row is appended below
                    // it.
                    resultImage = MergeBitmapVerticalWriteableBitmap(resultImage, bitmapBuffer);
                }
            }

            return resultImage;
        }

        /// <summary>
        /// Reports whether both dimensions are finite numbers, as judged by Utils.IsNanOrInfinity.
        /// </summary>
        private static bool IsSizeValid(Size size)
        {
            if (Utils.IsNanOrInfinity(size.Width) || Utils.IsNanOrInfinity(size.Height))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Falls back to 96 for NaN, infinite, zero or negative values. For example, both 0 and
        /// -150 become 96, and 300 stays 300.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811")]
        private static double CoerceDpi(double dpi)
        {
            if (double.IsNaN(dpi) || double.IsInfinity(dpi) || dpi <= 0)
            {
                return 96;
            }
            else
            {
                return dpi;
            }
        }

        /// <summary>
        /// Places imgRight to the right of imgLeft in a new GDI+ bitmap. When imgLeft is null, the
        /// same imgRight instance comes back. The result takes the left image's height, so a taller
        /// right image would write out of range.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811")]
        private static Drawing.Bitmap MergeBitmapHorizon(object imgLeft, object imgRight)
        {
            if (imgLeft == null)
            {
                return (Drawing.Bitmap)imgRight;
            }

            // The width is the sum of the two widths. For example, 100 plus 50 gives a new bitmap
            // 150 pixels wide.
            Drawing.Bitmap bmp = new Drawing.Bitmap(((Drawing.Image)imgLeft).Width + ((Drawing.Image)imgRight).Width, ((Drawing.Image)imgLeft).Height);

            for (int i = 0; i <= ((Drawing.Image)imgLeft).Width - 1; i++)
            {
                for (int j = 0; j <= ((Drawing.Image)imgLeft).Height - 1; j++)
                {
                    Drawing.Color value = ((Drawing.Bitmap)imgLeft).GetPixel(i, j);
                    bmp.SetPixel(i, j, value);
                }
            }

            for (int x = 0; x <= ((Drawing.Image)imgRight).Width - 1; x++)
            {
                for (int y = 0; y <= ((Drawing.Image)imgRight).Height - 1; y++)
                {
                    Drawing.Color c2 = ((Drawing.Bitmap)imgRight).GetPixel(x, y);
                    bmp.SetPixel(x + ((Drawing.Image)imgLeft).Width, y, c2);
                }
            }

            return bmp;
        }

        /// <summary>
        /// Stacks imgBottom under imgTop, copying pixel by pixel through GetPixel and SetPixel.
        /// When imgTop is null, the same imgBottom instance comes back. The new width is the top
        /// image's width.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811")]
        private static Drawing.Bitmap MergeBitmapVertical(object imgTop, object imgBottom)
        {
            if (imgTop == null)
            {
                return (Drawing.Bitmap)imgBottom;
            }

            Drawing.Bitmap bmp = new Drawing.Bitmap(((Drawing.Image)imgTop).Width, ((Drawing.Image)imgTop).Height + ((Drawing.Image)imgBottom).Height);

            for (int i = 0; i <= ((Drawing.Image)imgTop).Width - 1; i++)
            {
                for (int j = 0; j <= ((Drawing.Image)imgTop).Height - 1; j++)
                {
                    Drawing.Color c = ((Drawing.Bitmap)imgTop).GetPixel(i, j);
                    bmp.SetPixel(i, j, c);
                }
            }

            for (int x = 0; x <= ((Drawing.Image)imgBottom).Width - 1; x++)
            {
                for (int y = 0; y <= ((Drawing.Image)imgBottom).Height - 1; y++)
                {
                    Drawing.Color c2 = ((Drawing.Bitmap)imgBottom).GetPixel(x, y);
                    bmp.SetPixel(x, y + ((Drawing.Image)imgTop).Height, c2);
                }
            }

            return bmp;
        }

        /// <summary>
        /// Joins two WPF bitmaps side by side. The new bitmap takes its DPI, format, palette and
        /// height from the left image. If the left image is null, the right instance is returned as
        /// is; if both are null, the result is null.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811")]
        private static unsafe WriteableBitmap MergeBitmapHorizonWriteableBitmap(object imgLeft, object imgRight)
        {
            WriteableBitmap bmp = null;

            if (imgLeft != null)
            {
                // The stride passed to WritePixels is the packed row length. For Pbgra32, which
                // has 32 bits per pixel, a 1500-pixel row is 6000 bytes.
                int backBufferStride = ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).PixelWidth * ((System.Windows.Media.PixelFormat)((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).Format).BitsPerPixel / 8;
                byte[] backBuffer = null;

                bmp = new WriteableBitmap(((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).PixelWidth + ((System.Windows.Media.Imaging.WriteableBitmap)imgRight).PixelWidth, ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).PixelHeight, ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).DpiX, ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).DpiY, ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).Format, ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).Palette);
                Int32Rect rect = new Int32Rect(0, 0, ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).PixelWidth, ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).PixelHeight);
                {
                    // Raw back-buffer bytes are copied into a managed array, BackBufferStride
                    // times PixelHeight bytes long, so that WritePixels can take them.
                    byte* ptrBuffer = (byte*)((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).BackBuffer.ToPointer();
                    backBuffer = new byte[((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).BackBufferStride * ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).PixelHeight];
                    for (int k = 0; k <= ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).BackBufferStride * ((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).PixelHeight - 1; k++)
                    {
                        backBuffer[k] = ptrBuffer[k];
                    }
                }

                int backBufferStride2 = ((System.Windows.Media.Imaging.WriteableBitmap)imgRight).PixelWidth * ((System.Windows.Media.PixelFormat)((System.Windows.Media.Imaging.WriteableBitmap)imgRight).Format).BitsPerPixel / 8;
                // The right image is written at x equal to the left image's width, so the two
                // regions meet without overlapping.
                Int32Rect rect2 = new Int32Rect(((System.Windows.Media.Imaging.WriteableBitmap)imgLeft).PixelWidth, 0, ((System.Windows.Media.Imaging.WriteableBitmap)imgRight).PixelWidth, ((System.Windows.Media.Imaging.WriteableBitmap)imgRight).PixelHeight);
                byte[] backBuffer2 = new byte[((System.Windows.Media.Imaging.WriteableBitmap)imgRight).BackBufferStride * ((System.Windows.Media.Imaging.WriteableBitmap)imgRight).PixelHeight];
                {
                    byte* ptrBuffer = (byte*)((System.Windows.Media.Imaging.WriteableBitmap)imgRight).BackBuffer.ToPointer();
                    for (int k = 0; k <= ((System.Windows.Media.Imaging.WriteableBitmap)imgRight).BackBufferStride * ((System.Windows.Media.Imaging.WriteableBitmap)imgRight).PixelHeight - 1; k++)
                    {
                        backBuffer2[k] = ptrBuffer[k];
                    }
                }

                // The left pixels are written first at the origin, then the right pixels at their
                // offset. Both writes target the newly created bitmap, not the inputs.
                bmp.WritePixels(rect, backBuffer, backBufferStride, 0);
                bmp.WritePixels(rect2, backBuffer2, backBufferStride2, 0);
                return bmp;
            }
            else if (imgRight != null)
            {
                // Here the left image is null, and the caller receives the right bitmap itself,
                // not a copy.
                bmp = (WriteableBitmap)imgRight;
            }
            else
            {
                return null;
            }

            return bmp;
        }

        /// <summary>
        /// Stacks two WPF bitmaps vertically, taking width, DPI, format and palette from the top
        /// image. When imgTop is null, imgBottom itself is returned, even when it is null too.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811")]
        private static unsafe WriteableBitmap MergeBitmapVerticalWriteableBitmap(object imgTop, object imgBottom)
        {
            WriteableBitmap bmp = null;
            if (imgTop == null)
            {
                bmp = (WriteableBitmap)imgBottom;
                return bmp;
            }

            // The heights are added. For example, two strips 1000 pixels high produce one bitmap
            // 2000 pixels high.
            int pixelHeight = ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).PixelHeight + ((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).PixelHeight;
            int backBufferStride = ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).PixelWidth * ((System.Windows.Media.PixelFormat)((System.Windows.Media.Imaging.WriteableBitmap)imgTop).Format).BitsPerPixel / 8;
            byte[] backBuffer = null;

            bmp = new WriteableBitmap(((System.Windows.Media.Imaging.WriteableBitmap)imgTop).PixelWidth, pixelHeight, ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).DpiX, ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).DpiY, ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).Format, ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).Palette);

            {
                byte* ptrBuffer = (byte*)((System.Windows.Media.Imaging.WriteableBitmap)imgTop).BackBuffer.ToPointer();
                backBuffer = new byte[((System.Windows.Media.Imaging.WriteableBitmap)imgTop).BackBufferStride * ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).PixelHeight];
                for (int i = 0; i <= ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).BackBufferStride * ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).PixelHeight - 1; i++)
                    backBuffer[i] = ptrBuffer[i];
            }

            int backBufferStride2 = ((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).PixelWidth * ((System.Windows.Media.PixelFormat)((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).Format).BitsPerPixel / 8;
            Int32Rect rect = new Int32Rect(0, 0, ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).PixelWidth, ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).PixelHeight);
            // The bottom image is written starting at the row just below the top image's last row.
            Int32Rect rect2 = new Int32Rect(0, ((System.Windows.Media.Imaging.WriteableBitmap)imgTop).PixelHeight, ((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).PixelWidth, ((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).PixelHeight);
            byte[] backBuffer2 = new byte[((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).BackBufferStride * ((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).PixelHeight];

            {
                byte* ptrBuffer = (byte*)((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).BackBuffer.ToPointer();
                for (int i = 0; i <= ((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).BackBufferStride * ((System.Windows.Media.Imaging.WriteableBitmap)imgBottom).PixelHeight - 1; i++)
                    backBuffer2[i] = ptrBuffer[i];
            }

            bmp.WritePixels(rect, backBuffer, backBufferStride, 0);
            bmp.WritePixels(rect2, backBuffer2, backBufferStride2, 0);
            return bmp;
        }

        /// <summary>
        /// Copies a BitmapSource into a new GDI+ bitmap in 32-bit premultiplied ARGB. The argument
        /// must be a BitmapSource, or the cast throws.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811")]
        private static Drawing.Bitmap ImageSourceToBitmap(object imageSource)
        {
            var bitmapSource = (BitmapSource)imageSource;
            var bmp = new Drawing.Bitmap(bitmapSource.PixelWidth, bitmapSource.PixelHeight, Drawing.Imaging.PixelFormat.Format32bppPArgb);

            var bitmapData = bmp.LockBits(new Drawing.Rectangle(Drawing.Point.Empty, bmp.Size), Drawing.Imaging.ImageLockMode.WriteOnly, Drawing.Imaging.PixelFormat.Format32bppPArgb);

            // Int32Rect.Empty copies the whole source. The buffer size passed, Height times
            // Stride, is the full locked area.
            bitmapSource.CopyPixels(Int32Rect.Empty, bitmapData.Scan0, bitmapData.Height * bitmapData.Stride, bitmapData.Stride);
            bmp.UnlockBits(bitmapData);

            return bmp;
        }
       
        /// <summary>
        /// Converts a GDI+ image into a WPF BitmapSource by round-tripping it through a PNG in
        /// memory.
        /// </summary>
        private static BitmapSource GetBitmapSource(object bmp)
        {
            using(var stream = new MemoryStream())
            {
                ((Drawing.Image)bmp).Save(stream, Drawing.Imaging.ImageFormat.Png);
                // BitmapCacheOption.OnLoad decodes all pixels immediately, so the returned frame
                // stays usable after the using block disposes the stream.
                var bitmapFrame = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                return bitmapFrame;
            }
            
        }
    }
}
