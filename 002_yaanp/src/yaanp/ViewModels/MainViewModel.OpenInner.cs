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
        /// <summary>
        /// Loads a file into the model and rebuilds the weight, candidate and expert views. Any
        /// exception is shown as an error box, and the state set before the failing step stays as
        /// it was.
        /// </summary>
        public void OpenInner(string filename)
        {
            // No name (the open dialog) or a model file opens the model; any other file is the FCE data of SaveFceData.
            string extension = Path.GetExtension(filename ?? Const.FileExtName).ToLower();
            if (extension == Const.FileExtName || extension == Const.BocrFileExtName || extension == Const.AhpFileExtName)
            {
                OpenInner(filename, false, false);
                return;
            }

            try
            {
                bool isPerform;
                bool rez = _model.Open(filename, out isPerform);
                if (!rez)
                {
                    // The model reported that it already handled the failed open, so no further
                    // message is shown. In the other failure case a warning with the message count
                    // is shown, and loading still goes on with whatever data the model holds.
                    if (isPerform) return;

                    var errorCaption = LocalizationHelper.GetNotTranslatedText("CurrentProgram_ProgramName").ToString();
                    var errorMessage = LocalizationHelper.GetNotTranslatedText("BadFileMessage").ToString();
                    var counterMessages = LocalizationHelper.GetNotTranslatedText("Counter").ToString();
                    _mainViewWindow.ShowMessageWindow(errorMessage + _model.Messages.Count + "/" + counterMessages,
                        errorCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }

                FileRestorer();

                // Only the first imported model supplies the weight vectors. This throws when
                // FceDataImported is empty, and the catch block then reports it as an opening
                // error.
                _currentWeightVectors = new List<WeightVector>(_model.FceDataImported[0].WeightVectors.Length);
                foreach (WeightVector wv in _model.FceDataImported[0].WeightVectors)
                {
                    // The return value is dropped here, so this call counts only for any change it
                    // makes to wv in place. The normalized copies used later are built in the next
                    // loop.
                    LinearNormalize(wv);
                    _currentWeightVectors.Add(wv);
                }
                _normalizedWeights = new List<WeightVector>(_currentWeightVectors.Count);
                foreach (WeightVector wv in _currentWeightVectors)
                {
                    _normalizedWeights.Add(LinearNormalize(wv));
                }

                // Clears the cached level types so they are rebuilt for the new file. The
                // notification makes the weight-sum indicator recheck against the new vectors.
                _currentLevelTypes = null;
                NotifyOfPropertyChange(
                    () =>
                    IsSumOfWeightNotEquals1
                    );

                // Gathers the distinct testee names from every imported model, keeping the order
                // of first appearance. A testee that shows up in several models is listed once.
                var expertStrings = new List<string>();
                var foundedKeys = new List<TextPair>();
                foreach (FCEModel fceData in _model.FceDataImported)
                {
                    Testee[] testee = fceData.Testee;
                    foreach (var str in testee)
                    {
                        if (!expertStrings.Contains(str.Name))
                            expertStrings.Add(str.Name);
                    }
                }
                foreach (var keyStr in expertStrings)
                {
                    // A string of the form "value=key" becomes a pair with the key first and the
                    // value second. The +2 skips the "=" and one more character, so "A1= Alpha"
                    // gives the key "Alpha" and the value "A1". A string with no "=" becomes a key
                    // with an empty value.
                    var delimiterIndex = keyStr.IndexOf("=", StringComparison.Ordinal);
                    string value;
                    TextPair newPair;
                    if ( delimiterIndex < 0)
                    {
                        newPair = new TextPair(keyStr, "");
                    }
                    else
                    {
                        value = keyStr.SafeSubstring(0, delimiterIndex);
                        newPair = new TextPair(keyStr.SafeSubstring(delimiterIndex + 2, keyStr.Length), value);
                    }
                    foundedKeys.Add(newPair);
                }

                TesteeNames = new ObservableCollection<TextPair>(foundedKeys);

                // A fresh CollectionViewSource is built for each file so that TesteeFilter applies
                // to the new names. The ItemsSource is set to null first so the list box drops its
                // binding to the old view.
                _filteredTestee = new CollectionViewSource();
                _filteredTestee.Filter += TesteeFilter;
                _filteredTestee.Source = TesteeNames;
                // This dereferences _listBoxTestee without a null check, while the check further
                // down tests for null only after this line.
                _listBoxTestee.ItemsSource = null;
                _listBoxTestee.ItemsSource = _filteredTestee.View;
                if (TesteeNames.Count > 0)
                {
                    if (_listBoxTestee != null)
                        _listBoxTestee.SelectedIndex = 0;
                }
                if (ExpertNames.Count > 0)
                {
                    if (_listBoxExperts != null)
                        _listBoxExperts.SelectedIndex = 0;
                }
                if (IsBackstageOpen)
                {
                    IsBackstageOpen = false;
                }
                // The model decides whether the data just read already needs saving, for example
                // after conversion during input. The model-level dirty flag starts clear.
                Dirty = _model.HasChangesForSavingAfterInput;
                ModelDirty = false;

                RecentFiles rf = new RecentFiles(CurrentProgram.RecentFilesPath);
                rf.AddFileToRecentList(filename);

                // Setting the property to null forces the recent-files list to be read again from
                // disk the next time it is needed.
                RecentFileInfos = null;

                if (_isChangeStatusText)
                {
                    _model.OutMessageToStatusBar("HaveReadyData");
                    ApplyChangeToLeftTextOfStatusBar();
                }
                if (CurrentSelectedIndex != 4) CurrentSelectedIndex = 4;
            }
            catch (System.Exception e)
            {
                var errorCaption = LocalizationHelper.GetNotTranslatedText("CurrentProgram_ProgramName").ToString();
                var errorMessage = LocalizationHelper.GetNotTranslatedText("ErrorMessage").ToString();
                var errorWhatDoing = LocalizationHelper.GetNotTranslatedText("Opening").ToString();
                string errorInformation = errorWhatDoing + " : " + errorMessage  + " : " + e.StackTrace;
                _mainViewWindow.ShowMessageWindow(errorInformation, errorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }
}
