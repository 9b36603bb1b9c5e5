/*
 * Holds the settings that a diagram image-export dialog binds to, and turns them into a live
 * preview of the current RadDiagram. Changing the background choice or the DPI calls
 * RefreshExportImagePreview. That method asks GetDiagramImage to render the diagram as PNG into a
 * memory stream, decode it into a frozen BitmapImage and publish it through ExportImagePreview.
 * GetDiagramImage also sets CanExport2Image to true after a successful render and false after a
 * failed one, so the dialog can tell whether export is possible. Diagram must be assigned before a
 * refresh can produce an image, because with no diagram the preview is null.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using Size = System.Windows.Size;

namespace yaanp.FunctionDialogs.ViewModels {
    /// <summary>
    /// WindowDiagramExportSetting 的 ViewModel（2018年4月8日17:11:29）
    /// </summary>
    public class WindowDiagramExportSettingViewModel : INotifyPropertyChanged {
        #region Field

        //RadDiagram当前的画布（2018年4月8日17:12:21）
        private RadDiagram _diagram;

        //导出为图片时的图片格式（2018年4月8日16:52:15）
        private int _export2ImageTypeIndex;

        //导出为图片时的背景色（2018年4月8日17:13:06）
        private int _export2ImageBackgroundSelectedIndex;

        //允许的最大每寸点数（即DPI）（2018年4月8日17:14:38）
        private double _maxDpiNumber;

        //每寸点数（2018年4月8日16:53:39）
        private double _export2ImageDpiValue;

        //生成图片的预览（2018年4月8日17:24:21）
        private ImageSource _exportImagePreview;

        //是否能成功生成预览图片（2018年4月8日17:26:24）
        private bool _canExport2Image;

        #endregion

        #region Constructors

        /// <summary>
        /// 构造一个WindowDiagramExportSetting的ViewModel（2018年4月8日17:11:45）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowDiagramExportSettingViewModel() {
            //默认能够生成预览图片
            _canExport2Image = true;

            //导出图片的最大允许DPI数字
            _maxDpiNumber = Const.MaxDpiofExportImage;

            //默认DPI为72
            _export2ImageDpiValue = 72.0;
        }

        #endregion

        #region property

        /// <summary>
        /// 获取或设置 RadDiagram当前的画布（2018年4月8日17:15:00）
        /// </summary>
        public RadDiagram Diagram {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _diagram; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Assigning a diagram does not refresh the preview by itself; the preview stays as
                // it was until the background index or DPI changes or RefreshExportImagePreview is
                // called.
                _diagram = value;
                OnPropertyChanged("Diagram");
            }
        }

        /// <summary>
        /// 获取或设置 导出为图片时的图片格式（2018年4月8日16:54:52）
        /// </summary>
        public int Export2ImageTypeIndex {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _export2ImageTypeIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Unlike the background and DPI setters, this one does not refresh the preview,
                // because the preview is always rendered as PNG whatever format is chosen here.
                _export2ImageTypeIndex = value;
                OnPropertyChanged("Export2ImageTypeIndex");
            }
        }

        /// <summary>
        /// 获取或设置 导出为图片时的背景色（2018年4月8日17:17:52）
        /// </summary>
        public int Export2ImageBackgroundSelectedIndex {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _export2ImageBackgroundSelectedIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // The field is stored and announced before the refresh, because
                // RefreshExportImagePreview reads it back through the property to decide on
                // transparency.
                _export2ImageBackgroundSelectedIndex = value;
                OnPropertyChanged("Export2ImageBackgroundSelectedIndex");

                RefreshExportImagePreview();
            }
        }

        /// <summary>
        /// 获取或设置 允许的最大每寸点数（即DPI）（2018年4月8日17:18:16）
        /// </summary>
        public double MaxDpiNumber {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _maxDpiNumber; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _maxDpiNumber = value;
                OnPropertyChanged("MaxDpiNumber");
            }
        }

        /// <summary>
        /// 获取或设置 每寸的点数（即DPI）（2018年4月8日17:19:47）
        /// </summary>
        public double Export2ImageDpiValue {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _export2ImageDpiValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // The refresh reads _export2ImageDpiValue directly, so the new value has to be
                // stored before RefreshExportImagePreview runs.
                _export2ImageDpiValue = value;
                OnPropertyChanged("Export2ImageDpiValue");

                RefreshExportImagePreview();
            }
        }

        /// <summary>
        /// 获取或设置 生成图片的预览（2018年4月8日17:26:47）
        /// </summary>
        public ImageSource ExportImagePreview {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _exportImagePreview; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _exportImagePreview = value;
                OnPropertyChanged("ExportImagePreview");
            }
        }

        /// <summary>
        /// 获取或设置 是否能成功生成预览图片（2018年4月8日17:27:03）
        /// </summary>
        public bool CanExport2Image {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _canExport2Image; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _canExport2Image = value;
                OnPropertyChanged("CanExport2Image");
            }
        }

        #endregion

        #region Method
        /// <summary>
        /// 刷新导出的图片预览（2018年4月8日17:26:36）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshExportImagePreview() {
            // Index 0 of the background choice means transparent, and any other index keeps the
            // diagram's own background: index 0 gives isTransparency true, index 1 leaves it
            // false.
            var isTransparency = false;
            if (Export2ImageBackgroundSelectedIndex == 0) {
                isTransparency = true;
            }

            // The preview is always encoded as PNG, a format that can hold transparency, whatever
            // Export2ImageTypeIndex holds; the result is null when no diagram is set or the render
            // fails.
            ExportImagePreview = GetDiagramImage(ImageFileType.Png, isTransparency, _export2ImageDpiValue);
            OnPropertyChanged("ExportImagePreview");
        }

        /// <summary>
        /// 获取一个Image图片的ImageSource（2018年4月8日17:34:40）
        /// </summary>
        /// <param name="fileType">图片格式</param>
        /// <param name="isTransparency">图片是否为透明</param>
        /// <param name="dpi">每寸点数</param>
        /// <returns>生成的图片ImageSource</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ImageSource GetDiagramImage(ImageFileType fileType, bool isTransparency, double dpi) {
            ImageSource imageSource = null;
            // With no diagram this returns null before the busy state is set, leaving
            // CanExport2Image as it was.
            if (Diagram == null) return null;
            UIServices.SetBusyState();

            var memStream = new MemoryStream();
            try {
                BitmapEncoder bitmapEncoder;

                //根据不同的图片类型初始化不同的图片编码器
                switch (fileType) {
                    case ImageFileType.Png:
                        bitmapEncoder = new PngBitmapEncoder();
                        break;
                    case ImageFileType.Jpeg:
                        bitmapEncoder = new JpegBitmapEncoder();
                        break;
                    case ImageFileType.Tiff:
                        bitmapEncoder = new TiffBitmapEncoder();
                        break;
                    case ImageFileType.Bitmap:
                        bitmapEncoder = new BmpBitmapEncoder();
                        break;
                    // An unknown enum value falls back to PNG, so bitmapEncoder is assigned on
                    // every path.
                    default:
                        bitmapEncoder = new PngBitmapEncoder();
                        break;
                }

                //支持透明
                if (isTransparency) {
                    // The two branches differ only in the brush: null here, the diagram's
                    // Background in the other. Both pass the same empty Size and Thickness and the
                    // requested DPI.
                    Diagram.ExportToImage(memStream, bitmapEncoder, null, new Size(), null,
                                          new Thickness(), dpi);
                }
                else {
                    Diagram.ExportToImage(memStream, bitmapEncoder, null, new Size(),
                                          (Brush) Diagram.Background, new Thickness(), dpi);
                }

                // Rewinds the stream the export just wrote; otherwise the BitmapImage would start
                // reading at its end.
                memStream.Position = 0;

                //生成的图片源
                var bitmapImage = new BitmapImage();

                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memStream;
                // OnLoad makes EndInit read the whole stream into memory, which is why the stream
                // can be closed in the finally block without losing the image.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                // Freezing makes the bitmap read-only, which also lets it be used from threads
                // other than the one that created it.
                bitmapImage.Freeze();

                imageSource = bitmapImage;

                // A successful render sets the flag back to true after an earlier failure.
                CanExport2Image = true;
            }
            catch (Exception) {
                // Any exception from exporting or decoding is shown to the user with text taken
                // from the application resources, and imageSource stays null.
                var msg = Application.Current.Resources["str_msg_next"].ToString();
                MessageBox.Show(Application.Current.Resources["str_diagram_export2image_fail"].ToString(), msg,
                                MessageBoxButton.OK, MessageBoxImage.Asterisk);

                // Tells the dialog that no image could be produced with the current settings.
                CanExport2Image = false;
            }
            finally {
                memStream.Close();
            }

            return imageSource;
        }
        #endregion

        #region INotifyPropertyChanged成员

        /// <summary>
        /// 属性值改变事件（2018年4月8日17:10:59）
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 触发属性值改变事件（2018年4月8日17:11:08）
        /// </summary>
        /// <param name="propertyName">发生改变的属性名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged(string propertyName) {
            // Raises the event only when there are subscribers; the name passed must match the
            // property's name for bindings to update.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
