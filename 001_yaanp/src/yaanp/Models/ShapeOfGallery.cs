using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace yaanp.Models
{
    /// <summary>
    /// Holds one toolbox entry and its default styling, and builds a diagram shape from it on
    /// demand.
    /// </summary>
    public partial class ShapeOfGallery
    {
        /// <summary>
        /// set UseGeometry true if you want to set Shape Geometry
        /// set UseGeometry false if you want to set Base64 image
        /// </summary>
        public bool UseGeometry { get; set; }

        private Geometry _geometry;
        /// <summary>
        /// Shape Geometry, if still null then go through ContentBase64
        /// </summary>
        public Geometry Geometry
        {
            get { return _geometry; }
            set
            {
                // The backing field is stored before the null check, so assigning null clears the
                // geometry but keeps the last Width and Height.
                _geometry = value;
                if (_geometry == null)
                    return;
                double k;
                // The longer side is fitted to the toolbox slot and the other side is scaled by
                // the same factor k, so the aspect ratio is kept; e.g. bounds 200x100 with a slot
                // width of 50 give k = 0.25 and a size of 50x25.
                if (_geometry.Bounds.Width > _geometry.Bounds.Height)
                {
                    Width = Const.DiagramTooboxItemWidth;
                    k = Const.DiagramTooboxItemWidth / _geometry.Bounds.Width;
                    Height = _geometry.Bounds.Height * k;
                }
                else
                {
                    Height = Const.DiagramTooboxItemHeight;
                    k = Const.DiagramTooboxItemHeight / _geometry.Bounds.Height;
                    Width = _geometry.Bounds.Width * k;
                }
            }
        }

        /// <summary>
        /// it will appear in upper part of image
        /// </summary>
        public string Header { get; set; }
        /// <summary>
        /// Tooltip apears when mouse cursor come over the image
        /// </summary>
        public string Tooltip { get; set; }
        /// <summary>
        /// with of shape 
        /// </summary>
        public double Width { get; set; }
        /// <summary>
        /// height of shape
        /// </summary>
        public double Height { get; set; }
        /// <summary>
        /// if UseGeometry = false then this property will be considered
        /// </summary>
        public Viewbox Content { get; set; }
        /// <summary>
        /// if UseGeometry = false and shape content is image then this property will be considered
        /// </summary>
        public string ContentBase64 { get; set; }

        public SolidColorBrush DefaultShapeBackGroundBrush { get; set; }
        public SolidColorBrush DefaultShapeBordBrush { get; set; }
        public SolidColorBrush DefaultShapeForegroundBrush { get; set; }

        /// <summary>
        /// Shape that will appear in toolbox user galleries
        /// </summary>
        public RadDiagramShape Shape
        {
            get
            {
                // Each read builds a new RadDiagramShape, so two reads never return the same
                // instance.
                var shape = new RadDiagramShape();
                // When UseGeometry is false the shape shows Content, or else the ContentBase64 image.
                shape.Background = DefaultShapeBackGroundBrush;
                shape.BorderBrush = DefaultShapeBordBrush;
                shape.Foreground = DefaultShapeForegroundBrush;
                if (UseGeometry)
                {
                    shape.Geometry = Geometry;
                }
                else if (Content != null)
                {
                    shape.Content = Content;
                }
                else if (!string.IsNullOrEmpty(ContentBase64))
                {
                    shape.Content = CreateImage(ContentBase64);
                }
                return shape;
            }
        }

        private static Image CreateImage(string base64)
        {
            var bitmap = new BitmapImage();
            using (var stream = new MemoryStream(Convert.FromBase64String(base64)))
            {
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
            }
            bitmap.Freeze();
            return new Image { Source = bitmap, Stretch = Stretch.Uniform };
        }
    }
}
