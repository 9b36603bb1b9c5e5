/*
 * Builds the main view model's diagram helpers: picking selected shapes by position, exporting the
 * main diagram to an image stream or file, and running a tree layout. Each helper reads the
 * diagram from the shared _model.DiagramMain and its current selection. The preview path is
 * RefreshExportImagePreview, which turns the background choice and DPI fields into arguments for
 * GetDiagramImage and then raises the property change for ExportImagePreview. GetDiagramImage also
 * records whether rendering succeeded in CanExport2Image, while ExportToImage writes to a file the
 * user picks and reports errors in a message box.
 */
using Caliburn.Micro;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Jace;
using System;
using System.Windows.Threading;
using System.Net.Mime;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Private
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IShape GetLeftTopShape()
        {
            // The diagram to scan is either the main diagram itself or, failing that, the first
            // selected item if it is a YaanpDiagram; only that diagram's own selection is
            // searched.
            YaanpDiagram dia = null;        
            if (_model.DiagramMain is YaanpDiagram)
                dia = _model.DiagramMain as YaanpDiagram;
            else
            if (_model.DiagramMain.SelectedItems.Count() > 0)
            {
                dia = _model.DiagramMain.SelectedItems.First() as YaanpDiagram;
            }

            IShape lastShape = null;
            if (dia == null)
                return null;
            // A shape replaces the current pick only if it is no worse on both axes and strictly
            // better on at least one. From (10,10), a shape at (5,20) is skipped because it is
            // lower, while (5,5) or (5,10) is taken. When positions conflict on the two axes, the
            // earliest such shape in selection order is kept.
            foreach (var item in dia.SelectedItems)
            {
                // Connections and other non-shape items in the selection are ignored.
                if (!(item is IShape))
                    continue;
                IShape shape = item as IShape;
                if (lastShape == null)
                {
                    lastShape = shape;
                    continue;
                }
                //x asc and y asc
                if (shape.Position.X < lastShape.Position.X && shape.Position.Y < lastShape.Position.Y)
                    lastShape = shape;
                //x equal and y asc
                else if (shape.Position.X == lastShape.Position.X && shape.Position.Y < lastShape.Position.Y)
                    lastShape = shape;
                //x asc and y equal
                else if (shape.Position.X < lastShape.Position.X && shape.Position.Y == lastShape.Position.Y)
                    lastShape = shape;
            }
            return lastShape;
        }
        /// <summary>
        /// Returns the selected shapes ordered left to right by X. Count only sets the list's
        /// starting capacity and does not limit the result. The result is null when there is no
        /// main diagram.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IShape> GetHorizonalSortedShape(int count)
        {
            List<IShape> list = new List<IShape>(count);
            if (_model.DiagramMain == null)
                return null;

            foreach (var item in _model.DiagramMain.SelectedItems)
            {
                if (item is IShape)
                    list.Add(item as IShape);
            }
            // OrderBy is a stable sort, so shapes with equal X keep their selection order.
            return list.OrderBy((shape)=> { return shape.Position.X; }).ToList();
        }
        /// <summary>
        /// Renders the whole main diagram into memory and decodes it back into a frozen BitmapImage
        /// for display. It returns null and sets CanExport2Image to false if the export or the
        /// decoding throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ImageSource GetDiagramImage(ImageFileType fileType, bool isTransparency, double dpi)
        {
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();
                BitmapEncoder encoder = null;
                // Any unlisted file type falls back to PNG encoding.
                switch (fileType)
                {
                    case ImageFileType.Png:
                        encoder = new PngBitmapEncoder();
                        break;
                    case ImageFileType.Jpeg:
                        encoder = new JpegBitmapEncoder();
                        break;
                    case ImageFileType.Tiff:
                        encoder = new TiffBitmapEncoder();
                        break;
                    case ImageFileType.Bitmap:
                        encoder = new BmpBitmapEncoder();
                        break;
                    default:
                        encoder = new PngBitmapEncoder();
                        break;
                }
                // A null background brush leaves the image background transparent. Otherwise the
                // diagram background is used only if it is a SolidColorBrush; any other brush type
                // becomes null through the as cast and gives the same result as the transparent
                // call.
                if (isTransparency)
                    _model.DiagramMain.ExportToImage(ms, encoder, null, default(Size), null, default(Thickness), dpi);
                else
                    _model.DiagramMain.ExportToImage(ms,encoder, null, default(Size), _model.DiagramMain.Background as SolidColorBrush, default(Thickness), dpi);

                // The stream must be rewound after writing, or the decoder would start reading at
                // its end.
                ms.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = ms;
                // OnLoad makes EndInit read the entire stream, which is what lets the finally
                // block dispose the stream while the image stays usable.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                // Freezing makes the image read-only so it can be shared across threads and bound
                // as the preview.
                image.Freeze();
                CanExport2Image = true;
                return image;
            }
            catch (Exception ex)
            {
                string title = UiLanguageResourceManager.ResourceManager.GetString("Warning").ToString();
                string message = UiLanguageResourceManager.ResourceManager.GetString("ImageExportWarnning").ToString();
                string ok = UiLanguageResourceManager.ResourceManager.GetString("GlobalOk").ToString();
                MessageBox.Show(string.Format(message, ex.Message), title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                CanExport2Image = false;
                return null;
            }
            finally
            {
                ms.Dispose();
            }            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportToImage(ImageFileType fileType, bool isTransparency, double dpi)
        {
            // Shows a save dialog whose filter and default name follow the chosen type, then
            // encodes the diagram straight into that file. Cancelling the dialog writes nothing.
            string saveFileName = null;
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Title = UiLanguageResourceManager.ResourceManager.GetString("SaveImage");
            saveFileDialog.Filter = UiLanguageResourceManager.ResourceManager.GetString("PNGFileFilter");
            BitmapEncoder encoder = null;
            switch (fileType)
            {
                case ImageFileType.Png:
                    encoder = new PngBitmapEncoder();
                    saveFileDialog.Filter = UiLanguageResourceManager.ResourceManager.GetString("PNGFileFilter");
                    break;
                case ImageFileType.Jpeg:
                    encoder = new JpegBitmapEncoder();
                    saveFileDialog.Filter = UiLanguageResourceManager.ResourceManager.GetString("JPGFileFilter");
                    break;
                case ImageFileType.Tiff:
                    encoder = new TiffBitmapEncoder();
                    saveFileDialog.Filter = UiLanguageResourceManager.ResourceManager.GetString("TIFFileFilter");
                    break;
                case ImageFileType.Bitmap:
                    encoder = new BmpBitmapEncoder();
                    saveFileDialog.Filter = UiLanguageResourceManager.ResourceManager.GetString("BMPFileFilter");
                    break;
            }

            var filterString = UiLanguageResourceManager.ResourceManager.GetString("UnknowFileFilter");
            // The type-specific filter comes first, and the generic filter is appended after a
            // pipe as an extra choice.
            saveFileDialog.Filter = saveFileDialog.Filter + "|" + filterString;
            // The extension is the enum member's name, e.g. Png with document "Plan" gives
            // "Plan.Png". Without a current document name, "TempName" is used.
            string documentName = CurrentDocumentName!=null? CurrentDocumentName+"."+fileType.ToString() : "TempName"+ "." + fileType.ToString();
            saveFileDialog.FileName = documentName;
            bool? dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult == true)
                saveFileName = saveFileDialog.FileName;
            else
                return;

            try
            {               
                // FileMode.Create overwrites any existing file at the chosen path.
                using (var fs = new FileStream(saveFileName, FileMode.Create))
                {
                    if (isTransparency)
                        _model.DiagramMain.ExportToImage(fs, encoder, null, default(Size), null, default(Thickness), dpi);
                    else
                        _model.DiagramMain.ExportToImage(fs, encoder, null, default(Size), _model.DiagramMain.Background as SolidColorBrush, default(Thickness), dpi);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(UiLanguageResourceManager.ResourceManager.GetString("ImageExportWarnning").ToString(), ex.Message), UiLanguageResourceManager.ResourceManager.GetString("Warning").ToString(), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                
            }
        }
        #endregion
        #region Public
        /// <summary>
        /// Does nothing when there is no main diagram. The preview is always rendered as PNG,
        /// whatever format is later chosen for saving.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshExportImagePreview()
        {
            if (_model.DiagramMain != null)
            {
                bool isTranparency = false;
                // Background choice index 0 means transparent, and any other index uses the
                // diagram background.
                if (_export2ImageBackgroundSelectedIndex == 0)
                    isTranparency = true;

                ExportImagePreview = GetDiagramImage(ImageFileType.Png, isTranparency, _export2ImageDpiValue);
                // The property is assigned through its backing path, so the UI is told to re-read
                // it with Caliburn's change notification.
                NotifyOfPropertyChange(() => ExportImagePreview);

            }
        }
        #region Methods


        /// <summary>
        /// Lays out the diagram as a tree grown from the selected shapes, or from the first diagram
        /// item if nothing is selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutTree(TreeLayoutDirection direction)
        {
            TreeLayoutSettings settings = new TreeLayoutSettings();
            settings.RootMargin = new Thickness(20);
            // Every selected shape becomes a root, so selecting several shapes lays out several
            // trees at once.
            if (_model.DiagramMain.SelectedItems != null && _model.DiagramMain.SelectedItems.Any())
            {
                foreach (var item in _model.DiagramMain.SelectedItems)
                {
                    if (item is IShape)
                        settings.Roots.Add(item as IShape);
                }
            }
            else if (_model.DiagramMain.Items.Count > 0)
            {
                // The fallback root is used only if the first item is a shape; a connection in
                // that position leaves no root.
                if (_model.DiagramMain.Items[0] is IShape)
                    settings.Roots.Add(_model.DiagramMain.Items[0] as IShape);
            }

            // With no roots, the layout is skipped entirely.
            if (settings.Roots.Count > 0)
            {
                // A direction not listed here leaves TreeLayoutType at its default value.
                switch (direction)
                {
                    case TreeLayoutDirection.Right:
                        settings.TreeLayoutType = TreeLayoutType.TreeRight;
                        break;
                    case TreeLayoutDirection.Up:
                        settings.TreeLayoutType = TreeLayoutType.TreeUp;
                        break;
                    case TreeLayoutDirection.HMindmap:
                        settings.TreeLayoutType = TreeLayoutType.MindmapHorizontal;
                        break;
                    case TreeLayoutDirection.VMindmap:
                        settings.TreeLayoutType = TreeLayoutType.MindmapVertical;
                        break;
                    case TreeLayoutDirection.Tipover:
                        settings.TreeLayoutType = TreeLayoutType.TipOverTree;
                        break;
                    case TreeLayoutDirection.Down:
                        settings.TreeLayoutType = TreeLayoutType.TreeDown;
                        break;
                    case TreeLayoutDirection.Radial:
                        settings.TreeLayoutType = TreeLayoutType.RadialTree;
                        break;
                    case TreeLayoutDirection.Left:
                        settings.TreeLayoutType = TreeLayoutType.TreeLeft;
                        break;
                }
                _model.DiagramMain.Layout(LayoutType.Tree, settings);
                // After the layout runs, every connection has its graph source and target
                // references cleared. Its visual endpoints are not changed by these two lines.
                _model.DiagramMain.Connections.ForEach((conn) => { conn.GraphSource = null; });
                _model.DiagramMain.Connections.ForEach((conn) => { conn.GraphTarget = null; });
            }


        }
        #endregion
        #endregion
    }
}
