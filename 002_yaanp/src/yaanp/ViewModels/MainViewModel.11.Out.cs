// Out of the build: ImportDataFromExcel of MainViewModel.11, moved unchanged: it starts StartImportXls (out, .16.Out.cs;
// the Excel reader GetFceInfoFromExcel is out for an FCE model API declared nowhere). Cut: importing FCE data from Excel files.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using Microsoft.Win32;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using MessageBox = System.Windows.MessageBox;
using Fce.Common;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public void ImportDataFromExcel()
        {
            if (Dirty)
            {
                string caption = Application.Current.Resources["LanguageResources.MainView_Import_SaveChanges_Caption"].ToString();
                string text = Application.Current.Resources["LanguageResources.MainView_Import_SaveChanges_Text"].ToString();
                MessageBoxResult result = MessageBox.Show(_mainViewWindow, text, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                // Cancel abandons the import. No imports without saving and discards the unsaved
                // changes. Yes saves first and then imports.
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
                if (result == MessageBoxResult.Yes)
                {
                    Save();
                }
            }

            // This is cleared before the file dialog opens, so it stays null even if the user
            // cancels.
            _currentLevelTypes = null;
            string filterText = Application.Current.Resources["LanguageResources.MainView_ImportDataFromExcel_FilterText"].ToString();
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = filterText + "|*.xls;*.xlsx";
            dialog.Multiselect = true;
            dialog.Title = Application.Current.Resources["LanguageResources.MainView_ImportDataFromExcel_DialogTitle"].ToString();
            if (dialog.ShowDialog((Window)_model.MainView) != true)
            {
                return;
            }

            // Several files can be chosen, and they are all queued for one import run.
            _filenamesOfToImport = new List<string>(dialog.FileNames);
            StartImportXls();
        }

    }
}
