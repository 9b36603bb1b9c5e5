/*
 * Loads the judgement matrix picked in the matrix tree into three editors: a grid of relative
 * values, a pairwise question list and a list of direct weights. A left-button release on the tree
 * resolves the selected item to one of the current expert's matrices and stores it in both
 * _currentJudgementMatrix and _model.CurrentJm. When the model has more than one network, it also
 * builds a caption from the control layer. It then fills each editor from that matrix and sets the
 * scale direction under guard flags. Selecting a grid cell later reads _currentJudgementMatrix to
 * put the row and column element names and the cell value on the slider. Switching matrix input
 * off clears every editor.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.DataStructures;
using yaanp.Models;
using yaanp.Controls;
using yaanp.Controls.ViewModels;
using yaanp.Properties;
using System.Linq;
using System.Windows.Input;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed.FormatProviders;

namespace yaanp.ViewModels
{
    public partial class MainViewModel:Screen
    {
        /// <summary>
        /// Turning input off clears all three editors and resets the slider to empty labels and a
        /// value of -1.0. Turning it on clears nothing, because the tree handler refills the
        /// editors right after enabling. The notification is raised after the clearing, and it is
        /// raised on every assignment, even when the value does not change.
        /// </summary>
        public bool IsMatrixInputEnabled
        {
            get { return _isMatrixInputEnabled; }
            set
            {
                _isMatrixInputEnabled = value;
                if (!_isMatrixInputEnabled)
                {
                    _normalMatrixInput.ClearMatrix();
                    _normalSlider.TextLower = "";
                    _normalSlider.TextUpper = "";
                    _normalSlider.SetValue(-1.0);
                    _questionMatrixInput.ClearMatrix();
                    _directMatrixInput.ClearMatrix();
                }
                NotifyOfPropertyChange(() => IsMatrixInputEnabled);
            }
        }

        /// <summary>
        /// Only stores and notifies. The tree handler turns it off when no experts exist, and
        /// nothing in this part turns it back on.
        /// </summary>
        public bool IsMatrixTreeEnabled
        {
            get { return _isMatrixTreeEnabled; }
            set
            {
                _isMatrixTreeEnabled = value;
                NotifyOfPropertyChange(() => IsMatrixTreeEnabled);
            }
        }

        /// <summary>
        /// Replacing the collection raises the notification. Adding or removing rows inside the
        /// same collection is reported by ObservableCollection itself, not by this setter.
        /// </summary>
        public ObservableCollection<JudgementMatrixRowBase> CurrentMatrix
        {
            get { return _currentMatrix; }
            set
            {
                _currentMatrix = value;
                NotifyOfPropertyChange(() => CurrentMatrix);
            }
        }

        /// <summary>
        /// Replacing the view model raises the notification so bindings re-read it.
        /// </summary>
        public QuickWeightViewModel QuickWeightVm
        {
            get { return _quickWeightVm; }
            set
            {
                _quickWeightVm = value;
                NotifyOfPropertyChange(() => QuickWeightVm);
            }
        }

        /// <summary>
        /// Runs on a left-button release over the matrix tree. It returns silently when there is no
        /// model data or after an earlier load failed. When no expert exists, it disables the tree
        /// and shows a message. Otherwise it acts only if the sender is a RadTreeView whose
        /// selected item is a MatrixItemOfTree; any other sender or selection does nothing.
        /// </summary>
        public void MatrixTreeMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_model.AnpModelData == null)
            {
                return;
            }

            if (_dataInconsistentNeedRestart)
            {
                return;
            }

            // Experts must be non-null and non-empty. Either case falling through goes to the else
            // branch, which disables the tree.
            if (_model.Experts != null && _model.Experts.Count>0)
            {
                if (sender is RadTreeView)
                {
                    var treeView = (RadTreeView)sender;
                    if (treeView.SelectedItem is MatrixItemOfTree)
                    {
                        try
                        {
                            var curren7tSelectedMatrixItem = (MatrixItemOfTree)treeView.SelectedItem;

                            // An item with neither an Id nor an owner id is not bound to any
                            // matrix. It shows the prompt caption, blanks the other texts and
                            // switches input off, which clears the editors through the setter.
                            if (curren7tSelectedMatrixItem.Id == null && curren7tSelectedMatrixItem.IdOfOwner == null)
                            {
                                var msg = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_请选择判断矩阵");
                                CurrentSelectedMatrixUpperElementText = msg;
                                PairwiseComparisonsWithRespectToText = "";
                                CurrentSelectedMatrixQuestionaryPromotMsgFull = "";
                                CurrentSelectedMatrixDirectPromotMsgFull = "";
                                IsMatrixInputEnabled = false;
                                return;
                            }

                            // Enabling here does not clear the editors; their contents are
                            // replaced further down once a matrix is found.
                            IsMatrixInputEnabled = true;

                            var currentSelectedMatrixElementId = (string)curren7tSelectedMatrixItem.Id;

                            //1.获取判断矩阵上层元素名称
                            string upperElementId = null;
                            string networkName = null;
                            // The network search runs only with more than one network. With a
                            // single network, upperElementId stays null and the caption is just
                            // the item text. Matching uses Contains, so a cluster or node id that
                            // merely contains the selected id as a substring also matches; the
                            // first network in collection order that matches wins.
                            if (_model.AnpModelData.Networks.Count>1)
                            {
                                foreach (var network in _model.AnpModelData.Networks)
                                {
                                    foreach (var modelElement in network.Clusters)
                                    {
                                        if (modelElement != null && modelElement.Id.Contains(currentSelectedMatrixElementId))
                                        {
                                            networkName = network.CtrlCriterionId;
                                            // This break leaves only the cluster loop. The node
                                            // loop still runs, but any match there lies in the
                                            // same network and writes the same value; the check
                                            // below then stops the outer loop.
                                            break;
                                        }
                                    }

                                    foreach (var modelElement in network.Nodes)
                                    {
                                        if (modelElement != null && modelElement.Id.Contains(currentSelectedMatrixElementId))
                                        {
                                            networkName = network.CtrlCriterionId;
                                            break;
                                        }
                                    }

                                    if (networkName != null)
                                    {
                                        break;
                                    }
                                }

                                // networkName holds the matched network's CtrlCriterionId, and
                                // that id is again matched by substring against the control-layer
                                // tree node ids.
                                if (networkName != null)
                                {
                                    foreach (AhpTreeNode item in _model.AnpModelData.ControlLayerTree.GetAllNode())
                                    {
                                        // The first control-layer tree node whose id contains the
                                        // network's criterion id supplies the caption, so the order
                                        // returned by GetAllNode decides which node is used.
                                        if (item != null && item.Element.Id.Contains(networkName))
                                        {
                                            upperElementId = item.Element.MainText;
                                            break;
                                        }
                                    }
                                }
                            }

                            // With a control-layer caption, the text is item text + resource +
                            // upper text + resource; for item "A" and upper element "C" it reads
                            // "A", the first resource, "C", then the second resource.
                            if (upperElementId != null)
                            {
                                CurrentSelectedMatrixUpperElementText = (string)((string)curren7tSelectedMatrixItem.Text + UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_网络层对")) + ((string)upperElementId + UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_关于"));
                            }
                            else
                            {
                                CurrentSelectedMatrixUpperElementText = (string)curren7tSelectedMatrixItem.Text;
                            }

                            // The heading is a fixed resource string, independent of the
                            // selection.
                            string pairwiseComparisonsWithRespectToText = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_与下列元素相关的成对比较");
                            PairwiseComparisonsWithRespectToText = pairwiseComparisonsWithRespectToText;

                            // Each prompt wraps the selected item's text between a leading and a
                            // trailing resource string.
                            var tip1First = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_问卷调查提示_前面");
                            var tip1Last = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_问卷调查提示_后面");
                            CurrentSelectedMatrixQuestionaryPromotMsgFull = tip1First + (string)curren7tSelectedMatrixItem.Text + tip1Last;

                            var tip2First = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_直接输入比例提示_前面");
                            var tip2Last = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_直接输入比例提示_后面");
                            CurrentSelectedMatrixQuestionaryPromotMsgFull = tip2First + (string)curren7tSelectedMatrixItem.Text + tip2Last;

                            var tip3First = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_直接输入比例提示_前面");
                            var tip3Last = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_直接输入比例提示_后面");
                            // The direct-input prompt uses the same leading and trailing resource
                            // keys as the preceding assignment.
                            CurrentSelectedMatrixDirectPromotMsgFull = tip3First + (string)curren7tSelectedMatrixItem.Text + tip3Last;

                            JudgementMatrix selectedJudgementMatrix = null;
                            // Without an owner cluster id the node's id is looked up as the upper
                            // element of a control matrix, then of a cluster matrix; with one, both
                            // ids pick the node matrix, all in the current expert's matrices.
                            if (curren7tSelectedMatrixItem.IdOfOwner==null)
                            {
                                // If both lookups return null, the handler shows the not-found
                                // message and returns before _currentJudgementMatrix changes. The
                                // cell handler then still reads the previously loaded matrix.
                                selectedJudgementMatrix = _currentExpert.Matrices.GetMatrixByUpperOfControlMatrix(currentSelectedMatrixElementId);//这是使用该节点Id在JudgementMatrices里面进行Key匹配查找
                                if (selectedJudgementMatrix == null)
                                {
                                    selectedJudgementMatrix = _currentExpert.Matrices.GetMatrixByUpperOfClusterMatrix(currentSelectedMatrixElementId);//这是使用该节点下面的子节点Id在JudgementMatrices里面进行Key匹配查找
                                    if (selectedJudgementMatrix == null)
                                    {
                                        var msg = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_未选择正确的判断矩阵");
                                        MessageBox.Show(UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_该判断矩阵未找到"), msg, MessageBoxButton.OK, MessageBoxImage.Hand);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Node matrices need both the selected id and the owner id. A null
                                // result returns the same way, leaving the earlier matrix current.
                                selectedJudgementMatrix = _currentExpert.Matrices.GetMatricesByUpperAnClusterIDOfNodeMatrix(currentSelectedMatrixElementId, curren7tSelectedMatrixItem.IdOfOwner);
                                if (selectedJudgementMatrix == null)
                                {
                                    var msg = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_未选择正确的判断矩阵");
                                    MessageBox.Show(UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_该判断矩阵未找到"), msg, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    return;
                                }
                            }

                            // Both fields refer to the same matrix instance, so the view model and
                            // the model see one object.
                            _currentJudgementMatrix = selectedJudgementMatrix;
                            _model.CurrentJm = selectedJudgementMatrix;

                            // Clearing the remembered cell keeps a row and column from the
                            // previous matrix from being applied to this one; the cell handler
                            // sets it again on the next selection.
                            _currentRowColumn = null;

                            var lowerElementTexts = new List<string>();//乘对比较矩阵行列对应元素名
                            var lowerElementIds = new List<string>();

                            // Texts and ids are collected in LowerElementsId order, which is the
                            // row and column order of the grid. If GetElementById returns null for
                            // an id, the member access throws and the catch below marks the data
                            // inconsistent.
                            foreach (var currentLowerElementId in _currentJudgementMatrix.LowerElementsId)
                            {
                                string lowerElementIdStr=_model.AnpModelData.GetElementById(currentLowerElementId).Id.ToString();
                                lowerElementIds.Add(lowerElementIdStr);
                                string lowerElementText = (string)_model.AnpModelData.GetElementById(currentLowerElementId).MainText;
                                lowerElementTexts.Add(lowerElementText);
                            }

                            // A matrix without relative values has them generated from its
                            // absolute values before they are copied.
                            if (_currentJudgementMatrix.RelativeValues == null)
                            {
                                _currentJudgementMatrix.GenRelativesByAbsolutes();
                            }
                            // The matrix is square over LowerElementsId; each cell is read with
                            // GetRelative.
                            var relativeValues = new double[_currentJudgementMatrix.LowerElementsId.Count][];
                            // For n lower elements this builds n rows of n doubles. With 3
                            // elements that gives 3 arrays of 3 and 9 GetRelative calls below,
                            // including the diagonal. With no elements, the array is empty.
                            for (int i = 0; i < _currentJudgementMatrix.LowerElementsId.Count; i++)
                            {
                                relativeValues[i] = new double[_currentJudgementMatrix.LowerElementsId.Count];
                            }

                            for (int row = 0; row < _currentJudgementMatrix.LowerElementsId.Count; row++)
                            {
                                for (int column = 0; column < _currentJudgementMatrix.LowerElementsId.Count; column++)
                                {
                                    relativeValues[row][column] = _currentJudgementMatrix.GetRelative(_currentJudgementMatrix.LowerElementsId[row], _currentJudgementMatrix.LowerElementsId[column]);
                                }
                            }

                            // The grid is cleared before the new labels and values are set; setting
                            // MatrixData rebuilds the editor from the new matrix, and its first cell
                            // is selected last (no cell of the previous matrix is carried over).
                            _normalMatrixInput.ClearMatrix();
                            _normalMatrixInput.LowerElementTexts = lowerElementTexts;
                            _normalMatrixInput.LowerElementIds = lowerElementIds;
                            _normalMatrixInput.MatrixData = relativeValues;
                            _normalMatrixInput.SelectFirstCell();

                            // The window cursor is set back to the arrow once the grid is filled.
                            _mainViewWindow.Cursor = Cursors.Arrow;
                            // The scale is given to the question editor before its pairwise
                            // values, so the indices computed below refer to this same scale.
                            _questionMatrixInput.MatrixScale = _model.PairwiseScaleType;
                            var pairwiseValues = new List<PairwiseValue>();
                            foreach (var relativeValue in _currentJudgementMatrix.RelativeValues)
                            {
                                string lowElementId = relativeValue.Element1Id;
                                string lowElementText = null;

                                string highElementId = relativeValue.Element2Id;
                                string highElementText = null;

                                double changedValue;
                                int valueIndex;
                                PairwiseValue pwv;
                                // Element1Id is shown as the lower element and Element2Id as the
                                // higher one. A non-reciprocal scale stores the complement, so a
                                // relative value of 0.3 becomes 0.7 before the scale maps it to an
                                // index.
                                if (!_model.PairwiseScaleType.IsReciprocal)
                                {
                                    lowElementText = (string)_model.AnpModelData.GetElementById(relativeValue.Element1Id).MainText;
                                    highElementText = (string)_model.AnpModelData.GetElementById(relativeValue.Element2Id).MainText;

                                    changedValue = 1.0 - relativeValue.Value;
                                    valueIndex = _model.PairwiseScaleType.GetSimilarIndexByDoubleValue(changedValue);
                                    pwv = new PairwiseValue(lowElementId, highElementId, lowElementText, highElementText, valueIndex);
                                    pairwiseValues.Add(pwv);
                                }
                                else
                                {
                                    lowElementText = (string)_model.AnpModelData.GetElementById(relativeValue.Element1Id).MainText;
                                    highElementText = (string)_model.AnpModelData.GetElementById(relativeValue.Element2Id).MainText;

                                    // A reciprocal scale inverts the value, so 3 becomes 0.333…
                                    // and 0.25 becomes 4 before mapping. A stored zero yields
                                    // positive infinity rather than an exception, and the index
                                    // then depends on how the scale treats it.
                                    changedValue = 1.0 / relativeValue.Value;
                                    valueIndex = _model.PairwiseScaleType.GetSimilarIndexByDoubleValue(changedValue);
                                    pwv = new PairwiseValue(lowElementId, highElementId, lowElementText, highElementText, valueIndex);

                                    pairwiseValues.Add(pwv);
                                }
                            }

                            _questionMatrixInput.PairwiseValues = pairwiseValues;

                            var elementWeightsOfDirectInput = new List<ElementWeight>();
                            // The direct editor gets one entry per absolute value with the
                            // element's text and the raw value, unconverted. A missing element
                            // throws here as in the grid loop.
                            foreach (var varible in _currentJudgementMatrix.AbsolutValues)
                            {
                                string id = varible.ElementId;
                                string text = (string)_model.AnpModelData.GetElementById(id).MainText;
                                double value = varible.Value;
                                ElementWeight ew = new ElementWeight(id, text, value);

                                elementWeightsOfDirectInput.Add(ew);
                            }

                            _directMatrixInput.ElementWeights = elementWeightsOfDirectInput;

                            // Both guard flags are set only around the scale assignment and
                            // restored right after it, so code reacting to the scale change can
                            // tell this load apart from a user toggle. No finally block restores
                            // them if the assignment throws; the catch below handles that case.
                            if (_currentJudgementMatrix.IsInversely)
                            {
                                _isChangeCurrentMatrixInitDirectOrInverseFlag = true;
                                _isSetToDirtyWhenScaleDirectChanged = false;
                                IsScaleInverse = true;
                                _isSetToDirtyWhenScaleDirectChanged = true;
                                _isChangeCurrentMatrixInitDirectOrInverseFlag = false;
                            }
                            else
                            {
                                _isChangeCurrentMatrixInitDirectOrInverseFlag = true;
                                _isSetToDirtyWhenScaleDirectChanged = false;
                                IsScaleDirect = true;
                                _isSetToDirtyWhenScaleDirectChanged = true;
                                _isChangeCurrentMatrixInitDirectOrInverseFlag = false;
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception while loading a matrix sets this flag for good, and
                            // from then on every click on the tree returns at the early check, so
                            // no further matrix can be loaded in this session. The half-loaded
                            // editors are cleared by switching input off, and the user is told.
                            _dataInconsistentNeedRestart = true;
                            IsMatrixInputEnabled = false;
                            // The title and text come from application-level resources looked up
                            // by the keys in Resources, not from the UI language resource manager.
                            MessageBox.Show(Application.Current.Resources[Resources.MailformedData].ToString(), Application.Current.Resources[Resources.Warning].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
            else
            {
                // Without experts, the tree is disabled and a resource message is shown. Nothing
                // in this handler re-enables the tree.
                IsMatrixTreeEnabled = false;
                var msg = UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_未选择正确的判断矩阵");
                MessageBox.Show(UiLanguageResourceManager.ResourceManager.GetString("MainViewModel_MatrixTreeMouseLeftButtonUp_需要先分配专家权重_可以使用专家自动分配权重"), msg, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Handles a grid selection change and ignores a null value or anything that is not
        /// MatrixCellData. The row and column indices are mapped to element ids through
        /// LowerElementsId, so a matrix must already be loaded and the indices must lie within its
        /// element count.
        /// </summary>
        public void NormalMatrixInputSelectedCellChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != null && e.NewValue is MatrixCellData)
            {
                var matrixCellData = (MatrixCellData)e.NewValue;

                double value = matrixCellData.Value;
                // The selected cell is remembered for later use and reset whenever a new matrix is
                // loaded.
                _currentRowColumn = matrixCellData.ChangedRowColumn;

                var lowerIndex = _currentJudgementMatrix.LowerElementsId[matrixCellData.ChangedRowColumn.Row];
                var higherIndex = _currentJudgementMatrix.LowerElementsId[matrixCellData.ChangedRowColumn.Column];

                // The null-conditional access gives a null label for an id with no element,
                // instead of throwing.
                var lowerText = _model.AnpModelData.GetElementById(lowerIndex)?.MainText;
                var higherText = _model.AnpModelData.GetElementById(higherIndex)?.MainText;

                // The column element labels the lower end of the slider and the row element labels
                // the upper end. For elements A, B and C, the cell at row 0, column 2 shows C
                // below, A above, and that cell's value.
                _normalSlider.TextLower = higherText;
                _normalSlider.TextUpper = lowerText;
                _normalSlider.SetValue(value);
            }

        }
    }
}
