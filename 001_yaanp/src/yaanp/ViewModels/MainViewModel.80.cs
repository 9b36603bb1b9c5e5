/*
 * Event handlers for editing the current pairwise judgement matrix through three linked inputs: a
 * matrix grid with a slider, a questionnaire of pairs and a direct list of element weights. An
 * edit writes into _currentJudgementMatrix and regenerates the other representation. Slider and
 * questionnaire edits set relatives and regenerate absolutes; a direct weight edit sets an
 * absolute and regenerates relatives. Status and CR are then refreshed, and a fresh Uuid is
 * stamped on both judgement-matrix collections. Finally, the new values are pushed into the other
 * input controls so every view shows the same data. The grid handlers draw only the upper
 * triangle, with column 0 holding row labels.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    using System.Collections.Generic;

    using Telerik.Windows.Controls.VirtualGrid;

    using yaanp.Models;
    using yaanp.Properties;
    using AnpLib.DataStructure;
    using AnpLib.JudgementMatrix;
    using yaanp.Controls;
    using yaanp.DataStructures;

    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        #region EVENTS

        /// <summary>
        /// Reacts to the event raised by the ZPairwiseSlider's control event ScaleValueChanged
        /// </summary>
        /// <param name="sender">the calling object instance</param>
        /// <param name="e">holds the new and the old value</param>
        public void NormalSliderScaleChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Without event args, a model or a scale type, no value can be clamped or stored, so a
            // warning box is shown and the handler returns without touching the matrix.
            if (e == null || this._model == null || this._model.PairwiseScaleType == null)
            {
                string caption = Application.Current.Resources[Resources.Warning].ToString();
                MessageBox.Show(Application.Current.Resources[Resources.MailformedData].ToString(), caption, MessageBoxButton.OK, MessageBoxImage.Error);
                _dataInconsistentNeedRestart = false;
                return;
            }

            // Only double values are handled; any other NewValue type is ignored silently.
            if (e.NewValue is double)
            {
                double newValue = (double)e.NewValue;

                // Clamps the slider value to the range of the active scale type. For example, on
                // _scale9_5 a value of 7 becomes 5 and 0.1 becomes 0.2. _scale19_9 and unknown
                // types pass the value through unchanged.
                switch (this._model.PairwiseScaleType.TypeOfScale)
                {
                    case ScaleType._scale19_9:
                        break;

                    case ScaleType._scale9_5:
                        const double Scale9To5UpperValue = 5.0;
                        const double Scale9To5LowerValue = 1.0 / 5;
                        if (newValue > Scale9To5UpperValue)
                        {
                            newValue = Scale9To5UpperValue;
                        }

                        if (newValue < Scale9To5LowerValue)
                        {
                            newValue = Scale9To5LowerValue;
                        }

                        break;

                    case ScaleType._scale9_3:
                        const double Scale9To3UpperValue = 3.0;
                        const double Scale9To3LowerValue = 1.0 / 3;
                        if (newValue > Scale9To3UpperValue)
                        {
                            newValue = Scale9To3UpperValue;
                        }

                        if (newValue < Scale9To3LowerValue)
                        {
                            newValue = Scale9To3LowerValue;
                        }

                        break;

                    case ScaleType._scale5_2:
                        const double Scale5To2UpperValue = 2.0;
                        const double Scale5To2LowerValue = 1.0 / 2;
                        if (newValue > Scale5To2UpperValue)
                        {
                            newValue = Scale5To2UpperValue;
                        }

                        if (newValue < Scale5To2LowerValue)
                        {
                            newValue = Scale5To2LowerValue;
                        }

                        break;
                    default:
                        break;
                }
                
                // Nothing is stored unless a grid cell is selected. Its Row and Column index
                // LowerElementsId, so they identify the two compared elements.
                if (this._currentRowColumn != null)
                {
                    this._normalMatrixInput.SetCellValue(this._currentRowColumn, newValue);

                    // The relative value for the selected pair is written first, because the
                    // absolute values, status and CR below are all derived from the relatives.
                    this._currentJudgementMatrix.SetRelative(
                        this._currentJudgementMatrix.LowerElementsId[this._currentRowColumn.Row],
                        this._currentJudgementMatrix.LowerElementsId[this._currentRowColumn.Column],
                        newValue);
                    // Absolutes must be regenerated before RefreshStatus, so the status and
                    // CalcResultMatrix read below reflect the new relative value.
                    this._currentJudgementMatrix.GenAbsolutesByRelatives();
                    this._currentJudgementMatrix.RefreshStatus();

                    // Both collections receive the same new Guid string, so their Uuids stay equal
                    // after every edit.
                    this._model.JudgementMatricesData.Uuid = Guid.NewGuid().ToString();
                    this._model.JudgementMatricesWithoutData.Uuid = this._model.JudgementMatricesData.Uuid;
                    
                    // The tree node for this matrix is looked up by upper element and owner
                    // cluster. If none is found, only the tree status update is skipped.
                    MatrixItemOfTree matrixTreeItem = this.GetMatrixTreeNodeByIds(
                        this._currentJudgementMatrix.UpperElementId, this._currentJudgementMatrix.OwnerClusterId);
                    
                    if (matrixTreeItem != null)
                    {
                        matrixTreeItem.Status = this._currentJudgementMatrix.Status;
                    }
                    
                    // CR is shown with the "0.##%" format, so a CR of 0.0834 displays as "8.34%".
                    double currentMatrixCR = this._currentJudgementMatrix.CalcResultMatrix.CR;
                    this.CurrentMatrixConsistentString = currentMatrixCR.ToString("0.##%");
                    this.CurrentMatrixConsistentValue = currentMatrixCR;
                    this.RebindNormalMatrixLowerLevel();
                    this.RebindQuickWeights(false);

                    // Copies the relative values into the questionnaire input and the absolute
                    // values into the direct input, so all three views show the edited matrix.
                    var relativeValues = new List<double>(this._currentJudgementMatrix.RelativeValues.Count);
                    foreach(RelativeValue relativeValue in this._currentJudgementMatrix.RelativeValues)
                    {
                        relativeValues.Add(relativeValue.Value);
                    }
                    this._questionMatrixInput.SetValues(relativeValues);

                    var absoluteValues = new List<double>(this._currentJudgementMatrix.AbsolutValues.Count);
                    foreach(AbsolutValue absoluteValue in this._currentJudgementMatrix.AbsolutValues)
                    {
                        absoluteValues.Add(absoluteValue.Value);
                    }
                    this._directMatrixInput.SetValues(absoluteValues);

                    this.Dirty = true;
                }
            }
        }
        
        /// <summary>
        /// Cancels a single-cell selection on or below the diagonal. Grid column 0 is the label
        /// column, so matrix column = ColumnIndex - 1. At row 2, column 3 maps to matrix column 2
        /// (the diagonal) and is cancelled; column 4 maps to 3 and is allowed.
        /// </summary>
        public void JudgementMatrixGridSelectedCellsChanging(object sender, VirtualGridSelectedCellsChangingEventArgs e)
        {
            if (e.AddedCells != null && e.AddedCells.Count() == 1 && e.AddedCells[0].ColumnIndex - 1 <= e.AddedCells[0].RowIndex)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// the custom event handler for the matrix telerik virtualgrid's selected cells changed event
        /// </summary>
        public void JudgementMatrixOnSelectedCellsChanged(object sender, VirtualGridSelectedCellsChangedEventArgs e)
        {
        }

        public void JudgementMatrixGridCurrentCellChanged(object sender, VirtualGridCurrentCellChangedEventArgs e)
        {
        }

        public void JudgementMatrixGridOverlayBrushesNeeded(object sender, OverlayBrushesEventArgs e)
        {
            // Supplies three brushes taken from the application resources by key; a missing key or
            // a non-Brush resource adds null.
            e.Brushes.Add(Application.Current.Resources["线条白LightWhite"] as Brush);
            e.Brushes.Add(Application.Current.Resources["底色白色"] as Brush);
            e.Brushes.Add(Application.Current.Resources["底色灰"] as Brush);
        }

        /// <summary>
        /// the custom event handler for the matrix telerik virtualgrid's cell decoration needed event
        /// </summary>
        public void JudgementMatrixGridCellDecorationsNeeded(object sender, CellDecorationEventArgs e)
        {
            // Column 0 (labels) gets the gray background. Cells on or below the diagonal, with the
            // same one-column offset as the selection check, get the white background.
            // Upper-triangle cells keep the default.
            if (e.ColumnIndex == 0)
            {
                e.Background = Application.Current.Resources["底色灰"] as Brush;
            }
            else if (e.ColumnIndex - 1 <= e.RowIndex)
            {
                e.Background = Application.Current.Resources["底色白色"] as Brush;
            }
        }

        /// <summary>
        /// the custom event handler for the matrix telerik gird's headerValueEvent
        /// </summary>
        public void JudgementMatrixGridHeaderValueNeeded(object sender, HeaderValueEventArgs e)
        {
            // Header 0 sits above the label column and shows the current consistency value. Header
            // i names lower element i - 1, because of the label-column offset.
            int index = e.Index;
            if (index == 0)
            {
                e.Value = this._currentConsistentOfJudgementMatrix;
            }
            else if (this._currentJudgementMatrix != null)
            {
                string lowerElementId = this._currentJudgementMatrix.LowerElementsId[index - 1];
                ModelElement lowerElement = this._model.AnpModelData.GetElementById(lowerElementId);
                e.Value = lowerElement.MainText;
            }
        }

        public void JudgementMatrixGridCellValueNeeded(object sender, CellValueEventArgs e)
        {
            // Column 0 shows the row's element text. Because RowIndex >= ColumnIndex - 1 always
            // holds when ColumnIndex is 0, the check below then returns with the label as the
            // value.
            if (e.ColumnIndex == 0 && this._currentJudgementMatrix != null)
            {
                string lowerElementId = this._currentJudgementMatrix.LowerElementsId[e.RowIndex];
                ModelElement lowerElement = this._model.AnpModelData.GetElementById(lowerElementId);
                e.Value = lowerElement.MainText;
            }

            // The diagonal and lower triangle get no value; only upper-triangle cells display
            // judgements.
            if (e.RowIndex >= e.ColumnIndex - 1)
            {
                return;
            }

            // -1 marks "no value". It stays when there is no matrix or GetRelative throws, and any
            // negative relative also yields an empty cell.
            double cellValue = -1d;

            if (this._currentJudgementMatrix != null)
            {
                try
                {
                    cellValue = this._currentJudgementMatrix.GetRelative(
                        this._currentJudgementMatrix.LowerElementsId[e.RowIndex],
                        this._currentJudgementMatrix.LowerElementsId[e.ColumnIndex - 1]);
                }
                catch (Exception)
                {
                    cellValue = -1.0d;
                }
            }

            if (cellValue < 0)
            {
                e.Value = string.Empty;
                return;
            }

            // The relative is shown as a percentage, so a stored relative of 3 displays as "300%"
            // and 0.5 as "50%".
            e.Value = cellValue.ToString("0.##%");
        }


        /// <summary>
        /// Reacts to the selection changed event of the matrix input tab control
        /// </summary>
        /// <param name="sender">the calling object instance</param>
        /// <param name="e">holds the selected tab</param>
        public void RadTabControlMatrixInputSelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Focuses the normal matrix input when the newly selected tab is a RadTabItem whose
            // header text equals Resources.EnumDirectInput.
            if (e.AddedItems != null && e.AddedItems.Count == 1 && e.AddedItems[0] is RadTabItem)
            {
                if (((RadTabItem)e.AddedItems[0]).Header.ToString() == Resources.EnumDirectInput)
                {
                    this._normalMatrixInput.Focus();
                }
            }
        }

        /// <summary>
        /// Reacts to the event raised by the ZQuestionnaireMatrixInput's control event ScaleChanged
        /// </summary>
        /// <param name="sender">the calling object instance</param>
        /// <param name="e">holds the new and the old value of the ScaleChanged event</param>
        public void QuestionnaireMatrixInputScaleChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this._currentJudgementMatrix == null)
            {
                return;
            }

            // NewValue is cast straight to RowColumn. Row is an index into RelativeValues (one
            // compared pair), and Column is the zero-based position chosen on the scale.
            var lastP = ((RowColumn)e.NewValue).Row;
            var lastSelected = ((RowColumn)e.NewValue).Column;

            double newRelativeValue;
            // A negative position means the answer was cleared. -1 is stored as the relative,
            // which the grid cell handler then shows as an empty cell.
            if (lastSelected < 0)
            {
                newRelativeValue = -1d;
                this._currentJudgementMatrix.SetRelative(
                    this._currentJudgementMatrix.RelativeValues[lastP].Element1Id,
                    this._currentJudgementMatrix.RelativeValues[lastP].Element2Id,
                    newRelativeValue);
            }
            else
            {
                // Maps the zero-based position to a scale index and then to its level value. A
                // reciprocal scale stores 1 / value, so 3 becomes 0.333. Otherwise 1 - value is
                // stored, so 0.7 becomes 0.3.
                var scaleIndex = this._model.PairwiseScaleType.GetIndexByZeroBasedIndex(lastSelected);
                var scaleValue = this._model.PairwiseScaleType.GetScaleLevelValueByIndex(scaleIndex);

                if (this._model.PairwiseScaleType.IsReciprocal)
                {
                    scaleValue = 1.0 / scaleValue;
                }
                else
                {
                    scaleValue = (1.0 - scaleValue);
                }

                newRelativeValue = scaleValue;
                this._currentJudgementMatrix.SetRelative(
                    this._currentJudgementMatrix.RelativeValues[lastP].Element1Id,
                    this._currentJudgementMatrix.RelativeValues[lastP].Element2Id,
                    scaleValue);
            }

            // Same order as the slider path: absolutes are derived from the new relative before
            // status and CR are read.
            this._currentJudgementMatrix.GenAbsolutesByRelatives();
            this._currentJudgementMatrix.RefreshStatus();

            this._model.JudgementMatricesData.Uuid = Guid.NewGuid().ToString();
            this._model.JudgementMatricesWithoutData.Uuid = this._model.JudgementMatricesData.Uuid;

            MatrixItemOfTree matrixTreeItem = this.GetMatrixTreeNodeByIds(
                this._currentJudgementMatrix.UpperElementId, this._currentJudgementMatrix.OwnerClusterId);
            
            if (matrixTreeItem != null)
            {
                matrixTreeItem.Status = this._currentJudgementMatrix.Status;
            }

            double currentMatrixCR = this._currentJudgementMatrix.CalcResultMatrix.CR;
            this.CurrentMatrixConsistentString = currentMatrixCR.ToString("0.##%");
            this.CurrentMatrixConsistentValue = currentMatrixCR;

            this.RebindNormalMatrixLowerLevel();
            this.RebindQuickWeights(false);

            //update normal matrix input
            int rowIndex = -1;
            int columnIndex = -1;
            for (int i = 0; i < this._currentJudgementMatrix.LowerElementsId.Count; i++)
            {
                if (this._currentJudgementMatrix.LowerElementsId[i].Equals(
                    this._currentJudgementMatrix.RelativeValues[lastP].Element1Id))
                {
                    rowIndex = i;
                    break;
                }

            }

            for (int i = 0; i < this._currentJudgementMatrix.LowerElementsId.Count; i++)
            {
                if (this._currentJudgementMatrix.LowerElementsId[i].Equals(
                    this._currentJudgementMatrix.RelativeValues[lastP].Element2Id))
                {
                    columnIndex = i;
                    break;
                }
            }

            if (rowIndex >= 0 && columnIndex >= 0)
            {
                RowColumn selectedRowCol = new RowColumn(rowIndex, columnIndex);
                this._normalMatrixInput.SetCellValue(selectedRowCol, newRelativeValue);
            }

            //update direct matrix input
            List<double> absoluteValues = new List<double>(this._currentJudgementMatrix.AbsolutValues.Count);
            foreach (AbsolutValue absoluteValue in this._currentJudgementMatrix.AbsolutValues)
            {
                absoluteValues.Add(absoluteValue.Value);
            }
            this._directMatrixInput.SetValues(absoluteValues);
            this.Dirty = true;
        }

        /// <summary>
        /// Reacts to the event raised by the ZDirectMatrixInput's control event EndEdit
        /// </summary>
        /// <param name="sender">the calling object instance</param>
        /// <param name="e">holds the edited element weight</param>
        public void DirectMatrixInputEndEdit(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A weight edit runs the derivation the other way: the absolute is set and the
            // relatives are regenerated from the absolutes.
            if (this._currentJudgementMatrix == null)
            {
                return;
            }

            if (e.NewValue is ElementWeight)
            {
                var item = (ElementWeight)e.NewValue;
                this._currentJudgementMatrix.SetAbsolute(item.Id, item.Weight);
                this._currentJudgementMatrix.GenRelativesByAbsolutes();

                // A fresh Uuid is shared by both collections, as in the other edit paths.
                this._model.JudgementMatricesData.Uuid = Guid.NewGuid().ToString();
                this._model.JudgementMatricesWithoutData.Uuid = this._model.JudgementMatricesData.Uuid;

                // Status, tree node, CR, grid, slider and questionnaire are all refreshed from the
                // regenerated relatives in one helper.
                this.RebindRelativeAfterAbsoluteValueSet();
                this.Dirty = true;
            }
        }

        /// <summary>
        /// Reacts to the event raised by the ComboBox control maxInfluentItemSelect event
        /// </summary>
        /// <param name="sender">the calling object instance</param>
        /// <param name="e">holds the eventData</param>
        public void ComboBoxMaxInfluencedItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stores the chosen show count from the first added item, then rebinds the lower-level
            // view with it.
            if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is MaxInfluencedItem)
            {
                MaxInfluencedItem maxInfluencedItem = (MaxInfluencedItem)e.AddedItems[0];
                this._maxInfluencedItemsCount = maxInfluencedItem.ShowCount;
                this.RebindNormalMatrixLowerLevel();
            }
        }

        #endregion EVENTS

        /// <summary>
        /// Refreshes every view after absolute values change: status and tree node first, then CR
        /// and quick weights, then every upper-triangle grid cell, the slider and the
        /// questionnaire. It returns early when no matrix is current.
        /// </summary>
        private void RebindRelativeAfterAbsoluteValueSet()
        {
            if (this._currentJudgementMatrix == null)
            {
                return;
            }

            this._currentJudgementMatrix.RefreshStatus();

            MatrixItemOfTree matrixTreeItem = this.GetMatrixTreeNodeByIds(
                this._currentJudgementMatrix.UpperElementId, this._currentJudgementMatrix.OwnerClusterId);

            if (matrixTreeItem != null)
            {
                matrixTreeItem.Status = this._currentJudgementMatrix.Status;
            }

            // CR, the lower-level view and quick weights are refreshed only when a result matrix
            // exists. The grid, slider and questionnaire updates below run either way.
            if (this._currentJudgementMatrix.CalcResultMatrix != null)
            {
                double currentMatrixCR = this._currentJudgementMatrix.CalcResultMatrix.CR;

                this.CurrentMatrixConsistentString = currentMatrixCR.ToString("0.##%");
                this.CurrentMatrixConsistentValue = currentMatrixCR;

                this.RebindNormalMatrixLowerLevel();
                this.RebindQuickWeights(false);
            }

            // Visits only cells with column > row, the upper triangle. For three elements these
            // are (0,1), (0,2) and (1,2).
            for (int IRow = 0; IRow < this._currentJudgementMatrix.LowerElementsId.Count; IRow++)
            {
                for (int iColumn = 0; iColumn < this._currentJudgementMatrix.LowerElementsId.Count; iColumn++)
                {
                    if (iColumn <= IRow)
                    {
                        continue;
                    }

                    var selectedRowCol = new RowColumn(IRow, iColumn);

                    string element1Id = this._currentJudgementMatrix.LowerElementsId[IRow];
                    string element2Id = this._currentJudgementMatrix.LowerElementsId[iColumn];

                    double relativeValue = this._currentJudgementMatrix.GetRelative(element1Id, element2Id);

                    this._normalMatrixInput.SetCellValue(selectedRowCol, relativeValue);
                }
            }

            // A selected cell value above -100 counts as a valid selection and drives the slider.
            // Otherwise cell (0,1) is selected and checked again; if that still fails, the slider
            // is left unchanged.
            if (this._normalMatrixInput.SelectedCellValue > -100d)
            {
                this._normalSlider.SetValue(this._normalMatrixInput.SelectedCellValue);
            }
            else
            {
                this._normalMatrixInput.SelectCell(0, 1);
                if (this._normalMatrixInput.SelectedCellValue > -100d)
                {
                    this._normalSlider.SetValue(this._normalMatrixInput.SelectedCellValue);
                }
            }

            List<double> allRelativeValues;
            // Copies all relative values, in RelativeValues order, into the questionnaire input so
            // it matches the regenerated relatives.
            allRelativeValues = new List<double>(this._currentJudgementMatrix.RelativeValues.Count);
            foreach (var relativeValue in this._currentJudgementMatrix.RelativeValues)
            {
                allRelativeValues.Add(relativeValue.Value);
            }
            this._questionMatrixInput.SetValues(allRelativeValues);
        }
    }
}
