/*
 * Shows the supermatrices of the networks in an analytic network model and exports them from a
 * spreadsheet control. RebindData loads a list of networks into the view model and preselects the
 * first one. A list box selection clears the spreadsheet's four sheets and passes the chosen
 * network to the view model, which receives the spreadsheet control on load and whenever the
 * DataContext changes. Key and message handlers block editing, clipboard and file commands, so the
 * sheets can only be changed through the view model or saved with the three export buttons. IsBusy
 * brackets the longer steps and reports each change as a bubbling routed event.
 */
using AnpLib.DataStructure;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Telerik.Windows.Controls.Spreadsheet;
using Telerik.Windows.Controls.Spreadsheet.Dialogs;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.Controls.ViewModels;
using yaanp.UiUtilities;

namespace yaanp.Controls
{
    // Interaction logic for SupermatrixCtrl.xaml
    public partial class SupermatrixCtrl
    {
        /// <summary>
        /// Backing field for IsBusy; the setter raises an event on every assignment, even when the
        /// value does not change.
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Bubbles, so any ancestor element can react to busy changes without holding a reference
        /// to this control.
        /// </summary>
        public static readonly RoutedEvent BusyStateChangedEvent = EventManager.RegisterRoutedEvent("BusyStateChanged",
            RoutingStrategy.Bubble, typeof (RoutedPropertyChangedEventHandler<object>),
            typeof (SupermatrixCtrl));

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnBusyStateChanged(_isBusy);
            }
        }

        public event RoutedPropertyChangedEventHandler<object> BusyStateChanged
        {
            add { AddHandler(BusyStateChangedEvent, value); }
            remove { RemoveHandler(BusyStateChangedEvent, value); }
        }

        /// <summary>
        /// The old value is always reported as false, whatever the previous state was; only
        /// NewValue carries the real state.
        /// </summary>
        public void OnBusyStateChanged(bool isBusy)
        {
            var args = new RoutedPropertyChangedEventArgs<object>(false, isBusy, BusyStateChangedEvent);
            RaiseEvent(args);
        }

        private AnpModel _anpModel;

        /// <summary>
        /// Also pushed into the view model so that both stay in step; assumes the DataContext is a
        /// SupermatrixCtrlViewModel, and the cast throws otherwise.
        /// </summary>
        public AnpModel AnpModel
        {
            get { return _anpModel; }
            set
            {
                _anpModel = value;
                if (DataContext != null) ((SupermatrixCtrlViewModel)DataContext).AnpModel = _anpModel;
            }
        }

        public SupermatrixCtrl()
        {
            InitializeComponent();
            // Empty context menus replace the spreadsheet's default menus, so no right-click
            // commands are offered on the sheet tabs or cells.
            SpreadsheetMain.SheetSelectorContextMenu = new Telerik.Windows.Controls.RadContextMenu();
            SpreadsheetMain.WorksheetEditorContextMenu = new Telerik.Windows.Controls.RadContextMenu();

            SpreadsheetMain.PreviewKeyDown += SpreadsheetMainOnPreviewKeyDown;
            SpreadsheetMain.MessageShowing += SpreadsheetMainOnMessageShowing;
            SpreadsheetMain.PreviewKeyUp += SpreadsheetMainOnPreviewKeyUp;
            
            // Hides the add-sheet button, so users cannot add sheets to the workbook from the
            // sheet selector.
            Telerik.Windows.Controls.Spreadsheet.Controls.RadSpreadsheetSheetSelector.SetIsAddButtonVisible(SpreadsheetMain, false);
        }

        /// <summary>
        /// Marks the same keys as handled as the key-down handler, so the spreadsheet does not act
        /// on the release either. The Ctrl state is read from the live keyboard rather than from
        /// the event's modifiers.
        /// </summary>
        private void SpreadsheetMainOnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            var disable = false;
            // Ctrl with S, N, O, P, V, F or H is blocked, which covers the save, new, open, print,
            // paste, find and replace shortcuts; Delete is blocked with or without Ctrl.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (e.Key == Key.S) disable = true;
                if (e.Key == Key.N) disable = true;
                if (e.Key == Key.O) disable = true;
                if (e.Key == Key.P) disable = true;
                if (e.Key == Key.V) disable = true;
                if (e.Key == Key.F) disable = true;

                if (e.Key == Key.H)
                {
                    disable = true;
                }
            }
            if (e.Key == Key.Delete)
            {
                disable = true;
            }
            if (disable)
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Runs in the preview phase, so setting Handled stops the spreadsheet from ever running
        /// these shortcuts or clearing cells with Delete.
        /// </summary>
        private void SpreadsheetMainOnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var disable = false;

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (e.Key == Key.S) disable = true;
                if (e.Key == Key.N) disable = true;
                if (e.Key == Key.O) disable = true;
                if (e.Key == Key.P) disable = true;
                if (e.Key == Key.V) disable = true;
                if (e.Key == Key.F) disable = true;

                if (e.Key == Key.H)
                {
                    disable = true;
                }
            }
            if (e.Key == Key.Delete)
            {
                disable = true;
            }
            if (disable)
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Only these two notification types are suppressed; every other spreadsheet message is
        /// still shown.
        /// </summary>
        private void SpreadsheetMainOnMessageShowing(object sender, MessageShowingEventArgs e)
        {
            if (e.NotificationType == MessageBoxNotificationType.NoOverwrittenData ||
                e.NotificationType == MessageBoxNotificationType.ContentNotSavedToOriginalFormat)
            {
                e.IsHandled = true; // This will suppress the message boxes
            }
        }

        /// <summary>
        /// Does nothing until AnpModel is set. The list items are shared, but the
        /// ObservableCollection wrapping them is new on each call.
        /// </summary>
        public void RebindData(List<SuperMatricesOfNetwork> supermatrices)
        {
            if (AnpModel == null) return;
            if (DataContext != null)
            {
                if (!IsBusy) IsBusy = true;
                var vm = (SupermatrixCtrlViewModel)DataContext;
                vm.Supermatrices =
                    new ObservableCollection<SuperMatricesOfNetwork>(
                        supermatrices);
                // With an empty list nothing is selected, and any earlier selection stays recorded
                // in _currentSelectedNetwork.
                if (vm.Supermatrices.Count > 0)
                {
                    ListBoxSupermatrices.SelectedItem = vm.Supermatrices[0];
                }
                // IsBusy ends false even if it was already true when the method was entered.
                if (IsBusy) IsBusy = false;
            }
        }

        /// <summary>
        /// Remembered for the default names in the export dialogs; it is set before the DataContext
        /// check, so it is updated even when no view model is attached.
        /// </summary>
        private SuperMatricesOfNetwork _currentSelectedNetwork;

        private void ListBoxSupermatrices_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a selection that adds exactly one SuperMatricesOfNetwork is handled;
            // deselections and multi-item changes are ignored.
            if (e.AddedItems == null || e.AddedItems.Count != 1) return;
            if (!(e.AddedItems[0] is SuperMatricesOfNetwork)) return;

            var newCell = (SuperMatricesOfNetwork)e.AddedItems[0];
            _currentSelectedNetwork = newCell;

            if (DataContext == null) return;

            if (!IsBusy)
            {
                IsBusy = true;
            }

            var worksheets = SpreadsheetMain.Workbook.Worksheets;
            // The clearing only runs when the workbook has exactly four sheets; with any other
            // count, the view model gets the new selection on top of the old contents.
            if (worksheets.Count == 4)
            {
                // First "Unmerge" the used cells of every sheet, then clear them
                for (int i = 0; i < 4; i++)
                {
                    var ws = worksheets[i];
                    ws.Cells[ws.UsedCellRange].Unmerge();
                }

                for (int i = 0; i < 4; i++)
                {
                    var ws = worksheets[i];
                    // The range runs from the origin to the used counts, inclusive. For example, a
                    // used range of 10 rows by 5 columns starting at A1 clears rows 0 to 10 and
                    // columns 0 to 5.
                    var dest = ws.Cells[0, 0, ws.UsedCellRange.RowCount, ws.UsedCellRange.ColumnCount];
                    dest.ClearValue();
                    dest.ClearBorders();
                    dest.ClearStyleName();
                }
            }

            ((SupermatrixCtrlViewModel)DataContext).SelectedSupermatrix = newCell;

            if (IsBusy)
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Assigns the spreadsheet only if the view model has none yet, so an assignment already
        /// made on a DataContext change is kept.
        /// </summary>
        private void SupermatrixCtrl_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext != null && ((SupermatrixCtrlViewModel)DataContext).Spreadsheet == null)
            {
                ((SupermatrixCtrlViewModel)DataContext).Spreadsheet = SpreadsheetMain;
            }
        }

        /// <summary>
        /// Every new DataContext receives the spreadsheet control, because a view model that is
        /// swapped in has no other way to reach it.
        /// </summary>
        private void SupermatrixCtrl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext != null)
            {
                ((SupermatrixCtrlViewModel)DataContext).Spreadsheet = SpreadsheetMain;
            }
        }

        private void ButtonSaveXls_OnClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd;
            string suffix = "";
            var x = new SaveFileDialog();
            x.Filter = "Excel Workbook (*.xlsx)|*.xlsx";
            sfd = x;

            // A missing resource makes ToString throw; the exception is swallowed, so the file
            // name simply gets no suffix.
            try
            {
                suffix = "_" + Application.Current.Resources[Const.SupermatrixPath].ToString();
            }
            catch (Exception)
            {
            }

            if (_anpModel != null && _currentSelectedNetwork != null)
            {
                // Default name is goal, network and suffix joined by underscores, such as
                // Goal_Net1_suffix; without a model or a selection the dialog opens with no name.
                sfd.FileName = _anpModel.GoalText + "_" + _currentSelectedNetwork.NetworkName + suffix;

            }

            var dialogResult = sfd.ShowDialog();
            if (dialogResult == true)
            {
                string filename = sfd.FileName;
                // Protected sheets are unprotected before export, and this method does not protect
                // them again afterwards.
                foreach (var xx in SpreadsheetMain.Workbook.Worksheets)
                {
                    if (xx.IsProtected)
                    {
                        xx.Unprotect(Const.SupermatrixSpreadsheetProtectedPwd);
                    }

                }

                XlsxFormatProvider xlsxProvider = new XlsxFormatProvider();
                try
                {
                    // FileMode.Create overwrites an existing file. The whole workbook, with all
                    // its sheets, goes into one xlsx file.
                    using (Stream stream = new FileStream(filename, FileMode.Create))
                    {
                        UIServices.SetBusyState();
                        xlsxProvider.Export(SpreadsheetMain.Workbook, stream);
                    } // File will be closed here
                }
                catch (Exception error)
                {
                    var errorMessage =
                   Application.Current.Resources[Const.SupermatrixFileLoadedErrorMessage].ToString();
                    MessageBox.Show(Application.Current.Resources[Const.ErrorSavedResourceName].ToString() + ": " + filename, errorMessage, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    // Any failure while opening or writing the file shows an error box and skips
                    // the success alert.
                    return;
                }


              string caption = "Supermatrix saved!";
              string messageBoxText = Application.Current.Resources[Const.SupermatrixSavedResourceName].ToString() + filename;
              UiUtilities.UiUtilities.ShowDesktopAlert(caption, messageBoxText);


            }
        }

        private void ButtonSaveCsv_OnClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CSV | *.csv";
            if (_anpModel != null)
                if (_currentSelectedNetwork != null)
                {
                    // The active sheet's name is included because the CSV provider writes only the
                    // active worksheet, not the whole workbook.
                    sfd.FileName = _anpModel.GoalText + "_" +
                                   _currentSelectedNetwork.NetworkName + "_" +
                                   SpreadsheetMain.Workbook.ActiveWorksheet.Name;

                }
            var result = sfd.ShowDialog();
            if (result == true)
            {
                string filename = sfd.FileName;
                try
                {
                    CsvFormatProvider provider = new CsvFormatProvider();

                    using (Stream output = new FileStream(filename, FileMode.Create))
                    {
                        UIServices.SetBusyState();
                        provider.Export(SpreadsheetMain.Workbook, output);
                        
                    }
                   
                }
                catch (Exception error)
                {
                    var errorMessage =
                    Application.Current.Resources[Const.SupermatrixFileLoadedErrorMessage].ToString();
                    MessageBox.Show(Application.Current.Resources[Const.ErrorSavedResourceName].ToString() + ": " + filename, errorMessage, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    return;
                }

                string caption = "Supermatrix saved!";
                string messageBoxText = Application.Current.Resources[Const.SupermatrixSavedResourceName].ToString() + filename;
                UiUtilities.UiUtilities.ShowDesktopAlert(caption, messageBoxText);


            }
        }

        /// <summary>
        /// Same flow as the CSV export, but the TXT provider writes the active sheet as
        /// tab-separated text. The .csv filter entry only changes the extension, not the format.
        /// </summary>
        private void ButtonSaveTxt_OnClick_OnClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Text Documents(*.txt)|*.txt|Text Documents(*.csv)|*.csv|All Files | *.* ";
            if (_anpModel != null)
                if (_currentSelectedNetwork != null)
                {
                    sfd.FileName = _anpModel.GoalText + "_" + _currentSelectedNetwork.NetworkName + "_" + SpreadsheetMain.Workbook.ActiveWorksheet.Name;

                }
            var result = sfd.ShowDialog();
            if (result == true)
            {
                string filename = sfd.FileName;
                try
                {
                    TxtFormatProvider provider = new TxtFormatProvider();

                    using (Stream output = new FileStream(filename, FileMode.Create))
                    {
                        UIServices.SetBusyState();
                        provider.Export(SpreadsheetMain.Workbook, output);
                    }
                }
                catch (Exception error)
                {
                    var errorMessage = Application.Current.Resources[Const.SupermatrixFileLoadedErrorMessage].ToString();
                    MessageBox.Show(Application.Current.Resources[Const.ErrorSavedResourceName].ToString() + ": " + filename, errorMessage, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    return;
                }

                var caption = "Supermatrix saved!";
                string messageBoxText = Application.Current.Resources[Const.SupermatrixSavedResourceName].ToString() + filename;
                UiUtilities.UiUtilities.ShowDesktopAlert(caption, messageBoxText);



            }
        }

        private void SpreadsheetMain_OnActiveSheetChanged(object sender, EventArgs e)
        {

        }
    }
}
