/*
 * Saves the evaluation model's data to disk and opens files picked from the recent-files list.
 * SaveFceData writes to the model's current filename when it is a rooted path and otherwise asks
 * for one through a save dialog. SaveAsFceData always asks, and records the new name on the model.
 * Both call FileRestorer before writing, update the dirty flags, add the file to the recent list,
 * clear RecentFileInfos and show any exception in a message window. The selection handler offers
 * to save unsaved changes before opening the chosen file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using Common.LocalizationHelper;
using Common.Settings;
using Fce.Common;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Commands

        public void SaveFceData()
        {
            // With no criterion settings or no imported rows there is nothing to write, so an
            // error is shown and no dialog appears.
            if (_model.ObjectiveCriterionSettings == null || _model.FceDataImported == null || _model.FceDataImported.Count == 0)
            {
                var errorCaption = LocalizationHelper.GetNotTranslatedText("CurrentProgram_ProgramName").ToString();
                var errorMessage = LocalizationHelper.GetNotTranslatedText("NothingToSave").ToString();
                _mainViewWindow.ShowMessageWindow(errorMessage, errorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // A null or relative ModelFilename cannot be written to directly. For example,
            // "report" with no drive or root sends the user to the dialog, while "C:\data\report"
            // is saved in place.
            bool isValid = true;
            if (_model.ModelFilename == null)
            {
                isValid = false;
            }
            else
            {
                if (!Path.IsPathRooted(_model.ModelFilename))
                {
                    isValid = false;
                }
            }

            string filename = null;
            if (!isValid)
            {
                var errorSaved = LocalizationHelper.GetNotTranslatedText("SavedInformation").ToString();
                var filterText = LocalizationHelper.GetNotTranslatedText("SaveFileFilter").ToString();
                SaveFileDialog sfd = new SaveFileDialog();

                // The localized description plus "|*.*" forms a single description/pattern pair,
                // so the dialog lists every file under that description.
                sfd.Filter = filterText + "|*.*";
                sfd.Title = errorSaved;

                // ShowDialog returns a nullable bool, and only true counts as confirmation. False
                // or null leaves filename null, and the check below then ends the method.
                bool? res = sfd.ShowDialog(_mainViewWindow);
                if (res == true)
                {
                    filename = sfd.FileName;
                }
            }
            else
            {
                filename = _model.ModelFilename;
            }

            if (filename == null)
                return;

            try
            {
                FileRestorer();

                _model.SaveOutputDataToFile(filename);

                // Dirty is not simply cleared. It takes the model's HasChangesForSavingAfterInput,
                // so it can stay true after a save, while ModelDirty is always reset.
                Dirty = _model.HasChangesForSavingAfterInput;
                ModelDirty = false;
                RecentFiles rf = new RecentFiles(CurrentProgram.RecentFilesPath);
                rf.AddFileToRecentList(filename);
                RecentFileInfos = null;

                // The status bar changes only when _isChangeStatusText is set. A save still
                // succeeds without it.
                if (_isChangeStatusText)
                {
                    _model.OutMessageToStatusBar("HaveSavedData");
                    ApplyChangeToLeftTextOfStatusBar();
                }
            }
            catch (Exception e)
            {
                var errorCaption = LocalizationHelper.GetNotTranslatedText("CurrentProgram_ProgramName").ToString();
                var errorMessage = LocalizationHelper.GetNotTranslatedText("ErrorMessage").ToString();
                var errorWhatDoing = LocalizationHelper.GetNotTranslatedText("Saving").ToString();
                // The text joins the action, a generic error text and the stack trace with " : ".
                // The exception's own message is not included.
                string errorInformation = errorWhatDoing + " : " + errorMessage + " : " + e.StackTrace;
                _mainViewWindow.ShowMessageWindow(errorInformation, errorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Unlike SaveFceData, this does not check for criterion settings or imported data before
        /// asking for a filename.
        /// </summary>
        public void SaveAsFceData()
        {
            string filename;
            var errorSaved = LocalizationHelper.GetNotTranslatedText("SavedInformation").ToString();
            var filterText = LocalizationHelper.GetNotTranslatedText("SaveFileFilter").ToString();
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Filter = filterText + "|*.*";
            sfd.Title = errorSaved;


            bool? res = sfd.ShowDialog(_mainViewWindow);
            if (res == true)
            {
                filename = sfd.FileName;
            }
            else return;

            if (filename == null)
                return;

            try
            {
                FileRestorer();

                _model.SaveOutputDataToFile(filename);

                Dirty = _model.HasChangesForSavingAfterInput;
                ModelDirty = false;
                // The model's filename changes only after the write succeeds, so a failed Save As
                // keeps the previous name. Later SaveFceData calls write to this path without a
                // dialog if it is rooted.
                _model.ChangeFilename(filename);
                RecentFiles rf = new RecentFiles(CurrentProgram.RecentFilesPath);
                rf.AddFileToRecentList(filename);
                RecentFileInfos = null;

                if (_isChangeStatusText)
                {
                    _model.OutMessageToStatusBar("HaveSavedAsData");
                    ApplyChangeToLeftTextOfStatusBar();
                }
            }
            catch (Exception e)
            {
                var errorCaption = LocalizationHelper.GetNotTranslatedText("CurrentProgram_ProgramName").ToString();
                var errorMessage = LocalizationHelper.GetNotTranslatedText("ErrorMessage").ToString();
                var errorWhatDoing = LocalizationHelper.GetNotTranslatedText("Saving").ToString();
                string errorInformation = errorWhatDoing + " : " + errorMessage + " : " + e.StackTrace;
                _mainViewWindow.ShowMessageWindow(errorInformation, errorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
        #region EventHandlers

        public void RecentListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a single added RecentFileInfo is handled. Events with an empty AddedItems, such
            // as the one caused by clearing the selection below, are ignored.
            if (e.AddedItems == null || e.AddedItems.Count != 1 || !(e.AddedItems[0] is RecentFileInfo))
                return;

            var selectedFileInfo = e.AddedItems[0] as RecentFileInfo;
            string fullName = null;
            if (selectedFileInfo != null) fullName = selectedFileInfo.FullName;
            // FullName and Name are concatenated with no separator. For example, "C:\docs\" and
            // "a" give "C:\docs\a".
            var openingFilename = fullName + selectedFileInfo?.Name;

            // Resetting the selection means picking the same entry again raises a new
            // SelectionChanged.
            if (sender is RadListBox)
            {
                ((RadListBox)sender).SelectedItem = null;
            }

            if (Dirty)
            {
                var headerOfWindow = LocalizationHelper.GetNotTranslatedText("CurrentProgram_ProgramName").ToString();
                string contentQuestion = LocalizationHelper.GetNotTranslatedText("OpeningQuestionHasChanges").ToString();

                var rezult = _mainViewWindow.ShowMessageWindow(contentQuestion, headerOfWindow,
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                // Answering No discards the unsaved changes and opens the file; Cancel keeps the
                // current document and opens nothing.
                if (rezult == MessageBoxResult.Yes)
                {
                    // After Save returns, the method goes on to open the selected file. Answering
                    // Yes behaves like No except that it saves first.
                    Save();
                }
                else if (rezult == MessageBoxResult.Cancel) return;
            }

            OpenInner(openingFilename);
            // The backstage is closed only after OpenInner has run.
            if (IsBackstageOpen)
            {
                IsBackstageOpen = false;
            }
        }
#endregion
    }
}
