/*
 * Drives a WPF dialog that saves a RadDiagram as an image file. The host sets Diagram,
 * DiagramType2Export, CurrentDocumentName, NetworkName and HighDpi. Diagram and HighDpi pass their
 * values to the view model only when DataContext is already set, so the view model should be
 * assigned first. On export, the view model's type index, background choice and DPI are read, and
 * a DPI above the limit is refused when HighDpi is off. ExportToImage then asks for a path and
 * writes the image through DiagramImageExportHelper, while the loaded handler sizes the preview
 * grid and renders the first preview.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Helper;
using yaanp.UiUtilities;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Window interaction logic for WindowDiagramExportSetting.xaml
    /// </summary>
    public partial class WindowDiagramExportSetting : Window
    {
        /// <summary>
        /// Picks the suffix added to the suggested file name in ExportToImage; any value without
        /// its own case gets "_Network".
        /// </summary>
        public DiagramType DiagramType2Export;

        private bool _highDpi;

        private RadDiagram _diagram;

        public WindowDiagramExportSetting()
        {
            InitializeComponent();
            // Empty rather than null, so ExportToImage takes the GetFileNameWithoutExtension
            // branch unless a caller later assigns null.
            CurrentDocumentName = "";
            NetworkName = "";
        }

        /// <summary>
        /// Setting this also resets the view model's DPI to 96 when off and 192, twice that, when
        /// on. With no DataContext only the field changes, and the DPI is not updated later when a
        /// DataContext arrives.
        /// </summary>
        public bool HighDpi
        {
            get { return _highDpi; }
            set
            {
                _highDpi = value;
                if (DataContext == null)
                {
                    return;
                }
                if (_highDpi == false)
                {
                    ((WindowDiagramExportSettingViewModel)DataContext).Export2ImageDpiValue = 96;
                }
                else
                {
                    ((WindowDiagramExportSettingViewModel)DataContext).Export2ImageDpiValue = 192;
                }
            }
        }

        /// <summary>
        /// The field is kept even without a view model, and it is what ButtonExport_OnClick
        /// exports.
        /// </summary>
        public RadDiagram Diagram
        {
            get { return _diagram; }
            set
            {
                _diagram = value;
                if (DataContext != null)
                {
                    ((WindowDiagramExportSettingViewModel)DataContext).Diagram = _diagram;
                }
            }
        }

        public string CurrentDocumentName { get; set; }

        public string NetworkName { get; set; }

        private void ButtonExport_OnClick(object sender, RoutedEventArgs e)
        {
            WindowDiagramExportSettingViewModel viewModel = (WindowDiagramExportSettingViewModel)DataContext;
            WindowProfessional dlg;
            ImageFileType fileType;
            bool isTransparency;
            if (DataContext == null)
            {
                return;
            }
            // Without HighDpi, a DPI above Const.NoProDpiofExportImage opens WindowProfessional.
            // Whatever the answer, the DPI goes back to 96 and nothing is exported, so the user
            // has to click export again.
            if (!HighDpi && viewModel.Export2ImageDpiValue > Const.NoProDpiofExportImage)
            {
                dlg = new WindowProfessional(WindowProfessional.ProTips.ExportImageDpi);
                dlg.Owner = this;
                if (dlg.ShowDialog() == true)
                {
                    UrlAccess.VisitUrl("https://www.product.example/purchase");
                }
                viewModel.Export2ImageDpiValue = 96;
                return;
            }
            // Index order in the type list is 0 PNG, 1 JPEG, 2 TIFF, 3 BMP; any other index falls
            // back to PNG.
            var type = viewModel.Export2ImageTypeIndex;
            switch (type)
            {
                case 3:
                    fileType = ImageFileType.Bitmap;
                    break;
                case 0:
                    fileType = ImageFileType.Png;
                    break;
                case 1:
                    fileType = ImageFileType.Jpeg;
                    break;
                case 2:
                    fileType = ImageFileType.Tiff;
                    break;
                default:
                    fileType = ImageFileType.Png;
                    break;
            }
            // Background index 0 counts as transparent; any other index exports with the diagram's
            // Background.
            isTransparency = viewModel.Export2ImageBackgroundSelectedIndex == 0;
            ExportToImage(Diagram, fileType, isTransparency, viewModel.Export2ImageDpiValue);
        }

        private void ExportToImage(RadDiagram diagram, ImageFileType fileType, bool isTransparency, double dpi)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            string fileName;
            BitmapEncoder encoder;

            // Each case sets the encoder, default extension and filter together, so the dialog's
            // filter matches the encoder that writes the file.
            switch (fileType)
            {
                case ImageFileType.Bitmap:
                    encoder = new BmpBitmapEncoder();
                    dlg.DefaultExt = ".bmp";
                    dlg.Filter = "Bitmap Image (*.bmp)|*.bmp";
                    break;
                case ImageFileType.Jpeg:
                    encoder = new JpegBitmapEncoder();
                    dlg.DefaultExt = ".jpg";
                    dlg.Filter = "JPEG Image (*.jpg)|*.jpg";
                    break;
                case ImageFileType.Tiff:
                    encoder = new TiffBitmapEncoder();
                    dlg.DefaultExt = ".tif";
                    dlg.Filter = "TIFF Image (*.tif)|*.tif";
                    break;
                case ImageFileType.Png:
                default:
                    encoder = new PngBitmapEncoder();
                    dlg.DefaultExt = ".png";
                    dlg.Filter = "PNG Image (*.png)|*.png";
                    break;
            }

            // Only null gets an empty base name; for example "plan.xyz" yields "plan", so a
            // Network export suggests "plan_Network".
            switch (CurrentDocumentName)
            {
                case null:
                    fileName = "";
                    break;
                default:
                    fileName = Path.GetFileNameWithoutExtension(CurrentDocumentName);
                    break;
            }
            switch (DiagramType2Export)
            {
                case DiagramType.Network:
                    dlg.FileName = fileName + "_Network";
                    break;
                case DiagramType.WeightDistributionNetwork:
                    // NetworkName defaults to empty, which gives "plan_WeightDistribution_" when
                    // the host never sets it.
                    dlg.FileName = fileName + "_WeightDistribution_" + NetworkName;
                    break;
                case DiagramType.Control:
                    dlg.FileName = fileName + "_Control";
                    break;
                case DiagramType.WeightDistributionControl:
                    dlg.FileName = fileName + "_WeightDistributionControl";
                    break;
                default:
                    dlg.FileName = fileName + "_Network";
                    break;
            }

            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // Trim removes leading and trailing whitespace from the chosen path before the
                // file is opened.
                string filePath = dlg.FileName.Trim();
                // Save document
                try
                {
                    // FileMode.Create overwrites an existing file or creates a new one, so an
                    // earlier export at the same path is replaced.
                    using (var stream = File.Open(filePath, FileMode.Create))
                    {
                        if (isTransparency)
                        {
                            UIServices.SetBusyState();
                            // The only difference from the other branch is the background
                            // argument, which is null here and the Diagram property's Background
                            // there.
                            DiagramImageExportHelper.ExportToImage(diagram, stream, encoder, null, null, 1, dpi);
                        }
                        else
                        {
                            UIServices.SetBusyState();
                            DiagramImageExportHelper.ExportToImage(diagram, stream, encoder, null, Diagram.Background, 1, dpi);
                        }
                        // The success message comes from application resources, with the saved
                        // path appended to the alert text.
                        UiUtilities.UiUtilities.ShowDesktopAlert(
                           ((ResourceDictionary)Application.Current.Resources)["LocalSuccess"].ToString(),
                           ((ResourceDictionary)Application.Current.Resources)["LocalAlertExportSuccess"].ToString() + filePath);
                        // The window closes with a true result only after a successful write. Any
                        // exception leaves it open and shows the error message.
                        DialogResult = true;
                        Close();
                    }
                }
                catch (Exception ex)
                {
                    // The using block has already disposed the stream before this runs, so a
                    // failed write does not leave the file handle open.
                    MessageBox.Show(this, ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void WindowDiagramExportSetting_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Sizes the inner preview grid as the window size minus fixed margins, so an 800 by 600
        /// window gives 764 by 484, then renders the preview. DataContext must already be a view
        /// model when the window loads.
        /// </summary>
        private void WindowDiagramExportSetting_OnLoaded(object sender, RoutedEventArgs e)
        {
            GridExportImageInner.Width = Width - 36;
            GridExportImageInner.Height = Height - 116;
            ((WindowDiagramExportSettingViewModel)DataContext).RefreshExportImagePreview();
        }

        /// <summary>
        /// Joins the action and subject resource strings with Const.ConstSpace, uses the wait text
        /// as the title, and refreshes only when the user answers Yes.
        /// </summary>
        private void ButtonRefreshPreview_OnClick(object sender, RoutedEventArgs e)
        {
            string actionTip = ((ResourceDictionary)Application.Current.Resources)["PleaseWait"].ToString();
            var action = ((ResourceDictionary)Application.Current.Resources)["ActionDiagramExportRefreshPreview"].ToString();
            var expThing = ((ResourceDictionary)Application.Current.Resources)["ExpDiagram"].ToString();
            string question = action + Const.ConstSpace + expThing;
            if (MessageBox.Show(this, question, actionTip, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                ((WindowDiagramExportSettingViewModel)DataContext).RefreshExportImagePreview();
            }
        }
    }
}
