/*
 * Code-behind for a dialog that exports a RadDiagram to an image file. Diagram and HighDpi forward
 * their values into the WindowDiagramExportSettingViewModel held in DataContext only if
 * DataContext is already set, so DataContext must be assigned before them. The export button reads
 * the view model's format index, background index and DPI, applies a DPI gate, then hands off to
 * ExportToImage. ExportToImage asks for a path, writes the file, shows a toast and closes the
 * window with a true result.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using dorsarix.FunctionDialogs.ViewModels;
using dorsarix.UiUtilities;
using CbLanguage = dorsarix.UiUtilities.CbLanguage;

namespace dorsarix.FunctionDialogs
{
    /// <summary>
    /// WindowDiagramExportSetting.xaml 的交互逻辑
    /// </summary>
    public partial class WindowDiagramExportSetting
    {
        /// <summary>
        /// Picks the localized suffix that ExportToImage adds to the suggested file name; any value
        /// outside the named cases gets the FCMap suffix.
        /// </summary>
        public DiagramType DiagramType2Export;

        public WindowDiagramExportSetting()
        {
            InitializeComponent();
            // With both names empty the suggested file name is just "-" followed by the chart
            // suffix.
            NetworkName = "";
            CurrentDocumentName = "";
        }

        private bool _highDpi;
        
        /// <summary>
        /// True writes 300 to the view model's DPI and false writes 96; with a null DataContext
        /// only the flag is stored. The flag also decides whether the export button applies its DPI
        /// limit.
        /// </summary>
        public bool HighDpi
        {
            get { return _highDpi; }
            set
            {
                _highDpi = value;

                if (this.DataContext == null)
                    return;

                if (value)
                {
                    ((WindowDiagramExportSettingViewModel)this.DataContext).Export2ImageDpiValue = 300;
                }
                else
                {
                    ((WindowDiagramExportSettingViewModel)this.DataContext).Export2ImageDpiValue = 96;
                }

            }
        }
        private RadDiagram _diagram;
        /// <summary>
        /// The setter hands the diagram to the view model, while ExportToImage renders whatever
        /// this getter returns.
        /// </summary>
        public RadDiagram Diagram
        {
            get
            {
                return _diagram;
            }
            set {
                _diagram = value;
                if(this.DataContext != null)
                {
                    ((WindowDiagramExportSettingViewModel)this.DataContext).Diagram = _diagram;
                }
                
            }
        }
        /// <summary>
        /// 当前文档 名称
        /// </summary>
        public string CurrentDocumentName { get; set; }

        /// <summary>
        /// 当前网络名称
        /// </summary>
        public string NetworkName { get; set; }


        private void ButtonExport_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.DataContext == null)
                return;

            var vm = (WindowDiagramExportSettingViewModel)this.DataContext;

            ImageFileType fileType;
            // Format index mapping: 0 PNG, 1 JPEG, 2 TIFF, 3 BMP, and any other index falls back
            // to PNG.
            switch (vm.Export2ImageTypeIndex)
            {
                case 0:
                    fileType = ImageFileType.Png;
                    break;
                case 1:
                    fileType = ImageFileType.Jpeg;
                    break;
                case 2:
                    fileType = ImageFileType.Tiff;
                    break;
                case 3:
                    fileType = ImageFileType.Bitmap;
                    break;
                default:
                    fileType = ImageFileType.Png;
                    break;
            }

            bool isTransparency;
            // Background index 0 exports without a background brush; any other index paints the
            // diagram's own Background.
            if (vm.Export2ImageBackgroundSelectedIndex == 0)
            {
                isTransparency = true;
            }
            else
            {
                isTransparency = false;
            }

            // When HighDpi is false and the DPI is above Const.NoProDpiofExportImage, nothing is
            // exported. WindowProfessional is shown, the URL opens only if that dialog returns
            // true, and the DPI is reset to 96, so the user has to click export again.
            if (!HighDpi && vm.Export2ImageDpiValue > Const.NoProDpiofExportImage)
            {
                var win = new WindowProfessional(1);
                win.Owner = this;
                if (win.ShowDialog() == true)
                {
                    UrlAccess.VisitUrl(CbLanguage.Visit_web_or_software_to_get_professional_ver);
                }
                vm.Export2ImageDpiValue = 96;
                return;
            }


            ExportToImage(Diagram, fileType, isTransparency, vm.Export2ImageDpiValue);


        }

        /// <summary>
        /// Chooses the encoder together with its matching extension and filter, builds a suggested
        /// name, then shows the save dialog; if the user cancels, nothing is written.
        /// </summary>
        private void ExportToImage(RadDiagram diagram, ImageFileType fileType, bool isTransparency, double dpi)
        {
            // Create SaveFileDialog 
            SaveFileDialog dlg = new SaveFileDialog();

            BitmapEncoder encoder;

            switch (fileType)
            {
                case ImageFileType.Png:
                    encoder = new PngBitmapEncoder();
                    dlg.DefaultExt = ".png";
                    dlg.Filter = CbLanguage.Png_Image;
                    break;
                case ImageFileType.Tiff:
                    encoder = new TiffBitmapEncoder();
                    dlg.DefaultExt = ".tiff";
                    dlg.Filter = CbLanguage.Tiff_Image;
                    break;
                case ImageFileType.Jpeg:
                    encoder = new JpegBitmapEncoder();
                    dlg.DefaultExt = ".jpg";
                    dlg.Filter = CbLanguage.Jpeg_Image;
                    break;
                case ImageFileType.Bitmap:
                    encoder = new BmpBitmapEncoder();
                    dlg.DefaultExt = ".bmp";
                    dlg.Filter = CbLanguage.Bitmap_Image;
                    break;
                default:
                    encoder = new PngBitmapEncoder();
                    dlg.DefaultExt = ".png";
                    dlg.Filter = CbLanguage.Png_Image;
                    break;
            }

            string newFileName;
            // GetFileNameWithoutExtension removes both the folder and the extension, so "plan.xml"
            // yields "plan" and a suggestion such as "plan-<chart suffix>".
            if (CurrentDocumentName == null)
            {
                newFileName = "";
            }
            else
            {
                newFileName = Path.GetFileNameWithoutExtension(CurrentDocumentName);
            }

            DiagramType type;
            type = DiagramType2Export;

            switch (type)
            {
                case DiagramType.Control:
                    dlg.FileName = $"{newFileName}-{CbLanguage.Control_Chart}";
                    break;
                case DiagramType.WeightDistributionControl:
                    dlg.FileName = $"{newFileName}-{CbLanguage.WeightDistributionControl_Chart}";
                    break;
                case DiagramType.WeightDistributionNetwork:
                    // For this case the suggested name also includes NetworkName after the chart
                    // suffix.
                    dlg.FileName = $"{newFileName}-{CbLanguage.WeightDistributionNetwork_Chart}({NetworkName}";
                    break;
                case DiagramType.Network:
                default:
                    dlg.FileName = $"{newFileName}-{CbLanguage.FCMap_Chart}";
                    break;
            }

            

            // Show save file dialog box
            var result = dlg.ShowDialog();

            // Process save file dialog box results 
            if (result == true)
            {
                try
                {
                    // Save document 
                    string fileName = dlg.FileName.Trim();


                    // FileMode.Create overwrites an existing file, and the using block disposes
                    // the stream even when Close runs inside it.
                    using (var outputFile = File.Open(fileName, FileMode.Create))
                    {

                        if (isTransparency)
                        {
                            // The busy state is set immediately before the render call in both
                            // branches.
                            UIServices.SetBusyState();

                            diagram.ExportToImage(outputFile, encoder, dpi: dpi);
                        }
                        else
                        {
                            UIServices.SetBusyState();
                            // Takes Background from the Diagram property rather than from the
                            // parameter; the button handler passes the same object for both.
                            diagram.ExportToImage(outputFile, encoder, backgroundBrush: Diagram.Background, dpi: dpi);
                        }

                        // The toast is shown and the window closes with a true result only after
                        // the export call returns; a failure anywhere in the block leaves the
                        // dialog open and shows the error.
                        var msg = (Application.Current.Resources["Message_Export_Successful_Saved_At_Path"].ToString())
                                  + fileName;
                        UiUtilities.UiUtilities.ShowDesktopAlert((Application.Current.Resources["Toast_Export_Successful"]).ToString(), msg);
                        DialogResult = true;
                        this.Close();
                    }


                }
                catch (Exception ex)
                {
                    // Any failure, whether opening the file, encoding or showing the toast, ends
                    // up here; the window stays open so the user can try again.
                    MessageBox.Show(this, ex.Message);
                }
            }
        }


        private void WindowDiagramExportSetting_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            
           
        }


        private void WindowDiagramExportSetting_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Sizes the inner grid from the window with fixed margins, so an 800 by 600 window
            // gives a 764 by 484 grid.
            this.GridExportImageInner.Width = this.Width - 36;
            this.GridExportImageInner.Height = this.Height - 116;

            // The preview is refreshed only if a view model is present when the window loads.
            if(this.DataContext != null)
            {
                var vm = (WindowDiagramExportSettingViewModel)DataContext;
                vm.RefreshExportImagePreview();
            }
        }




    }
}
