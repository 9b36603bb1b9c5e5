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
        public bool IsMatrixInputEnabled
        {
            get { return _isMatrixInputEnabled; }
            set
            {
                _isMatrixInputEnabled = value;
                // Switching input off clears all three editors and puts the slider at -1.0 with
                // empty labels, so nothing from the previous matrix stays visible.
                if (!_isMatrixInputEnabled)
                {
                    _normalMatrixInput.Reset();
                    _normalSlider.TextLower = "";
                    _normalSlider.TextUpper = "";
                    _normalSlider.SetValue(-1.0);
                    _questionMatrixInput.Clear();
                    _directMatrixInput.Clear();
                }
                NotifyOfPropertyChange(() => IsMatrixInputEnabled);
            }
        }

        public bool IsMatrixTreeEnabled
        {
            get { return _isMatrixTreeEnabled; }
            set
            {
                _isMatrixTreeEnabled = value;
                NotifyOfPropertyChange(() => IsMatrixTreeEnabled);
            }
        }

        public ObservableCollection<JudgementMatrixRowBase> CurrentMatrix
        {
            get { return _currentMatrix; }
            set
            {
                _currentMatrix = value;
                NotifyOfPropertyChange(() => CurrentMatrix);
            }
        }

        public QuickWeightViewModel QuickWeightVm
        {
            get { return _quickWeightVm; }
            set
            {
                _quickWeightVm = value;
                NotifyOfPropertyChange(() => QuickWeightVm);
            }
        }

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

            // Matrices can only be opened once expert weights exist; otherwise the tree is
            // disabled and the user is told to assign expert weights first.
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

                            // A tree item with neither an id nor a cluster or criteria id is a
                            // grouping row, not a matrix; the editors are cleared by switching
                            // input off, and a prompt is shown in place of the caption.
                            if (curren7tSelectedMatrixItem.Id == null && curren7tSelectedMatrixItem.ElementIdOfClusterOrCriteria == null)
                            {
                                var msg = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_请选择判断矩阵.ToString();
                                CurrentSelectedMatrixUpperElementText = msg;
                                PairwiseComparisonsWithRespectToText = "";
                                CurrentSelectedMatrixQuestionaryPromotMsgFull = "";
                                CurrentSelectedMatrixDirectPromotMsgFull = "";
                                IsMatrixInputEnabled = false;
                                return;
                            }

                            // Input is switched on before any lookup, so if a lookup below fails
                            // and returns, the editors stay enabled while still showing the
                            // previous matrix.
                            IsMatrixInputEnabled = true;

                            var currentSelectedMatrixElementId = (string)curren7tSelectedMatrixItem.Id;

                            //1.获取判断矩阵上层元素名称
                            string upperElementId = null;
                            string networkName = null;
                            // The upper-element prefix is only looked up when the model has more
                            // than one network; with a single network upperElementId stays null
                            // and the caption is just the item's display text.
                            if (_model.AnpModelData.Networks.Count>1)
                            {
                                foreach (var network in _model.AnpModelData.Networks)
                                {
                                    foreach (var modelElement in network.Clusters)
                                    {
                                        // Ids are matched with Contains rather than equality, so
                                        // an id that is a substring of another can match the wrong
                                        // element; the first match found wins.
                                        if (modelElement != null && modelElement.Id.Contains(currentSelectedMatrixElementId))
                                        {
                                            networkName = network.Name;
                                            // This break only leaves the cluster loop; the node
                                            // loop still runs and may overwrite networkName with a
                                            // later match in the same network.
                                            break;
                                        }
                                    }

                                    foreach (var modelElement in network.Nodes)
                                    {
                                        if (modelElement != null && modelElement.Id.Contains(currentSelectedMatrixElementId))
                                        {
                                            networkName = network.Name;
                                            break;
                                        }
                                    }

                                    if (networkName != null)
                                    {
                                        break;
                                    }
                                }

                                if (networkName != null)
                                {
                                    foreach (AhpTreeNode item in _model.AnpModelData.AhpTree.GetAllNode())
                                    {
                                        // The first tree node whose parent id contains the network
                                        // name supplies the caption, so the order returned by
                                        // GetAllNode decides which parent is used.
                                        if (item != null && item.Parent.Id.Contains(networkName))
                                        {
                                            upperElementId = item.Parent.MainText;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (upperElementId != null)
                            {
                                CurrentSelectedMatrixUpperElementText = (string)((string)curren7tSelectedMatrixItem.DisplayText + Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_网络层对) + ((string)upperElementId + Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_关于);
                            }
                            else
                            {
                                CurrentSelectedMatrixUpperElementText = (string)curren7tSelectedMatrixItem.DisplayText;
                            }

                            string pairwiseComparisonsWithRespectToText = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_与下列元素相关的成对比较.ToString();
                            PairwiseComparisonsWithRespectToText = pairwiseComparisonsWithRespectToText;

                            var tip1First = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_问卷调查提示_前面.ToString();
                            var tip1Last = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_问卷调查提示_后面.ToString();
                            CurrentSelectedMatrixQuestionaryPromotMsgFull = tip1First + (string)curren7tSelectedMatrixItem.DisplayText + tip1Last;

                            var tip2First = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_直接输入比例提示_前面.ToString();
                            var tip2Last = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_直接输入比例提示_后面.ToString();
                            // This assignment replaces the questionnaire prompt set just above
                            // with the direct-input prompt text.
                            CurrentSelectedMatrixQuestionaryPromotMsgFull = tip2First + (string)curren7tSelectedMatrixItem.DisplayText + tip2Last;

                            var tip3First = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_直接输入比例提示_前面.ToString();
                            var tip3Last = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_直接输入比例提示_后面.ToString();
                            CurrentSelectedMatrixDirectPromotMsgFull = tip3First + (string)curren7tSelectedMatrixItem.DisplayText + tip3Last;

                            JudgementMatrix selectedJudgementMatrix = null;
                            // Without a cluster or criteria id the matrix is first looked up by
                            // the node's own id and then by its child ids; with one, both ids are
                            // passed together in a single lookup.
                            if (curren7tSelectedMatrixItem.ElementIdOfClusterOrCriteria==null)
                            {
                                selectedJudgementMatrix = _model.AnpModelData.GetCriteriaMatrixByElementId(currentSelectedMatrixElementId);//这是使用该节点Id在JudgementMatrices里面进行Key匹配查找
                                if (selectedJudgementMatrix == null)
                                {
                                    selectedJudgementMatrix = _model.AnpModelData.GetCriteriaMatrixBySubElementId(currentSelectedMatrixElementId);//这是使用该节点下面的子节点Id在JudgementMatrices里面进行Key匹配查找
                                    if (selectedJudgementMatrix == null)
                                    {
                                        var msg = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_未选择正确的判断矩阵.ToString();
                                        MessageBox.Show(Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_该判断矩阵未找到.ToString(), msg, MessageBoxButton.OK, MessageBoxImage.Hand);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                selectedJudgementMatrix = _model.AnpModelData.GetCriteriaMatrixByElementId(currentSelectedMatrixElementId, curren7tSelectedMatrixItem.ElementIdOfClusterOrCriteria);
                                if (selectedJudgementMatrix == null)
                                {
                                    var msg = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_未选择正确的判断矩阵.ToString();
                                    MessageBox.Show(Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_该判断矩阵未找到.ToString(), msg, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    return;
                                }
                            }

                            _currentJudgementMatrix = selectedJudgementMatrix;

                            // The remembered grid cell belongs to the previous matrix; it is reset
                            // so that no row or column index is carried over into a matrix of a
                            // different size.
                            _currentRowColumn = null;

                            var lowerElementTexts = new List<string>();//乘对比较矩阵行列对应元素名
                            var lowerElementIds = new List<string>();

                            foreach (var currentLowerElementId in _currentJudgementMatrix.LowerElementsId)
                            {
                                string lowerElementIdStr=_model.AnpModelData.GetElementById(currentLowerElementId).Id.ToString();
                                lowerElementIds.Add(lowerElementIdStr);
                                string lowerElementText = (string)_model.AnpModelData.GetElementById(currentLowerElementId).MainText;
                                lowerElementTexts.Add(lowerElementText);
                            }

                            // RelativeMatrix is built on demand, so a matrix that was never opened
                            // is filled before its values are copied; everything below assumes it
                            // is non-null after this call.
                            if (_currentJudgementMatrix.RelativeMatrix == null)
                            {
                                _currentJudgementMatrix.GenerateRelativeValues();
                            }
                            // RelativeMatrix is treated as square: its row count is used for both
                            // dimensions, so a row shorter than the row count would throw inside
                            // the copy loop.
                            var relativeValues = new double[_currentJudgementMatrix.RelativeMatrix.Values.Length][];
                            for (int i = 0; i < _currentJudgementMatrix.RelativeMatrix.Values.Length; i++)
                            {
                                relativeValues[i] = new double[_currentJudgementMatrix.RelativeMatrix.Values.Length];
                            }

                            for (int row = 0; row < _currentJudgementMatrix.RelativeMatrix.Values.Length; row++)
                            {
                                for (int column = 0; column < _currentJudgementMatrix.RelativeMatrix.Values.Length; column++)
                                {
                                    relativeValues[row][column] = _currentJudgementMatrix.RelativeMatrix.Values[row][column];
                                }
                            }

                            // The grid is cleared before the new labels and values are set, and
                            // Recover runs last, after SetValues, so the editor is rebuilt from
                            // the new matrix rather than the previous one.
                            _normalMatrixInput.Clear();
                            _normalMatrixInput.LowerElementTexts = lowerElementTexts;
                            _normalMatrixInput.LowerElementIds = lowerElementIds;
                            _normalMatrixInput.SetValues(relativeValues);
                            _normalMatrixInput.Recover();

                            _mainViewWindow.Cursor = Cursors.Arrow;
                            _questionMatrixInput.PairwiseQuestionnare = _model.QuestionMatrixInput;
                            var pairwiseValues = new List<PairwiseValue>();
                            foreach (var relativeValue in _currentJudgementMatrix.RelativeValues)
                            {
                                string lowElementId = relativeValue.LowerElementIdA;
                                string lowElementText = null;

                                string highElementId = relativeValue.HigherElementIdB;
                                string highElementText = null;

                                double changedValue;
                                int valueIndex;
                                PairwiseValue pwv;
                                if (!_model.QuestionMatrixInput.IsReciprocal)
                                {
                                    lowElementText = (string)_model.AnpModelData.GetElementById(relativeValue.LowerElementIdA).MainText;
                                    highElementText = (string)_model.AnpModelData.GetElementById(relativeValue.HigherElementIdB).MainText;

                                    // In non-reciprocal mode a pair is stored as a share of one,
                                    // so the questionnaire value is its complement; for example, a
                                    // relative value of 0.3 gives 0.7 before being mapped to a
                                    // scale index.
                                    changedValue = 1.0 - relativeValue.RelativeValue;
                                    valueIndex = _model.QuestionMatrixInput.GetIndexFromValue(changedValue);
                                    pwv = new PairwiseValue(lowElementId, highElementId, lowElementText, highElementText, valueIndex);
                                    pairwiseValues.Add(pwv);
                                }
                                else
                                {
                                    lowElementText = (string)_model.AnpModelData.GetElementById(relativeValue.LowerElementIdA).MainText;
                                    highElementText = (string)_model.AnpModelData.GetElementById(relativeValue.HigherElementIdB).MainText;

                                    // In reciprocal mode the questionnaire value is the inverse of
                                    // the stored ratio; for example, 0.2 gives 5.0. A relative
                                    // value of zero yields infinity here, and GetIndexFromValue
                                    // receives it as is.
                                    changedValue = 1.0 / relativeValue.RelativeValue;
                                    valueIndex = _model.QuestionMatrixInput.GetIndexFromValue(changedValue);
                                    pwv = new PairwiseValue(lowElementId, highElementId, lowElementText, highElementText, valueIndex);

                                    pairwiseValues.Add(pwv);
                                }
                            }

                            _questionMatrixInput.PairwiseValues = pairwiseValues;

                            var elementWeightsOfDirectInput = new List<ElementWeight>();
                            foreach (var varible in _currentJudgementMatrix.AbsolutValues)
                            {
                                string id = varible.ElementId;
                                string text = (string)_model.AnpModelData.GetElementById(id).MainText;
                                double value = varible.Value;
                                ElementWeight ew = new ElementWeight(id, text, value);

                                elementWeightsOfDirectInput.Add(ew);
                            }

                            _directMatrixInput.ElementWeights = elementWeightsOfDirectInput;

                            // The two flags are raised around the scale setter so that setting
                            // IsScaleInverse or IsScaleDirect from the loaded matrix is seen as
                            // initialisation and does not mark the model dirty; they are lowered
                            // again in reverse order, so the setter must not throw between the
                            // pairs or the flags stay raised.
                            if (_currentJudgementMatrix.IsInverseMode)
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
                            // no further matrix can be loaded in this session.
                            _dataInconsistentNeedRestart = true;
                        }
                    }
                }
            }
            else
            {
                IsMatrixTreeEnabled = false;
                var msg = Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_未选择正确的判断矩阵.ToString();
                MessageBox.Show(Resource.MainViewModel_MatrixTreeMouseLeftButtonUp_需要先分配专家权重_可以使用专家自动分配权重.ToString(), msg, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        public void NormalMatrixInputSelectedCellChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != null && e.NewValue is MatrixCellData)
            {
                var matrixCellData = (MatrixCellData)e.NewValue;

                double value = matrixCellData.Value;
                _currentRowColumn = matrixCellData.ChangedRowColumn;

                // Both the row and the column index into LowerElementsId, because the grid is
                // square over the same lower elements.
                var lowerIndex = _currentJudgementMatrix.LowerElementsId[matrixCellData.ChangedRowColumn.Row];
                var higherIndex = _currentJudgementMatrix.LowerElementsId[matrixCellData.ChangedRowColumn.Column];

                // A missing element gives a null label here instead of throwing, unlike the
                // loading code, which dereferences the result of GetElementById directly.
                var lowerText = _model.AnpModelData.GetElementById(lowerIndex)?.MainText;
                var higherText = _model.AnpModelData.GetElementById(higherIndex)?.MainText;

                // The labels are crossed on purpose in the assignment: the column element goes on
                // the lower side of the slider and the row element on the upper side.
                _normalSlider.TextLower = higherText;
                _normalSlider.TextUpper = lowerText;
                _normalSlider.SetValue(value);
            }

        }
    }
}
