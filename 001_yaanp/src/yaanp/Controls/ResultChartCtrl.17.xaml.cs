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
            // Process.Start throws when no handler can open the URL, so the user gets a message
            // box instead of a crash.
            try
            {
                Process.Start(new ProcessStartInfo(Urls.GroupConsistentComment));
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Unable to open the help page.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
