/*
 * Renders diagrams into spreadsheet worksheets and starts full report exports for the result chart
 * control, and also opens a help page. InsertImageToWorksheet takes either a supplied diagram or
 * reloads the shared Diagram4Report from a serialized string. It writes a PNG to the shared path
 * Project.Instance.ImageFileName, reads that file back into a FloatingImage, scales the image down
 * if it is wide, places it on the worksheet and deletes the file. ExportFullReport asks for a
 * target file, stores the name and type in fields, unprotects the active worksheet and then calls
 * StartGenFullData, which reads those fields.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using Telerik.Windows.Media.Imaging;
using yaanp.Helper;

#pragma warning disable 1591

namespace yaanp.Controls
{
    /// <summary>
    /// Interaction logic for ResultChartCtrl.xaml
    /// </summary>
    public partial class ResultChartCtrl
    {


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonGroupConsistenceHelp_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure to launch the help link is caught and shown in a message box, so it
                // never escapes the click handler.
                Process.Start(new ProcessStartInfo(Urls.GroupConsistentComment));
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Unable to open the help page.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Returns the placed image's width and height after scaling, or (-1,-1) when the diagram
        /// can't be loaded or exported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Windows.Size InsertImageToWorksheet(Worksheet worksheet,
            bool isCtrlLayer, string diagramString, Telerik.Windows.Controls.RadDiagram diagram, 
            int row2Insert, int column2Insert, double dpi)
        {

            #region local
            string exportFileName;
            FloatingImage image;
            #endregion

            Telerik.Windows.Controls.RadDiagram localDiagram = null;
            if (diagram != null)
            {
                localDiagram = diagram;
            }
            else
            {
                try
                {
                    // With no diagram passed in, the shared Diagram4Report control is reused and
                    // loaded from diagramString. BeginInit and EndInit bracket the load so it
                    // counts as a single initialization.
                    localDiagram = Diagram4Report;
                    localDiagram.BeginInit();
                    YAANP.Util.Diagram.DocumentManager.Load(localDiagram, diagramString);
                    localDiagram.EndInit();
                }
                catch (Exception exp)
                {
                    System.Windows.MessageBox.Show("Load error. " + exp.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return new Size(-1, -1);
                }
            }

            // Cluster-to-cluster connections are added and shown only for diagrams that are not
            // the control layer, so that they appear in the exported image.
            if (!isCtrlLayer)
            {
                AddConnectionsBetweenClusters(localDiagram);
                ShowOrHideC2CConnections(localDiagram, true, true);
            }

            // The temporary PNG path comes from the project singleton, and the file is deleted
            // once its bytes are read.
            exportFileName = Project.Instance.ImageFileName;

            try
            {
                // Create truncates a leftover file at this path, so no trailing bytes of an older
                // image remain after the new PNG.
                using (var fs = new FileStream(exportFileName, FileMode.Create))
                {
                    localDiagram.ExportToImage(fs, new System.Windows.Media.Imaging.PngBitmapEncoder(), 
                        null, new Size(), new System.Windows.Media.SolidColorBrush(BkgroundOfDiagram), new Thickness(), dpi);
                }
            }
            catch (Exception exp)
            {
                System.Windows.MessageBox.Show("Export error. " + exp.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return new Size(-1,-1);
            }

            // The image is anchored at the given cell with zero offsets.
            image = new FloatingImage(worksheet, new CellIndex(row2Insert, column2Insert), 0, 0);

            try
            {
                using (FileStream imageFile = new FileStream(exportFileName, FileMode.Open))
                {
                    image.ImageSource = new Telerik.Windows.Documents.Media.ImageSource(imageFile, "png");
                }

                // Both dimensions are divided by the same factor, so the aspect ratio is kept. For
                // example, width 2400 becomes 1200, width 1800 becomes 1200 and width 1200 becomes
                // 960. A width of 1000 or less is left unchanged.
                if (image.Width > 2000)
                {
                    image.Width = image.Width / 2;
                    image.Height = image.Height / 2;
                }
                else if (image.Width > 1500)
                {
                    image.Width = image.Width / 1.5;
                    image.Height = image.Height / 1.5;
                }
                else if (image.Width > 1000)
                {
                    image.Width = image.Width / 1.25;
                    image.Height = image.Height / 1.25;
                }
            }
            catch (Exception e)
            {
                // An insertion failure only warns, and the code carries on. The shape is added
                // below only if both of its dimensions are positive.
                System.Windows.MessageBox.Show("Inserting error. " + e.Message, "Warning", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            if (image.Height > 0 && image.Width > 0)
            {
                worksheet.Shapes.Add(image);
            }

            try
            {
                // A failed delete is ignored, so the caller still receives the image size.
                File.Delete(exportFileName);
            }
            catch(Exception e)
            {
                ;
                //不处理
            }

            // (0,0) is returned only when both dimensions are negative. In every other case the
            // image's current size is returned.
            if (image.Height < 0 && image.Width < 0)
            {
                return new Size(0, 0);
            }

            return new Size(image.Width, image.Height);
        }

        /// <summary>
        /// report type should include "Spreadsheet", "PDF"
        /// </summary>
        /// <param name="reportFileType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExportFullReport(int reportFileType)
        {
            #region local
            string selectedData;
            SaveFileDialog saveFileDialog;
            string reportFilename;
            bool? result;
            #endregion

            // The types are the export worker's (WorkerFullDataExportDoWork): 2 PDF, 3 CSV, 4 text;
            // any unknown type falls back to xlsx.
            switch (reportFileType)
            {
                case 1:
                    selectedData = "*.xlsx";
                    break;
                case 2:
                    selectedData = "*.pdf";
                    break;
                case 3:
                    selectedData = "*.csv";
                    break;
                case 4:
                    selectedData = "*.txt";
                    break;
                default:
                    selectedData = "*.xlsx";
                    break;
            }

            // A file dialog's filter pairs a description with the pattern.
            saveFileDialog = new SaveFileDialog()
            {
                Filter = selectedData + "|" + selectedData,
            };

            // The suggested name is the current document's bare name plus "_Report". For example,
            // "Plan.dat" becomes "Plan_Report".
            if (_currentDocumentName != null)
            {
                saveFileDialog.FileName = Path.GetFileNameWithoutExtension(_currentDocumentName) + "_Report";
            }
            else
            {
                saveFileDialog.FileName = "Report";
            }

            result = saveFileDialog.ShowDialog();

            // A null result (dialog closed) or false (cancelled) returns before any field is
            // changed.
            if (result != true)
            {
                return;
            }

            reportFilename = saveFileDialog.FileName;

            _currentExportFileName = reportFilename;

            _currentWorkbook = SpreadsheetAllData.Workbook;
            _currentWorksheet = SpreadsheetAllData.Workbook.ActiveWorksheet;
            // A protected active sheet is unlocked with the constant password so that the
            // generation step can write to it.
            if (_currentWorksheet != null && _currentWorksheet.IsProtected)
            {
                _currentWorksheet.Unprotect(Const.SupermatrixSpreadsheetProtectedPwd);
            }

            // These fields carry the request into StartGenFullData, so they must be set before it
            // is called.
            _isExportReport = true;
            _filenameExportReport = reportFilename;
            _filetypeExportReport = reportFileType;

            StartGenFullData();
        }
    }
}
