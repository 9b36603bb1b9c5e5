/*
 * Lays out the weight-integration part of the results spreadsheet. It writes a formula row, then a
 * table that maps each formula variable to its AHP node and weight. Below that comes a wide table
 * with one row per relation: its weight in each network super matrix, its integrated weight, and
 * for alternatives that weight normalized over all alternatives. GenContentOfIntegrationFormula
 * writes from a given row and returns how many rows it advanced. For the full report,
 * GenContentOfIntegrationFormulaInvoked moves the shared _curRow cursor past that block.
 * ReGenFullDataView restarts full-data generation only under its tab and grid conditions.
 */
namespace yaanp.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Threading;
    using AnpLib.DataStructure;
    using AnpLib.DataStructures;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using XlsxHelper;

    /// <summary>
    /// Interaction logic for ResultChartCtrl.xaml
    /// </summary>
    public partial class ResultChartCtrl : UserControl
    {
        #region gen full data

        /// <summary>
        /// Gen Content of IntegrationFormula
        /// </summary>
        private int GenContentOfIntegrationFormula(bool isFullResult, int row, int column, 
            List<AhpResultItem> finalResultsOfAhp, List<SuperMatricesOfNetwork> superMatricesOfNetworks,
            List<ElementRelation> relations, CtrlCriteriaIntegerFormula formula, 
            List<RelationWeight> integratedWeights)
        {
            // r1 keeps the starting row so the method can return the height of the block it wrote;
            // r2 is the moving row cursor and c1 the moving column cursor.
            var r1 = row;
            var r2 = row;
            var c1 = column;

            Worksheet curWorksheet = null;
            // A full result is written into _currentWorksheet, the sheet shared with the rest of
            // the report; otherwise the output goes to whatever sheet is active in
            // SpreadsheetWeightIntegration.
            if (isFullResult)
            {
                curWorksheet = _currentWorksheet;
            }
            else
            {
                curWorksheet = SpreadsheetWeightIntegration.Workbook.ActiveWorksheet;
            }

            if (isFullResult)
            {
                // The title spans two columns and the formula spans from column+2 to
                // column+WeightIntegrationFormulaWidthColumns, so both branches end at the same
                // right edge: with a width of 10 and column 0, the formula covers columns 2 to 10
                // here and 0 to 10 in the else branch.
                WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));

                string title;
                // Only a culture name equal to vi-VN (any letter case) picks the Vietnamese title;
                // every other culture falls to the English resource.
                if (Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("VI-VN"))
                {
                    title = Application.Current.Resources["OUTPUT_FORMULA_CTRLCE_VICULTURE"].ToString();
                }
                else //en-us
                {
                    title = Application.Current.Resources["OUTPUT_FORMULA_CTRLCE_ENCULTURE"].ToString();
                }
                WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, title + @": ");
                WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalCellRightBlueText);
                
                c1 = c1 + 2;
                WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), 
                    new CellIndex(r2, c1 + Styles.WeightIntegrationFormulaWidthColumns - 2));

                WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, @"W : " + formula.FullFormula);
                WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalCellTimesNewRomanGreenText);
            }
            else
            {
                WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + Styles.WeightIntegrationFormulaWidthColumns));

                WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, @"W : " + formula.FullFormula);
                WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.FormulaContentCellStyle);
            }
            
            // Skipping two rows leaves one blank row between the formula and the variable table.
            r2 = r2 + 2;


            //row header
            c1 = 0;
            // The tables always start at column 0, whatever column was passed in; the column
            // argument only places the formula row.
            WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 2));
            var label = Application.Current.Resources["OUTPUT_FORMULA_CTRLCE_NETWORK_NODE"].ToString();
            WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
            WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NodeRowHeaderCellStyle);

            c1 = c1 + 3;
            label = Application.Current.Resources["OUTPUT_FORMULA_CTRLCE_NETWORK_INTError_AHP"].ToString();
            WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
            WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NodeRowHeaderCellStyle);

            c1 = c1 + 1;
            label = Application.Current.Resources["ALTERNATIVE_WEIGHT"].ToString();
            WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
            WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NodeRowHeaderCellStyle);

            r2++;

            //row content
            c1 = 0;
            // Each variable takes the first AHP result whose ElementId matches its own; a variable
            // with no match writes no row, so the table has one row per matched variable, not per
            // variable.
            for (var i = 0; i < formula.VariableNames.Count; i++)
            {
                var nodeText = @"";
                var weightText = @"";
                var varName = @"";
                var nodeExisted = false;

                foreach (var ahpResultItem in finalResultsOfAhp)
                {
                    if (ahpResultItem.ElementId.Equals(formula.VariableNames[i].ElementId))
                    {
                        nodeText = ahpResultItem.Text;
                        varName = formula.VariableNames[i].NameInFormula;
                        // The format prints up to 14 decimals and drops trailing zeros, so 0.25
                        // shows as 0.25 and 1 shows as 1.
                        weightText = ahpResultItem.Value.ToString(@"0.##############");
                        nodeExisted = true;
                        break;
                    }
                }

                if (nodeExisted)
                {
                    WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 2));
                    WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, nodeText);
                    WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalStyle);

                    c1 = c1 + 3;
                    WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, varName);
                    WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalCellCenterTimesNewRomanGreenText);
                    
                    c1++;
                    WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, weightText);
                    WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalCellCenterText);

                    c1++;
                    r2++;
                    c1 = 0;
                }
            }
            // c1 is 0 again here because it was reset after each written row, so the second table
            // starts at column 0 after one blank row.
            r2++;

            // A fixed custom height of 41 leaves room for the wrapped header labels, one of which
            // holds an explicit line break.
            curWorksheet.Rows[r2].SetHeight(new RowHeight(41f, true));

            // Header layout: relation name in columns 0 to 2, relation type in 3 to 4, then two
            // columns per variable from column 5, then the integrated and normalized weight
            // columns.
            WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 2));
            label = Application.Current.Resources["CTRL_WEIGHT_SUPER_NETWORK"].ToString();
            WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
            WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NodeRowHeaderWrapCellStyle);

            c1 = c1 + 3;
            WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
            label = Application.Current.Resources["DATA_ALTERNATIVE_WEIGHT"].ToString();
            WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
            WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NodeRowHeaderWrapCellStyle);

            c1 = c1 + 2;
            // Per-network columns appear only when the variable count equals the super-matrix
            // count; the content loop checks the same condition, so header and body columns stay
            // aligned either way.
            if (formula.VariableNames.Count == superMatricesOfNetworks.Count)
            {
                for (var i = 0; i < formula.VariableNames.Count; i++)
                {
                    var nodeText = @"";
                    var nodeExisted = false;

                    foreach (var ahpResultItem in finalResultsOfAhp)
                    {
                        if (ahpResultItem.ElementId.Equals(formula.VariableNames[i].ElementId))
                        {
                            nodeText = ahpResultItem.Text;
                            nodeExisted = true;
                            break;
                        }
                    }
                    // A variable with no matching AHP result gets an empty header column, so the
                    // header keeps the one column per variable that the content loop below writes.
                    if (nodeExisted)
                    {
                        WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
                        // Every 'W' in the variable name becomes 'v', so a name such as W1 is
                        // shown as v1, followed by its node text in brackets.
                        label = formula.VariableNames[i].NameInFormula.Replace('W', 'v');
                        label = label + @" (" + nodeText + @")";
                        WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
                        WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NodeRowHeaderWrapTimesNewRomanCellStyle);
                        c1 = c1 + 2;
                    }
                    else
                    {
                        WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
                        c1 = c1 + 2;
                    }
                }
            }

            WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
            // The newline splits the label into two lines inside the wrapped cell, with the sum
            // hint on the second line.
            label = Application.Current.Resources["CTRL_WEIGHT_SUM1_ORIGINAL"].ToString() + "\n" + @"(W=Wv1+Wv2+...)";
            WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
            WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NodeRowHeaderWrapTimesNewRomanCellStyle);

            c1 = c1 + 2;
            WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
            label = Application.Current.Resources["CTRL_WEIGHT_SUM1_NORMALIZED"].ToString();
            WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
            WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NodeRowHeaderWrapCellStyle);

            r2++;

            //content
            c1 = 0;

            // The total adds up integrated weights of alternative relations only, taking the first
            // integrated weight whose Text equals the relation's Text. For example, alternatives
            // weighted 0.2 and 0.6 give 0.8 and are later shown as 0.25 and 0.75.
            var totalWeightOfIntegration = 0d;
            foreach (var relation in relations)
            {
                if (relation.IsAlternative)
                {
                    foreach (var relationWeight in integratedWeights)
                    {
                        if (relationWeight.Text.Equals(relation.Text))
                        {
                            totalWeightOfIntegration += relationWeight.Weight;
                            break;
                        }
                    }
                }
            }

            // Each relation, criterion or alternative, gets one row; only alternatives receive a
            // normalized weight.
            for (var i = 0; i < relations.Count; i++)
            {
                WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 2));
                label = relations[i].Text;
                WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
                WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalStyle);

                c1 = c1 + 3;

                WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
                if (relations[i].IsAlternative)
                {
                    label = Application.Current.Resources["ALTERNATIVE"].ToString();
                }
                else
                {
                    label = Application.Current.Resources["CRITERIA"].ToString();
                }
                WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
                WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalCellCenterText);

                c1 = c1 + 2;
                
                // Within a row, each variable's ElementId is used as a network id. It picks the
                // relation's first item in that network and the super matrix with that NetworkId,
                // then reads the weight of the item's ItemId from that matrix.
                if (formula.VariableNames.Count == superMatricesOfNetworks.Count)
                {
                    for (var j = 0; j < formula.VariableNames.Count; j++)
                    {
                        WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
                        var superMatrixId = formula.VariableNames[j].ElementId;
                        RelationItemOfNetwork foundRelationItemOfNetwork = null;
                        foreach (var relationItemOfNetwork in relations[i].RelationItemsOfNetwork)
                        {
                            if (relationItemOfNetwork.NetworkId.Equals(superMatrixId))
                            {
                                foundRelationItemOfNetwork = relationItemOfNetwork;
                                break;
                            }
                        }

                        SuperMatricesOfNetwork foundSuperMatrixOfNetwork = null;
                        foreach (var superMatrixOfNetwork in superMatricesOfNetworks)
                        {
                            if (superMatrixOfNetwork.NetworkId.Equals(superMatrixId))
                            {
                                foundSuperMatrixOfNetwork = superMatrixOfNetwork;
                                break;
                            }
                        }
                        if ((foundRelationItemOfNetwork != null) && (foundSuperMatrixOfNetwork != null))
                        {
                            // If the weight lookup throws, the cell is left blank and the rest of
                            // the sheet is still written.
                            try
                            {
                                label = foundSuperMatrixOfNetwork
                                    .GetWeightByElementId(foundRelationItemOfNetwork.ItemId)
                                    .ToString(@"0.##############");
                            }
                            catch (Exception)
                            {
                                label = @"";
                            }
                        }
                        else
                        {
                            // A missing network item or super matrix also gives a blank cell, and
                            // the merge and column step still happen, so later columns do not
                            // shift.
                            label = @"";
                        }
                        
                        WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
                        WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalCellCenterText);
                        c1 = c1 + 2;
                    }
                }

                // label is reused to carry the formatted integrated weight out of the loop;
                // weightNormalized stays 0 when no integrated weight matches the relation's Text.
                var relationExisted = false;
                var weightNormalized = 0d;
                foreach (var relationWeight in integratedWeights)
                {
                    if (relationWeight.Text.Equals(relations[i].Text))
                    {
                        var weight = relationWeight.Weight;
                        
                        label = weight.ToString(@"0.##############");

                        // When the alternatives' total is effectively zero, the normalized weight
                        // is set to 0 instead of dividing, which would give infinity or NaN.
                        if (Math.Abs(totalWeightOfIntegration - 0) < 1E-100d)
                        {
                            weightNormalized = 0d;
                        }
                        else
                        {
                            weightNormalized = relationWeight.Weight / totalWeightOfIntegration;
                        }

                        relationExisted = true;
                        break;
                    }
                }
                // The integrated-weight cell and the two-column step happen only when a matching
                // weight was found.
                if (relationExisted)
                {
                    WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
                    WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, label);
                    WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalCellCenterText);
                    c1 = c1 + 2;
                }

                // An alternative always gets a normalized cell, even when no integrated weight
                // matched, in which case it shows 0; criteria get an empty merged cell.
                if (relations[i].IsAlternative)
                {
                    WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
                    WorksheetHelper.SetValueAsText(curWorksheet, r2, c1, 
                        weightNormalized.ToString(@"0.##############"));
                    WorksheetHelper.SetStyleName(curWorksheet, r2, c1, Styles.NormalCellCenterText);
                }
                else
                {
                    WorksheetHelper.Merge(curWorksheet, new CellIndex(r2, c1), new CellIndex(r2, c1 + 1));
                }

                // After each relation the row advances and the column cursor returns to 0 for the
                // next relation.
                r2++; 
                c1 = 0;
            }
            
            // The count covers every row from the formula row through the last relation row,
            // including the blank separator rows.
            return r2 - r1;
        }
        
        /// <summary>
        /// Gen Content of IntegrationFormula Invoked
        /// </summary>
        private void GenContentOfIntegrationFormulaInvoked(int row, int column,
            List<AhpResultItem> finalResultsOfAhp, List<SuperMatricesOfNetwork> superMatricesOfNetworks,
            List<ElementRelation> relations, CtrlCriteriaIntegerFormula formula,
            List<RelationWeight> integratedWeights)
        {
            // This path always writes the full-result layout into the shared report worksheet.
            int rowCount = GenContentOfIntegrationFormula(true, row, column, finalResultsOfAhp,
                superMatricesOfNetworks, relations, formula, integratedWeights);
            // The extra 1 leaves a blank row between this block and whatever the report writes
            // next at _curRow.
            _curRow = _curRow + rowCount + 1;
        }

        #endregion

        /// <summary>
        /// get full data and gen
        /// </summary>
        public void ReGenFullDataView()
        {
            // Returns without work unless _currentTabIndex is 6 and _genAllDataGrid is set.
            if (_currentTabIndex != 6 || !_genAllDataGrid)
            {
                return;
            }

            // The export fields are reset before generation, so this run starts with the export
            // flag off and an empty report filename rather than settings left from an earlier run.
            _isExportReport = false;
            _filenameExportReport = "";
            _filetypeExportReport = 1;

            StartGenFullData();
        }
    }
}
