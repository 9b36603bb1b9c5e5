// Out of the build: ImportDataFromExcel and ImportDataFromWjx of MainViewModel.11, moved unchanged.
// ImportDataFromExcel starts StartImportXls (out, .16.Out.cs; the Excel reader GetFceInfoFromExcel is out for an FCE model API
// declared nowhere). ImportDataFromWjx first offers to save unsaved changes through Save(), which is out (001 MainViewModel.54 and
// its 002 twin .27 save through another program's model tools, declared nowhere). Cut: importing FCE data from Excel and WJX files.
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

        public void ImportDataFromWjx()
        {
            if (Dirty)
            {
                string caption = Application.Current.Resources["LanguageResources.MainView_Import_SaveChanges_Caption"].ToString();
                string text = Application.Current.Resources["LanguageResources.MainView_Import_SaveChanges_Text"].ToString();
                MessageBoxResult result = MessageBox.Show(_mainViewWindow, text, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
                if (result == MessageBoxResult.Yes)
                {
                    Save();
                }
            }

            // This is cleared before the dialog opens, so a cancelled import still leaves it null.
            _currentLevelTypes = null;
            WindowImportWjx window = new WindowImportWjx(ColorOfAccentBrush);
            window.Owner = _mainViewWindow;
            if (window.ShowDialog() != true)
            {
                return;
            }

            // The dialog's results are copied into fields because the import step reads them from
            // there, not from the window.
            _filenameOfToImport = window.FileName;
            _fceModelTemplate = window.FceModelTemplate;
            _isSingleTestee = window.IsSingleTestee;
            _singleTesteeName = window.SingleTesteeName;
            StartImportWjx();
        }
    }
}
