using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using yaanp.ViewModels;

namespace yaanp.Views
{
    /// <summary>
    /// Kept out of the build: the main window's calls of MainViewModel.OpenInner and MainViewModel.Save, which are out
    /// (MainViewModel.53.Out.cs and the whole of MainViewModel.54: MainModel has no open or save; they call MainModel.OpenAnp,
    /// ModelToolIO.Save and others that nothing declares). Moved here unchanged: the command-line open at the end of
    /// RadRibbonWindow_DataContextChanged (MainView.2) with its timer tick, the file-drop handler DiagramMain_OnDrop
    /// (MainView.5; MainView.xaml's Drop join dropped with it) and the Ctrl+S statement of RadRibbonWindow_PreviewKeyUp
    /// (MainView.4). Cuts: opening a model given on the command line or dropped on the diagram, saving by Ctrl+S.
    /// Also MainView.7's SaveModel helper (calls Save; nothing calls it), and the Ctrl+I statement (as ImportOnCtrlI):
    /// MainViewModel.Import is declared nowhere, and the view model's imports (ImportDataFromExcel, ImportDataFromWjx,
    /// ImportSurvey) are out (foreign Excel reader, Save, the hidden-string decoder).
    /// </summary>
    public partial class MainView
    {
        private void StartOpenCmdParaFile()
        {
            // Element 0 is the executable path, so a file to open appears only from index 1.
            string[] cmdParas = Environment.GetCommandLineArgs();
            if (cmdParas.Length > 1)
            {
                string cmdParaFilename = cmdParas[1];
                // Set for any first argument, even one that is not an .anp file and is never
                // opened.
                _isOpenFileByCmdParas = true;
                // Lower-casing makes ".ANP" match too. A name without an extension gives an empty
                // extension and is skipped.
                if (Path.GetExtension(cmdParaFilename).ToLower() == ".anp")
                {
                    // The file is opened from a timer tick after Const.OpenCmdParaFileTimer
                    // seconds, not inside this handler. That way the rest of this setup finishes
                    // first.
                    _delayOpenFileTimer = new DispatcherTimer();
                    _delayOpenFileTimer.Tick += OpenCmdParaFileTimerOnTick;
                    _delayOpenFilename = cmdParaFilename;
                    _delayOpenFileTimer.Interval = new TimeSpan(0, 0, Const.OpenCmdParaFileTimer);
                    _delayOpenFileTimer.Start();
                }
            }
        }

        /// <summary>
        /// Meant to fire once: after opening the file it stops the timer and drops it. Exceptions
        /// are swallowed so a failed open does not end startup.
        /// </summary>
        private void OpenCmdParaFileTimerOnTick(object sender, EventArgs e)
        {
            try
            {
                if (_delayOpenFilename != null)
                {
                    var viewModel = (MainViewModel) DataContext;
                    viewModel.OpenInner(_delayOpenFilename, false, false);
                }

                if (_delayOpenFileTimer != null)
                {
                    _delayOpenFileTimer.Stop();
                    _delayOpenFileTimer = null;
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// The DiagramMain_ OnDrop event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void DiagramMain_OnDrop(object sender, DragEventArgs e)
        {
            string filePath;

            // Only a file drop is handled; other data yields null here and the drop is ignored.
            var dragdropData = e.Data.GetData(DataFormats.FileDrop) as Array;
            if (dragdropData == null)
            {
                filePath = null;
            }
            else
            {
                // Only the first dropped file is opened; any further files in the same drop are
                // ignored.
                filePath = dragdropData.GetValue(0).ToString();
            }

            if (filePath != null)
            {
                // The extension is lower-cased before comparing, so "MODEL.YAANP"-style names
                // still match; any other file type is silently ignored.
                if (Path.GetExtension(filePath).ToLower() != Publics.YaanpExtension)
                {
                    return;
                }

                ((MainViewModel)DataContext).OpenInner(filePath, false, false);
            }
        }

        private void SaveOnCtrlS(bool ctrl, KeyEventArgs e)
        {
                // Save runs only when the view model allows it. Open, new and import below have no
                // such guard.
                if (ctrl && e.Key == Key.S && ((MainViewModel)this.DataContext).CanSave) // save
                {
                    ((MainViewModel)this.DataContext).Save();
                }
        }

        private void ImportOnCtrlI(bool ctrl, KeyEventArgs e)
        {
                if (ctrl && e.Key == Key.I) // import
                {
                    ((MainViewModel)this.DataContext).Import();
                }
        }

        internal static void SaveModel(object model) {
            ((MainViewModel)model).Save();
        }
    }
}
