/*
 * Backs a dialog that exports a diagram to an image: it holds the diagram, the chosen image type,
 * background option, DPI and DPI ceiling, and produces a PNG preview. Changing the DPI or
 * background selection calls RefreshExportImagePreview. That method asks
 * DiagramImageExportHelper.ShowPreview whether to render at the chosen DPI or at 96. It then calls
 * GetDiagramImage, which encodes the diagram into a memory stream and loads it back as a frozen
 * BitmapImage. CanExport2Image is the shared result flag: it is set true after a successful render
 * and false when rendering throws, while a null Diagram yields a null preview and leaves the flag
 * unchanged.
 */
namespace yaanp.FunctionDialogs.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Telerik.Windows.Controls;
    using Helper;

    public class WindowDiagramExportSettingViewModel : INotifyPropertyChanged
    {
        #region 字段

        private RadDiagram _diagram;

        private int _export2ImageTypeIndex;

        /// <summary>
        /// Zero selects a transparent background; any other value renders with the diagram's own
        /// Background.
        /// </summary>
        private int _export2ImageBackgroundSelectedIndex;

        /// <summary>
        /// Upper DPI bound exposed for binding; it starts from Const.MaxDpiofExportImage.
        /// </summary>
        private double _maxDpiNumber;

        private double _export2ImageDpiValue;

        private ImageSource _exportImagePreview;

        /// <summary>
        /// Starts true and is cleared by GetDiagramImage when a render throws.
        /// </summary>
        private bool _canExport2Image;

        private bool _showPreviewButton;

        #endregion

        #region 事件
        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region 方法

        public WindowDiagramExportSettingViewModel()
        {
            this._maxDpiNumber = Const.MaxDpiofExportImage;

            this.ShowPreviewButton = true;
            // Assigned through the field rather than the property, so construction does not
            // trigger a preview render while Diagram is still null.
            this._export2ImageDpiValue = 72;
            this.CanExport2Image = true;
        }

        /// <summary>
        /// 属性改变事件
        /// </summary>
        /// <param name="propertyName">属性名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // 如果属性改变事件不为空，执行这个事件
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 拓扑分析结果图导出设置界面的拓扑分析结果图实例
        /// </summary>
        public RadDiagram Diagram
        {
            get
            {
                return this._diagram;
            }
            set
            {
                this._diagram = value;
                this.OnPropertyChanged(nameof(this.Diagram));
            }
        }

        /// <summary>
        /// Changing this does not refresh the preview; previews are always rendered as PNG whatever
        /// index is chosen.
        /// </summary>
        public int Export2ImageTypeIndex
        {
            get
            {
                return this._export2ImageTypeIndex;
            }
            set
            {
                this._export2ImageTypeIndex = value;
                this.OnPropertyChanged(nameof(this.Export2ImageTypeIndex));
            }
        }

        public int Export2ImageBackgroundSelectedIndex
        {
            get
            {
                return this._export2ImageBackgroundSelectedIndex;
            }
            set
            {
                this._export2ImageBackgroundSelectedIndex = value;
                this.OnPropertyChanged(nameof(this.Export2ImageBackgroundSelectedIndex));
                // Re-renders immediately so the preview reflects the new transparency choice.
                this.RefreshExportImagePreview();
            }
        }

        public double MaxDpiNumber
        {
            get
            {
                return this._maxDpiNumber;
            }
            set
            {
                this._maxDpiNumber = value;
                this.OnPropertyChanged(nameof(this.MaxDpiNumber));
            }
        }

        public double Export2ImageDpiValue
        {
            get
            {
                return this._export2ImageDpiValue;
            }
            set
            {
                this._export2ImageDpiValue = value;
                this.OnPropertyChanged(nameof(this.Export2ImageDpiValue));
                // Each DPI change re-renders the whole preview, so the cost of a render is paid on
                // every edit.
                this.RefreshExportImagePreview();
            }
        }

        public ImageSource ExportImagePreview
        {
            get
            {
                return this._exportImagePreview;
            }

            set
            {
                this._exportImagePreview = value;
                this.OnPropertyChanged("ExportImagePreview");
            }
        }

        public bool CanExport2Image
        {
            get
            {
                return this._canExport2Image;
            }
            set
            {
                this._canExport2Image = value;
                this.OnPropertyChanged(nameof(this.CanExport2Image));
            }
        }

        public bool ShowPreviewButton
        {
            get
            {
                return this._showPreviewButton;
            }

            set
            {
                this._showPreviewButton = value;
                this.OnPropertyChanged(nameof(this.ShowPreviewButton));
            }
        }

        /// <summary>
        /// Picks the preview resolution and background and stores the rendered image, which also
        /// raises change notification through the setter.
        /// </summary>
        public void RefreshExportImagePreview()
        {
            var showPreview = DiagramImageExportHelper.ShowPreview(this.Diagram, this._export2ImageDpiValue);
            var transparency = false;
            // For example, index 0 gives transparency true, so GetDiagramImage passes a null
            // background; index 1 keeps transparency false and uses Diagram.Background.
            if (this._export2ImageBackgroundSelectedIndex == 0)
            {
                transparency = true;
            }

            if (showPreview)
            {
                this.ExportImagePreview = this.GetDiagramImage(ImageFileType.Png, transparency, this._export2ImageDpiValue);
            }
            else
            {
                // When the helper answers false, the preview falls back to 96 DPI instead of the
                // chosen value.
                this.ExportImagePreview = this.GetDiagramImage(ImageFileType.Png, transparency, 96);
            }

            this.OnPropertyChanged("ExportImagePreview");
        }

        /// <summary>
        /// 获取 diagram 描绘的图片
        /// </summary>
        /// <param name="fileType">文件的类型</param>
        /// <param name="isTransparency">背景是否透明</param>
        /// <param name="dpi">图片的 DPI</param>
        /// <returns>图片元素</returns>
        private ImageSource GetDiagramImage(ImageFileType fileType, bool isTransparency, double dpi)
        {
            // With no diagram there is nothing to render; returns null without touching
            // CanExport2Image.
            if (this.Diagram == null)
            {
                return null;
            }

            UIServices.SetBusyState();
            MemoryStream stream = null;
            try
            {
                stream = new MemoryStream();
                BitmapEncoder encoder;
                // Types outside the four listed fall back to PNG.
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

                if (isTransparency)
                {
                    UIServices.SetBusyState();
                    // Passes null instead of the diagram's Background when transparency is
                    // requested.
                    DiagramImageExportHelper.ExportToImage(this.Diagram, stream, encoder, null, null, 1, dpi);
                }
                else
                {
                    UIServices.SetBusyState();
                    DiagramImageExportHelper.ExportToImage(this.Diagram, stream, encoder, null, this.Diagram.Background, 1, dpi);
                }

                // The export leaves the stream positioned at its end, so it must be rewound before
                // BitmapImage reads it.
                stream.Position = 0;
                var result = new BitmapImage();
                result.BeginInit();
                result.StreamSource = stream;
                // OnLoad makes EndInit read the whole stream now, which is what allows the finally
                // block to close it before the image is displayed.
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.EndInit();
                // Freezing makes the image immutable and usable from other threads.
                result.Freeze();
                this.CanExport2Image = true;
                return result;
            }
            catch (Exception ex)
            {
                // Builds the message from three application resource strings with the exception
                // message between them.
                var errMsg = Application.Current.Resources["YaanpErrDiagramExportImageError"].ToString();
                var caption = Application.Current.Resources["YaanpErrExportImageErr"].ToString();
                var errInfo = Application.Current.Resources["YaanpReasonMsg"].ToString();
                var info = errMsg + ex.Message + Environment.NewLine + errInfo;
                MessageBox.Show(info, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                // Marks export as unavailable so bindings can disable the export action after a
                // failed render.
                this.CanExport2Image = false;
                return null;
            }
            finally
            {
                if (stream != null)
                {
                    // Closed on both success and failure; the returned bitmap no longer needs it
                    // because of the OnLoad cache option.
                    stream.Close();
                }
            }
        }

        #endregion
    }
}
