using System;
using System.IO;

namespace yaanp.ViewModels
{
    /// <summary>
    /// Helpers of the 002 MainViewModel pieces (.15): a localized text by its key (the application resources,
    /// as the other FCE pieces read them), and the temporary picture file a diagram is exported to before it
    /// is put into a worksheet (written as PNG there).
    /// </summary>
    internal static class ViewModelHelper
    {
        internal static object GetLocalizedString(string key)
        {
            return yaanp.Utilities.CultureOperator.GetString(key);
        }

        internal static string GetTempDiagramPicFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
        }

        /// <summary>
        /// A new temporary workbook file for the FCE full data sheet (002 MainViewModel.15, GenFullDataViewNew).
        /// </summary>
        internal static string GetTempXlsx4FceRasterWorksheet()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
        }
    }
}
