/*
 * Supplies the membership-result virtual grid and the FCE data views through event handlers that
 * all read the shared `_membershipResultsOfTestee` list. The grid lays out one row-header column,
 * one column per entry of row 0's `Values`, and one extra trailing column. The header, decoration
 * and column-fitting handlers all size themselves from row 0. Tab selection and the reload button
 * both clear `_isExportReport` before calling `StartGenFullData`. The original-data builder walks
 * the imported FCE models and turns each matching score into a grid row.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Caliburn.Micro;

using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;

using yaanp.Properties;
using yaanp.DataStructures;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public void GridViewMaxMembershipOnHeaderValueNeeded(object sender, HeaderValueEventArgs e)
        {
            if (_membershipResultsOfTestee == null) return;

            if (e.HeaderOrientation != VirtualGridOrientation.Horizontal)
                return;
            if (e.Index == 0)
            {
                var s = Application.Current.Resources["MembershipResultRowHeaderTitle"].ToString();
                e.Value = s;
                return;
            }

            // Row 0 of the results supplies the column headers, so an empty list has none.
            if (_membershipResultsOfTestee.Count == 0) return;
            // Column headers are the value names of row 0, shifted by one for the row-header
            // column. With 3 values, columns 1 to 3 show names and column 4 and above show the
            // extra title.
            if (e.Index >= _membershipResultsOfTestee[0].Values.Length + 1)
            {
                var x = Application.Current.Resources["MembershipResultExtraColumnTitle"].ToString();
                e.Value = x;
            }
            else
            {
                var s = _membershipResultsOfTestee[0].Values[e.Index - 1].Name;
                e.Value = s;
            }
        }

        public void GridViewMaxMembershipOnLoaded(object sender, RoutedEventArgs e)
        {

        }

        public void GridViewMaxMembershipOnOverlayBrushesNeeded(object sender, OverlayBrushesEventArgs e)
        {
            // The same five brush getters are used by the cell-decoration handler below.
            e.Brushes.Add(MaxMemLightBlueBrushIns());
            e.Brushes.Add(MaxMemGreenBrushIns());
            e.Brushes.Add(MaxMemOrangeBrushIns());
            e.Brushes.Add(MaxMemLightGreyBrushIns());
            e.Brushes.Add(MaxMemRedBrushIns());
        }

        // defines the decorations of the virtual grid cells
        public void GridViewMaxMembershipOnCellDecorationsNeeded(object sender, CellDecorationEventArgs e)
        {
            if (_membershipResultsOfTestee == null) return;

            // Row indexes run from 0 to Count, one more than the list, because row 1 is a separate
            // styled row and later rows map back by one.
            if (_membershipResultsOfTestee.Count == 0 || e.RowIndex > _membershipResultsOfTestee.Count)
            {
                //the cell is out of index range
                return;
            }

            var valueCount = _membershipResultsOfTestee[0].Values.Length;

            // Row 1 takes no data: the whole row is grey, with red text in the first value column.
            if (e.RowIndex == 1)
            {
                e.Background = MaxMemLightGreyBrushIns();
                if (e.ColumnIndex == 1)
                {
                    e.Foreground = MaxMemRedBrushIns();
                }
                return;
            }

            bool isNormalCellStyle;
            if (e.ColumnIndex == 0)
            {
                //row header
                isNormalCellStyle = true;
            }
            else if (e.ColumnIndex >= valueCount + 1)
            {
                // The extra trailing column is always highlighted, whatever the data.
                isNormalCellStyle = false;
            }
            else if (e.RowIndex == 0)
            {
                //set cell color as maximum value or not
                var hasMaxValue = Convert.ToBoolean(_membershipResultsOfTestee[e.RowIndex].Values[e.ColumnIndex - 1].IsMaxValue);
                isNormalCellStyle = !hasMaxValue;
            }
            else
            {
                //set cell color as maximum value or not
                var hasMaxValue = Convert.ToBoolean(_membershipResultsOfTestee[e.RowIndex - 1].Values[e.ColumnIndex - 1].IsMaxValue);
                isNormalCellStyle = !hasMaxValue;
            }

            // Normal cells get only a light blue background. Cells holding a maximum value, and
            // the extra column, get orange text on green.
            if (isNormalCellStyle)
            {
                e.Background = MaxMemLightBlueBrushIns();
                return;
            }

            e.Foreground = MaxMemOrangeBrushIns();
            e.Background = MaxMemGreenBrushIns();
        }

        //fit column width
        public void MembershipResultFitColumnWidthToContentClicked()
        {
            if (_membershipResultsOfTestee == null) return;
            if (_membershipResultsOfTestee.Count <= 0) return;

            // Length + 2 covers the row-header column, each value column and the extra column.
            // With 3 values, columns 0 to 4 are fitted.
            for (int n = 0; n < _membershipResultsOfTestee[0].Values.Length + 2; n++)
            {
                _virtualGridMaxMembership.FitColumnWidthToContent(n);
            }
        }

        public void ResultTabSelectionChanged(RadSelectionChangedEventArgs e)
        {
            // Only a single newly selected tab is handled; multi-item or empty changes are
            // ignored.
            if (e.AddedItems == null || e.AddedItems.Count != 1) return;

            if (e.AddedItems[0] is RadTabItem)
            {
                var tabItemTitle = ((RadTabItem) e.AddedItems[0]).Header.ToString();
                if (tabItemTitle.StartsWith("测评"))
                {
                    // The diagram background colour is taken from the colour picker before the
                    // data is generated, so a selected result tab reflects the current choice.
                    BkgroundOfDiagram = _diagramAhpCtrl.ColorPickerCanvasBkg.SelectedColor;
                    _isExportReport = false;
                    CanReloadResultPreview = true;
                    StartGenFullData();
                }
                else
                {
                    CanReloadResultPreview = false;
                }
            }
        }

        /// <summary>
        /// Regenerates the preview like tab selection does, but keeps the current diagram
        /// background colour.
        /// </summary>
        public void FceResultPreviewReloadClicked()
        {
            _isExportReport = false;
            StartGenFullData();
        }


        public void FceSurveyWizardFinishClicked()
        {
            _ribbonViewMain.IsBackstageOpen = false;
        }

        /// <summary>
        /// The id counter starts at 1 and keeps counting across every matching model, so the ids
        /// number all rows from 1 in order. Name matches use ordinal `string.Equals`, so case must
        /// agree.
        /// </summary>
        private List<FceCriterionDataForGridView> GetFceOriDataByExpertAndTestee(string expertName, string testeeName)
        {
            var originalData = new List<FceCriterionDataForGridView>();
            var id = 1;
            var hasObjective = false;
            foreach (FCEModel fce in _model.FceDataImported)
            {
                foreach (Testee test in fce.Testees)
                {
                    if (test.Name.Equals(testeeName))
                    {
                        foreach (ExaminerScore examScore in test.ExaminerScores)
                        {
                            if (examScore.Name.Equals(expertName))
                            {
                                foreach (Score score in examScore.Scores)
                                {
                                    var fceLevelType = "";
                                    var objectiveValue = Const.MinFceObjectiveOriValue;
                                    // A negative score value skips the level lookup and shows the
                                    // unknown-degree text.
                                    if (score.Value < 0)
                                    {
                                        fceLevelType = Resources.UnknownDegreeShowText;
                                    }
                                    else
                                    {
                                        fceLevelType = GetFceLevelType(fce.LevelTypes,
                                                                       score.LevelTypeName, score.Value);
                                    }

                                    // A null from the lookup, meaning no level type and level
                                    // matched, aborts the whole build. This check runs before the
                                    // objective override, so objective scores can fail here too.
                                    if (fceLevelType == null)
                                    {
                                        throw new Exception(Resources.FCELabelGridFceLevelErrorMsgFormat);
                                    }

                                    // For objective scores, the level text is replaced by the
                                    // standardized raw value. Non-objective rows keep
                                    // `Const.MinFceObjectiveOriValue` as their objective value.
                                    if (score.IsObjective)
                                    {
                                        objectiveValue = score.OriObjectiveValue;
                                        fceLevelType = ObjectiveValueStandard(score.ID, objectiveValue,
                                                                              OriDataDigitalNumber);
                                        hasObjective = true;
                                    }

                                    var isObjective = score.IsObjective;

                                    var data = new FceCriterionDataForGridView(id, score.ID, fceLevelType, isObjective, objectiveValue);
                                    originalData.Add(data);
                                    id++;
                                }
                            }
                        }
                    }
                }
            }

            // As a side effect, the objective column is shown only if at least one row was
            // objective.
            IsObjectiveColumnShow = hasObjective;
            return originalData;
        }

        /// <summary>
        /// Returns null when nothing matches, or when the type list is null but a name is given. A
        /// null type name gives an empty string.
        /// </summary>
        private string GetFceLevelType(List<EvalLevelTypes> levelTypes, string levelTypeName, int levelValue)
        {
            string fceLevelType = null;

            if (levelTypes != null && levelTypeName != null)
            {
                var isFound = false;
                foreach (EvalLevelTypes levelTypeS in levelTypes)
                {
                    // A type is searched only when its name matches and the value does not exceed
                    // its level count. For example, value 6 against 5 levels is skipped, while
                    // value 3 goes on to look for a level with ID 3.
                    if (levelTypeS.Name.Equals(levelTypeName) && levelValue <= levelTypeS.Levles.Count)
                    {
                        foreach (LevelValue levelValS in levelTypeS.Levles)
                        {
                            if (levelValS.ID == levelValue)
                            {
                                fceLevelType = levelValS.Text;
                                isFound = true;
                                break;
                            }
                        }
                    }

                    // If a named type has no level with that ID, the loop goes on to later types
                    // with the same name.
                    if (isFound) break;
                }
            }
            else if (levelTypeName == null)
            {
                fceLevelType = "";
            }

            return fceLevelType;
        }
    }
}
