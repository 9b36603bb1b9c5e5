/*
 * Completes an import by checking the evaluation sets in _models and the messages in _errors, then
 * storing at most MaxSurveyNumber sets in the shared model's FceDataImported. If there are errors,
 * no sets, or an empty list, it reports this and returns before changing anything. Otherwise it
 * builds the working and normalized weight lists from the first set and collects every distinct
 * testee name from all kept sets into TesteeNames. It shows those names in the testee list box
 * through a filtered view, then resets the criterion settings, selections, document name and
 * status. It finishes by marking the data dirty and selecting index 4.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using Fce.Common;
using FuzzyComprehensiveEvaluation.Model;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.Utilities;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Initialization

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PostImportProcess()
        {
            #region Verification

            // Any collected error stops the process before a set is stored, so a partly failed
            // import leaves FceDataImported as it was.
            if (_errors != null && _errors.Count > 0)
            {
                WindowListboxMessageBox errorBox = new WindowListboxMessageBox(CultureOperator.GetString("CBoxErrorText").ToString(), _errors);
                errorBox.Owner = _model.AppWindowMain;
                errorBox.ShowDialog();
                return;
            }

            // A null list and an empty list are reported differently. Null gets a plain message
            // with no owner window. Empty gets a localized caption, text and hint.
            if (_models == null)
            {
                MessageBox.Show("No evaluation data was imported.");
                return;
            }

            if (_models.Count == 0)
            {
                string emptyCaption = CultureOperator.GetString("CBoxEmptyCaption").ToString();
                string emptyText = CultureOperator.GetString("CBoxEmptyText").ToString();
                string emptyHint = CultureOperator.GetString("CBoxEmptyHint").ToString();
                MessageBox.Show(_mainViewWindow, emptyText + "\n" + emptyHint, emptyCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            #endregion

            #region Limit the number of sets

            // Sets beyond MaxSurveyNumber are dropped, keeping the first ones in import order.
            // With a limit of 10 and 14 imported sets, sets 0 to 9 are kept and 4 are discarded.
            if (_models.Count <= _model.MaxSurveyNumber)
            {
                // Within the limit, _models and FceDataImported refer to the same list instance.
                _model.FceDataImported = _models;
            }
            else
            {
                string limitCaption = CultureOperator.GetString("CSMessageText").ToString();
                string limitText = CultureOperator.GetString("CBoxSetLimitText").ToString();
                string limitHint = CultureOperator.GetString("CBoxSetLimitHint").ToString();
                MessageBox.Show(_mainViewWindow, limitText + _model.MaxSurveyNumber.ToString() + @" " + limitHint, limitCaption,
                                MessageBoxButton.OK, MessageBoxImage.Asterisk);

                _model.FceDataImported = new List<FCEModel>(_model.MaxSurveyNumber);
                for (int i = 0; i < _model.MaxSurveyNumber; i++)
                {
                    _model.FceDataImported.Add(_models[i]);
                }
                // _models is pointed at the trimmed list, so the testee pass and the default
                // criterion settings below see only the kept sets.
                _models = _model.FceDataImported;
            }

            GC.Collect();

            #endregion

            #region Weights

            // Only the first imported set supplies weight vectors. Vectors in later sets are not
            // read here.
            _currentWeightVectors = new List<WeightVector>(_model.FceDataImported[0].WeightVectors.Length);
            WeightVector[] weightVectors = _model.FceDataImported[0].WeightVectors;
            for (int i = 0; i < weightVectors.Length; i++)
            {
                WeightVector weightVector = weightVectors[i];
                // The result of Clone is discarded, so _currentWeightVectors holds the same
                // instances as the imported set: an edited weight reaches FceDataImported and is
                // saved with it, as after opening a saved file.
                weightVector.Clone();
                _currentWeightVectors.Add(weightVector);
            }

            // _normalizedWeights holds the objects returned by Clone, in a list separate from
            // _currentWeightVectors and in the same order.
            _normalizedWeights = new List<WeightVector>(_currentWeightVectors.Count);
            foreach (WeightVector weightVector in _currentWeightVectors)
            {
                _normalizedWeights.Add((WeightVector)weightVector.Clone());
            }

            // This notification comes after both weight lists are rebuilt, so the weight-sum check
            // reads the new vectors.
            NotifyOfPropertyChange(() => IsSumOfWeightNotEquals1);

            #endregion

            #region Get the names of testees globally

            // Names are deduplicated with List.Contains, and each name keeps the position of its
            // first appearance. Sets with testees A, B and B, C give A, B, C.
            List<string> testeeNameSet = new List<string>();
            List<TextPair> temptesss = new List<TextPair>();
            foreach (FCEModel fceModel in _models)
            {
                Testee[] testees = fceModel.Testees;
                for (int i = 0; i < testees.Length; i++)
                {
                    Testee testee = testees[i];
                    if (testeeNameSet.Contains(testee.Name))
                    {
                        continue;
                    }
                    testeeNameSet.Add(testee.Name);
                }
            }

            foreach (string testeeTextRaw in testeeNameSet)
            {
                // A name is split at its first ", ". The text after it becomes the first part of
                // the pair and the text before it the second. "G, T" gives ("T", "G"), "G, T, U"
                // gives ("T, U", "G"), and a name without ", " gives (name, "").
                int lenths = testeeTextRaw.IndexOf(", ");
                string testeeText = "";
                TextPair testeesPair;
                if (lenths < 0)
                {
                    testeesPair = new TextPair(testeeTextRaw, "");
                }
                else
                {
                    testeeText = testeeTextRaw.Substring(0, lenths);
                    TextPair testeePair = new TextPair(testeeTextRaw.Substring(lenths + 2), testeeText);
                    testeesPair = testeePair;
                }
                temptesss.Add(testeesPair);
            }
            TesteeNames = new ObservableCollection<TextPair>(temptesss);

            #endregion

            #region Filter

            // A new view source is built on every import, and TesteeFilter decides which names it
            // shows.
            _filteredTestee = new CollectionViewSource();
            _filteredTestee.Filter += TesteeFilter;
            _filteredTestee.Source = TesteeNames;
            // Clearing ItemsSource first makes the list box drop the old view before it takes the
            // new one.
            _listBoxTestee.ItemsSource = null;
            _listBoxTestee.ItemsSource = _filteredTestee.View;

            #endregion

            // Default criterion settings are computed from the kept sets only.
            _model.ObjectiveCriterionSettings = GetDefaultObjectiveCriterionSettings(_models);

            // Selecting the first entry in each list gives the detail views an item to show right
            // after import.
            if (TesteeNames.Count > 0 && _listBoxTestee != null)
            {
                _listBoxTestee.SelectedIndex = 0;
            }

            if (ExpertNames.Count > 0 && _listBoxExperts != null)
            {
                _listBoxExperts.SelectedIndex = 0;
            }

            #region Statistical Information

            string leftStatisticalCaption = CultureOperator.GetString("CSMessageText").ToString();
            string leftStatisticalContent = CultureOperator.GetString("CSMChildText").ToString();
            string rightStatisticalSets = CultureOperator.GetString("CSMItemSetsText").ToString();

            // The alert reports the number of kept sets, not the number imported.
            string textSets = leftStatisticalContent + @" " + _model.FceDataImported.Count.ToString() + @" " + rightStatisticalSets;

            UiUtilities.UiUtilities.ShowDesktopAlert(leftStatisticalCaption, textSets, 5000, null, MessageLevel.Information);

            #endregion

            #region Current Document Name

            // The imported data gets the default localized document name and no file name.
            CurrentDocumentName = CultureOperator.GetString("CStatusDocumentName").ToString();
            _model.ChangeFilename(null);

            #endregion

            _model.IsOpenOrLoadOrImportFile = true;

            // The status bar text is refreshed only when _isChangeStatusText is set.
            if (_isChangeStatusText)
            {
                NotifyOfPropertyChange("FceDataImported");
                ApplyChangeToLeftTextOfStatusBar();
            }

            // The selection moves to index 4 only if it is currently elsewhere.
            if (CurrentSelectedIndex != 4)
            {
                CurrentSelectedIndex = 4;
            }

            // Imported data has not been saved yet, so it is flagged as dirty.
            Dirty = true;
        }

        #endregion
    }
}
