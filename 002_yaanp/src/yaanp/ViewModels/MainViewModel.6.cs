/*
 * Lets the user enter objective scores, run the fuzzy comprehensive evaluation again after editing
 * a weight or level value, and feed cell text to the membership results grid. Objective values
 * from the dialog are written into the matching scores of the imported models. The original-data
 * grid is then rebuilt for the criterion and testee selected in the two lists. Both end-edit
 * handlers clone the current inputs and change the one edited entry. They pass the copies to
 * FceCalc while a flag makes the handler ignore edit events during the refresh it causes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation.Model;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.Properties;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The ViewModel of <see cref="IMainView"/>.
    /// </summary>
    public partial class MainViewModel : Screen
    {
        #region ui events

        /// <summary>
        /// Opens the FunctionDialogs.WindowObjectiveValueInput window for objective value input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ObjectiveValueInput()
        {
            WindowObjectiveValueInput dialog = new WindowObjectiveValueInput(_model.FceDataImported, ColorOfAccentBrush);
            // Owning the dialog keeps it above the main window while ShowDialog blocks until it
            // closes.
            dialog.Owner = _mainViewWindow;
            bool? setCriterionValueOfSelectedTestee = dialog.ShowDialog();
            // ShowDialog gives false or null when the dialog is closed without confirming, so only
            // an explicit true applies any values.
            if (setCriterionValueOfSelectedTestee != true)
            {
                return;
            }

            // Each dialog row is checked against every testee of every imported model, so a testee
            // name found in several models is updated in each of them.
            foreach (CriterionValueOfTestee item in dialog.CriterionValueOfTestees)
            {
                foreach (FCEModel fceModel in _model.FceDataImported)
                {
                    foreach (Testee testee in fceModel.Testees)
                    {
                        // Testee names may carry an id before the divider; only the part after
                        // it is compared with the dialog's names, which it derives the same way.
                        // The skip of two characters assumes the divider is two characters long.
                        int index = testee.Name.IndexOf(Const.SplitToken);
                        string testeeId = "";
                        if (index >= 0)
                        {
                            testeeId = testee.Name.Substring(index + 2);
                        }
                        else
                        {
                            testeeId = testee.Name;
                        }

                        // Scores are written only to testees with exactly one examiner score;
                        // testees with none or several are left as they are.
                        if (testeeId == item.TesteeName && testee.ExaminerScores != null && testee.ExaminerScores.Length == 1)
                        {
                            foreach (TextDoublePair score in item.Scores)
                            {
                                // A testee without a score array has nothing to update, so each of
                                // its incoming scores is skipped.
                                if (testee.ExaminerScores[0].Scores == null)
                                {
                                    continue;
                                }

                                Score[] scoresOri = testee.ExaminerScores[0].Scores;
                                int i = 0;
                                // The loop does not stop at the first match, so every objective
                                // score with that ID is overwritten. Subjective scores with the
                                // same ID keep their values, and Dirty is set only when at least
                                // one value is written.
                                for (; i < scoresOri.Length; i++)
                                {
                                    Score scoreOri = scoresOri[i];
                                    if (scoreOri.ID == score.Name && scoreOri.IsObjective)
                                    {
                                        scoreOri.OriObjectiveValue = score.Value;
                                        Dirty = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Once the values are written, the original-data grid is rebuilt for the current
            // selection so the new objective values show at once.
            string currentSelectedCriterion = null;
            string currentSelectedTestee = null;
            string currentSelectedTesteeText = null;
            if (_listBoxExperts.SelectedItem is TextPair)
            {
                TextPair criterion = (TextPair)_listBoxExperts.SelectedItem;
                // The criterion key is the name, the configured separator and the comment. When
                // the joined text ends in two dashes, the bare name is used instead. The check
                // reads the last two characters, so the joined text must be at least two
                // characters long.
                currentSelectedCriterion = criterion.Name + Settings.Default.criterionSeparator + criterion.Comment;
                int positionOfEnd = currentSelectedCriterion.Length;
                if (currentSelectedCriterion[positionOfEnd - 1] == '-' && currentSelectedCriterion[positionOfEnd - 2] == '-')
                {
                    currentSelectedCriterion = criterion.Name;
                }
            }

            if (_listBoxTestee.SelectedItem is TextPair)
            {
                TextPair selectedTestee = (TextPair)_listBoxTestee.SelectedItem;
                currentSelectedTesteeText = selectedTestee.Name;
                // The testee key runs the other way, comment, separator, then name. If it starts
                // with ':' only the name is kept, and the display text is always just the name.
                currentSelectedTestee = selectedTestee.Comment + Settings.Default.separator + selectedTestee.Name;
                if (currentSelectedTestee[0] == ':')
                {
                    currentSelectedTestee = selectedTestee.Name;
                }
            }

            // Update the current displayed data.
            if (currentSelectedTestee != null && currentSelectedCriterion != null && currentSelectedTesteeText != null)
            {
                try
                {
                    List<FceCriterionDataForGridView> fceOriDataByExpertAndTestee =
                            GetFceOriDataByExpertAndTestee(currentSelectedCriterion, currentSelectedTestee);
                    // The bound collection is replaced as a whole, so the grid picks up the new
                    // rows through the property setter rather than through item change events.
                    FceOriData = new ObservableCollection<FceCriterionDataForGridView>(fceOriDataByExpertAndTestee);
                    OriDataCurrentSelectedTestee = currentSelectedTesteeText;
                    OriDataCurrentSelectedExpert = currentSelectedCriterion;
                }
                catch (Exception ex)
                {
                    // The exception message is used as a resource key for localized text. A
                    // missing key makes the indexer return null, so ToString throws and the fixed
                    // English text is used instead.
                    string caption = Application.Current.Resources["DataInputError"].ToString();
                    string exMessage;
                    try
                    {
                        exMessage = Application.Current.Resources[ex.Message].ToString();
                    }
                    catch (Exception)
                    {
                        exMessage = "Invalid input data.";
                    }
                    MessageBox.Show(_mainViewWindow, exMessage, caption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Calculates comprehensive evaluation value of current imported data models.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FceCalcClicked()
        {
            // Calls FceCalc with its defaults, so the calculation uses the stored weights and
            // level values rather than edited copies.
            FceCalc();
        }

        
        #region Handle end edit events of grid views

        /// <summary>
        /// Handles the edit event of GridView_WeightsOfCriterions;
        /// </summary>
        /// <param name="e">Event args.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GridViewWeightsEndEdit(GridViewCellEditEndedEventArgs e)
        {
            // Edits are ignored while AHP-derived weights are in use, and while the flag is
            // cleared during a recalculation this handler started itself.
            if (_isAhp || !_isRefreshWeightsGridView)
            {
                return;
            }

            List<WeightVector> newWeightVectors = new List<WeightVector>();
            if (!(e.Cell.DataContext is WeightVector))
            {
                return;
            }

            WeightVector editedWeightVector = (WeightVector)e.Cell.DataContext;
            if (_currentWeightVectors == null || _currentWeightVectors.Count <= 0)
            {
                return;
            }

            // FceCalc receives clones, so _currentWeightVectors is not touched here. Only the
            // vector whose ID matches takes the edited value, and nothing is renormalized. For
            // example, with A=0.3 and B=0.7, editing B to 0.5 passes A=0.3 and B=0.5.
            foreach (WeightVector vector in _currentWeightVectors)
            {
                WeightVector newWeightVector = (WeightVector)vector.Clone();
                if (vector.ID == editedWeightVector.ID)
                {
                    newWeightVector.Value = editedWeightVector.Value;
                }
                newWeightVectors.Add(newWeightVector);
            }

            // The flag is cleared around FceCalc so that end-edit events raised while the weights
            // grid refreshes do not start another calculation. It is set again afterwards.
            _isRefreshWeightsGridView = false;
            FceCalc(weightVectors: newWeightVectors);
            _isRefreshWeightsGridView = true;
            // Switches the results area to its first tab so the recalculated values are in view.
            ResultSelectedTabIndex = 0;
            Dirty = true;
        }

        /// <summary>
        /// Handles the edit event of GridView_LevelValue;
        /// </summary>
        /// <param name="e">Event args.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GridViewLevelValueEndEdit(GridViewCellEditEndedEventArgs e)
        {
            if (!_isRefreshLevelValueGridView)
            {
                return;
            }

            var lvsFinal = new List<LevelValue[]>();
            if (!(e.Cell.DataContext is FceLevelType))
            {
                return;
            }

            FceLevelType fceLevelType = (FceLevelType)e.Cell.DataContext;

            // One cloned array is built per calc model, in the same order as FceCalcData, so the
            // edit changes only the copies passed to FceCalc.
            foreach (FceModelForCalc fceModel in _model.FceCalcData)
            {
                LevelValue[] lvs = new LevelValue[fceModel.Models.LevelValues.Length];
                for (int i = 0; i < fceModel.Models.LevelValues.Length; i++)
                {
                    lvs[i] = (LevelValue)fceModel.Models.LevelValues[i].Clone();
                }

                lvsFinal.Add(lvs);
            }

            // The edited row's type name is found among the level types of the first calc model.
            // Its position j then picks lvsFinal[j], the copy taken from the j-th model. For
            // example, TypeName matching LevelTypes[1] edits the array cloned from FceCalcData[1].
            var index = -1;
            for (var j = 0; j < _model.FceCalcData[0].Models.LevelTypes.Count; j++)
            {
                if (_model.FceCalcData[0].Models.LevelTypes[j].Name == fceLevelType.TypeName)
                {
                    index = j;
                    break;
                }
            }

            // If no type or level text matches, the unchanged copies are still passed on, so
            // FceCalc runs with the old values.
            if (index >= 0)
            {
                LevelValue[] lvsSelected = lvsFinal[index];
                for (int i = 0; i < lvsSelected.Length; i++)
                {
                    if (lvsSelected[i].Text == fceLevelType.TypeLevelName)
                    {
                        lvsSelected[i].Value = fceLevelType.Value;
                        break;
                    }
                }
            }

            // Same re-entry guard as the weights handler, for the level value grid.
            _isRefreshLevelValueGridView = false;
            FceCalc(levelValues: lvsFinal);
            _isRefreshLevelValueGridView = true;
            ResultSelectedTabIndex = 0;
            Dirty = true;
        }
        #endregion

        #region hanle radGridView events

        /// <summary>
        /// Gets the value of current selected cell.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event args.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GridViewMaxMembershipOnCellValueNeeded(object sender, CellValueEventArgs e)
        {
            // The virtual grid asks for each cell's text on demand. Every cell shows an empty
            // string until membership results exist.
            if (_membershipResultsOfTestee == null)
            {
                e.Value = "";
                return;
            }

            if (_membershipResultsOfTestee.Count == 0 || e.RowIndex > _membershipResultsOfTestee.Count)
            {
                e.Value = "";
                return;
            }

            // Row 0 shows the first result and row 1 is a blank spacer. Each later row r shows
            // result r-1. Column 0 holds the name, columns 1 to n hold the n membership values,
            // and any column after them holds the max-membership result.
            if (e.RowIndex == 0)
            {
                if (e.ColumnIndex == 0)
                {
                    e.Value = _membershipResultsOfTestee[e.RowIndex].Name;
                    return;
                }

                int columnLength = _membershipResultsOfTestee[e.RowIndex].Values.Length;
                if (e.ColumnIndex < 1 + columnLength)
                {
                    double value = _membershipResultsOfTestee[e.RowIndex].Values[e.ColumnIndex - 1].Value;
                    // Values are formatted with _oriDataDigitalNumber decimals. For example, with
                    // 2 decimals a value of 0.3456 is shown as "0.35".
                    e.Value = value.ToString("F" + _oriDataDigitalNumber);
                }
                else
                {
                    e.Value = _membershipResultsOfTestee[e.RowIndex].ResultOfMaxMembership;
                }
            }
            else if (e.RowIndex == 1)
            {
                e.Value = "";
            }
            else
            {
                // Row 2 reads result 1 and row 3 reads result 2, which makes up for the spacer
                // row.
                if (e.ColumnIndex == 0)
                {
                    e.Value = _membershipResultsOfTestee[e.RowIndex - 1].Name;
                    return;
                }

                int columnLength = _membershipResultsOfTestee[e.RowIndex - 1].Values.Length;
                if (e.ColumnIndex < 1 + columnLength)
                {
                    double value = _membershipResultsOfTestee[e.RowIndex - 1].Values[e.ColumnIndex - 1].Value;
                    e.Value = value.ToString("F" + _oriDataDigitalNumber);
                }
                else
                {
                    e.Value = _membershipResultsOfTestee[e.RowIndex - 1].ResultOfMaxMembership;
                }
            }
        }

        #endregion
        #endregion
    }
}
