/*
 * Saves the current diagram model to a file and imports an AHP file into it. Save and SaveAs run
 * the same sequence: leave any sort-index edit or diagram review mode, refuse to save when the
 * network diagram or the ANP model diagram is missing, and for ANP projects require at least two
 * container or node shapes. They then back up, write the file, and update the dirty flags,
 * document name, recent files and status bar. ImportAhpInner offers to save unsaved changes, picks
 * a file if none is given, loads it with backups paused, then reinitialises tools and starts a
 * timer for the outline. Exceptions raised while writing or importing are shown in a message box
 * with message and stack trace instead of being rethrown.
 */
using AnpLib.Common;
using Caliburn.Micro;
using Newtonsoft.Json;
using Telerik.Windows.Diagrams.Core;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using yaanp.Models;
using yaanp.Views;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Common.Settings;
using Microsoft.Win32;
using MessageBox = System.Windows.MessageBox;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Telerik.Windows.Controls.Docking;
using System.Management;
using ImageSource = System.Windows.Media.ImageSource;
using MessageBoxImage = System.Windows.MessageBoxImage;
using System.Windows.Threading;
using Resources = yaanp.Properties.Resources;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region command method
        /// <summary>
        /// Writes to CurrentDocumentName, or asks for a path first when the document still carries
        /// the localized default name. It returns without writing when the user cancels, when a
        /// diagram is missing, or when an ANP model has fewer than two networks.
        /// </summary>
        public void Save()
        {
            string filePathname;
            int networkCount = 0;

            // Edit and review modes are switched off through their properties rather than their
            // fields, so the setters run before the model is written.
            if (_isNetworkSortIndexEditMode)
            {
                IsNetworkSortIndexEditMode = false;
            }

            if (_isCtrlSortIndexEditMode)
            {
                IsCtrlSortIndexEditMode = false;
            }

            if (_isNetworkDiagramReview)
            {
                IsNetworkDiagramReview = false;
            }

            // Both diagrams must exist; if either is null an error box is shown and nothing is
            // written.
            if (ModelToolNetworkModel.GetNetworkDiagramOfModel(_model) == null || ModelToolAnpModel.GetAnpModelDiagramOfModel(_model) == null)
            {
                string info = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyNoDataToSave].ToString();
                MessageBox.Show(_mainViewWindow, info, AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyErrorTitle].ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Only ANP projects are counted here; other project types go straight to choosing the
            // path.
            if (ModelType == ProjectType.ANP)
            {
                // Items that are not RadDiagramShape are skipped, and only Container and Node
                // shapes are counted. For example, one container and one node give 2 and the save
                // goes ahead, while a single container gives 1 and the warning is shown.
                foreach (IShape shape in ModelToolAnpModel.GetAnpModelDiagramOfModel(_model).Shapes)
                {
                    if (!(shape is RadDiagramShape))
                        continue;
                    RadDiagramShape diagramShape = (RadDiagramShape)shape;
                    if (diagramShape.ShapeType() == Enums.DiagramShapeEnum.Container || diagramShape.ShapeType() == Enums.DiagramShapeEnum.Node)
                        networkCount++;
                }

                if (networkCount < 2)
                {
                    string title = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyWarningTitle].ToString();
                    string info = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyNetwrokSaveError].ToString()
                        + Environment.NewLine
                        + AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyNetwrokSaveErrorDetail].ToString();
                    MessageBox.Show(_mainViewWindow, info, title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }

            // The localized default name marks a document that has never been saved, so a path
            // must be asked for; any other name is used as the path to write to.
            string text1 = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyCurrentDocumentName].ToString();
            if (CurrentDocumentName == text1)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = Const.FileExtName;
                string text2 = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeySelectDocumentNameToSave].ToString();
                saveFileDialog.Filter = $"{text2} (*{Const.FileExtName})|*{Const.FileExtName}";
                // ShowDialog returns bool?, so both false and null count as cancel.
                if (saveFileDialog.ShowDialog() != true)
                    return;
                filePathname = saveFileDialog.FileName;
                // SaveFileDialog can return a path whose third character is not a backslash, such
                // as "C:name.ext"; a backslash is inserted after the first two characters so
                // "C:name.ext" becomes "C:\name.ext". This assumes a drive-letter path of at least
                // three characters; a UNC path is left as it is, and a shorter path is indexed as it stands.
                if (!filePathname.StartsWith(@"\\") && filePathname[2] != '\\')
                {
                    StringBuilder pathBuilder = new StringBuilder();
                    pathBuilder.Append(filePathname.Substring(0, 2));
                    pathBuilder.Append('\\');
                    pathBuilder.Append(filePathname.Substring(2));
                    filePathname = pathBuilder.ToString();
                }
            }
            else
                filePathname = CurrentDocumentName;

            // A null CurrentDocumentName reaches here through the else branch and ends the save
            // without writing.
            if (filePathname == null)
                return;

            try
            {
                // The backup is taken before the file is overwritten.
                BackupMngInstance.BackupNow();
                ModelToolIO.Save(_model, filePathname);
                // Dirty is read back from the model after saving rather than simply cleared, while
                // ModelDirty is reset outright.
                Dirty = ModelToolIO.ShouldSaveModel(_model);
                ModelDirty = false;
                // The name is read from the model after saving; as long as it differs from the
                // default name, the next Save writes to it without a dialog.
                CurrentDocumentName = ModelToolIO.GetModelName(_model);

                // The saved path is added to the user's recent-file list, and RecentFileInfos is
                // then set to null.
                RecentFiles recentFiles = new RecentFiles(AppViewModel.Instance.UserSettings.RecentFiles);
                recentFiles.Add(filePathname);

                RecentFileInfos = null;
                // The status-bar message is set only when _isChangeStatusText is true.
                if (_isChangeStatusText)
                {
                    ModelToolIO.SetTextForEvent(_model, "保存成功！");
                    ApplyChangeToLeftTextOfStatusBar();
                }

                // Reached only after a successful write; if an earlier step throws, the dirty
                // flags, document name and last-save time keep their previous values.
                ResetLastSaveDateTime();
            }
            catch (Exception ex)
            {
                string text2 = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyInfoTitle].ToString();
                MessageBox.Show(_mainViewWindow, string.Format("{0}.{1}{2}", UtilsTool.GetCompleteMessage(ex), Environment.NewLine, UtilsTool.GetStackTrace(ex)), text2, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Runs the same checks as Save but always shows the dialog, prefilled with the current
        /// document name, even for a document saved before. Unlike Save, the chosen path is used
        /// exactly as the dialog returns it, with no drive-letter backslash correction.
        /// </summary>
        public void SaveAs()
        {
            var filePathname = string.Empty;
            int networkCount = 0;

            if (_isNetworkSortIndexEditMode)
            {
                IsNetworkSortIndexEditMode = false;
            }

            if (_isCtrlSortIndexEditMode)
            {
                IsCtrlSortIndexEditMode = false;
            }

            if (_isNetworkDiagramReview)
            {
                IsNetworkDiagramReview = false;
            }

            if (ModelToolNetworkModel.GetNetworkDiagramOfModel(_model) == null || ModelToolAnpModel.GetAnpModelDiagramOfModel(_model) == null)
            {
                string info = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyNoDataToSave].ToString();
                MessageBox.Show(_mainViewWindow, info, AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyErrorTitle].ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (ModelType == ProjectType.ANP)
            {
                foreach (IShape shape in ModelToolAnpModel.GetAnpModelDiagramOfModel(_model).Shapes)
                {
                    if (!(shape is RadDiagramShape))
                        continue;
                    RadDiagramShape diagramShape = (RadDiagramShape)shape;
                    if (diagramShape.ShapeType() == Enums.DiagramShapeEnum.Container || diagramShape.ShapeType() == Enums.DiagramShapeEnum.Node)
                        networkCount++;
                }

                if (networkCount < 2)
                {
                    string title = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyWarningTitle].ToString();
                    string info = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyNetwrokSaveError].ToString()
                        + Environment.NewLine
                        + AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyNetwrokSaveErrorDetail].ToString();
                    MessageBox.Show(_mainViewWindow, info, title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The dialog starts with the current document name, so cancelling leaves the document
            // where it was.
            filePathname = (string)CurrentDocumentName.Clone();
            saveFileDialog.FileName = filePathname;
            saveFileDialog.DefaultExt = Const.FileExtName;
            string text2 = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeySelectDocumentNameToSave].ToString();
            saveFileDialog.Filter = $"{text2} (*{Const.FileExtName})|*{Const.FileExtName}";
            if (saveFileDialog.ShowDialog() != true)
                return;
            // Only the dialog result is used from here on; the prefilled name matters only if the
            // user keeps it.
            filePathname = saveFileDialog.FileName;

            if (filePathname == null)
                return;

            // From here on the steps match Save, including taking the backup before writing and
            // the handling of the dirty flags.
            try
            {
                BackupMngInstance.BackupNow();
                ModelToolIO.Save(_model, filePathname);
                Dirty = ModelToolIO.ShouldSaveModel(_model);
                ModelDirty = false;
                CurrentDocumentName = ModelToolIO.GetModelName(_model);

                RecentFiles recentFiles = new RecentFiles(AppViewModel.Instance.UserSettings.RecentFiles);
                recentFiles.Add(filePathname);

                RecentFileInfos = null;
                if (_isChangeStatusText)
                {
                    ModelToolIO.SetTextForEvent(_model, "保存成功！");
                    ApplyChangeToLeftTextOfStatusBar();
                }

                ResetLastSaveDateTime();
            }
            catch (Exception ex)
            {
                string text = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyInfoTitle].ToString();
                MessageBox.Show(_mainViewWindow, string.Format("{0}.{1}{2}", UtilsTool.GetCompleteMessage(ex), Environment.NewLine, UtilsTool.GetStackTrace(ex)), text, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Forwards to OpenInner with a null path and the flags false and true.
        /// </summary>
        public void OpenAhp()
        {
            OpenInner(null, false, true);
        }

        /// <summary>
        /// Needs an existing network diagram; without one the document is reported invalid and
        /// nothing changes. When filePathname is null, a dialog filtered on the AHP extension
        /// supplies it.
        /// </summary>
        public void ImportAhpInner(string filePathname = null)
        {
            if (ModelToolNetworkModel.GetNetworkDiagramOfModel(_model) == null)
            {
                string wrongNotAnp = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyInvalidDocument].ToString();
                string info = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyErrorTitle].ToString();
                MessageBox.Show(_mainViewWindow, wrongNotAnp, info, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // ConnectionBridge is saved and set to None during the import, and restored on cancel
            // and at the end.
            BridgeType connectionBridge = ModelToolNetworkModel.GetNetworkDiagramOfModel(_model).ConnectionBridge;
            ModelToolNetworkModel.GetNetworkDiagramOfModel(_model).ConnectionBridge = BridgeType.None;

            // Unsaved changes are offered for saving first. Answering No, or cancelling the save
            // itself, still continues with the import.
            if (this.Dirty)
            {
                string title = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyAlertTitle].ToString();
                string question = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeySaveChangesLater].ToString();
                if (MessageBoxResult.Yes == MessageBox.Show(_mainViewWindow, question, title, MessageBoxButton.YesNo, MessageBoxImage.Question))
                    Save();
            }

            if (filePathname == null)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.DefaultExt = Const.AhpFileExtName;
                string text2 = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeySelectDocumentNameToOpen].ToString();
                openFileDialog.Filter = $"{text2} (*{Const.AhpFileExtName})|*{Const.AhpFileExtName}";
                // On cancel the bridge setting is restored here, because the restore at the end of
                // the method is not reached.
                if (openFileDialog.ShowDialog() != true)
                {
                    ModelToolNetworkModel.GetNetworkDiagramOfModel(_model).ConnectionBridge = connectionBridge;
                    return;
                }
                filePathname = openFileDialog.FileName;
            }

            try
            {
                BackupMngInstance.BackupNow();
                // Backups are paused only after BackupNow, so the manual backup is still taken;
                // the finally block clears the pause even when the import throws.
                ModelToolIO.SetPauseBackupFlagStatus(_model, true);
                ModelToolIO.ImportAhpInner(_model, filePathname);
                Dirty = ModelToolIO.ShouldSaveModel(_model);
                ModelDirty = false;
                CurrentDocumentName = ModelToolIO.GetModelName(_model);

                // Outline auto-refresh is turned off only when the shape count is strictly above
                // Const.ItemCountToDisableAutoRefresh. A count equal to the limit keeps it on.
                if (ModelToolNetworkModel.GetNetworkDiagramOfModel(_model).Shapes.Count > Const.ItemCountToDisableAutoRefresh)
                    this.IsAutoRefreshOutline = false;
                else
                    this.IsAutoRefreshOutline = true;

                RefreshShapeAndConnNumberOfCurrentFocusedDiagram();

                if (IsBackstageOpen)
                    IsBackstageOpen = false;

                // The backup is refreshed from the network diagram as loaded by the import.
                ModelToolNetworkModel.RefreshBackup(ModelToolNetworkModel.GetNetworkDiagramOfModel(_model));

                InitTools();

                if (_isChangeStatusText)
                {
                    ModelToolIO.SetTextForEvent(_model, "打开成功！");
                    ApplyChangeToLeftTextOfStatusBar();
                }

                // Each import creates a new timer that fires UpdateOutlineTimerOnTick after
                // Const.UpdateDelayAfterOpenDocumentDispearSecond seconds, a value the TimeSpan
                // constructor treats as whole seconds.
                _updateOutlineTimer = new DispatcherTimer();
                _updateOutlineTimer.Tick += UpdateOutlineTimerOnTick;
                _updateOutlineTimer.Interval = new TimeSpan(0, 0, Const.UpdateDelayAfterOpenDocumentDispearSecond);
                _updateOutlineTimer.Start();
            }
            catch (Exception ex)
            {
                string text = AppViewModel.Instance.LanguageProvider[Common.LocalizationKeyConst.KeyInfoTitle].ToString();
                MessageBox.Show(_mainViewWindow, string.Format("{0}.{1}{2}", UtilsTool.GetCompleteMessage(ex), Environment.NewLine, UtilsTool.GetStackTrace(ex)), text, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                ModelToolIO.SetPauseBackupFlagStatus(_model, false);
            }

            // Runs after both a successful import and a caught exception, since the catch does not
            // rethrow. It sets the saved value on the network diagram returned after the import.
            ModelToolNetworkModel.GetNetworkDiagramOfModel(_model).ConnectionBridge = connectionBridge;
        }
        #endregion
    }
}
