/*
 * Refreshes the views derived from the judgement matrix being edited, with _currentJudgementMatrix
 * as the shared input. RebindQuickWeights reads that matrix's computed weight vector and builds a
 * new QuickWeightViewModel listing each lower element with its weight. Before that, it can
 * recalculate the matrix and publish its consistency value. RebindNormalMatrixLowerLevel asks the
 * matrix for its most influential positions and marks up to three cells in the matrix input grid.
 * The tree lookups walk _matricesData depth-first to find the node for the current matrix's upper
 * element and owner cluster.
 */
using System.Collections.ObjectModel;
using Caliburn.Micro;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Telerik.Windows.Controls;
using yaanp.Models;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// The setter calls NotifyOfPropertyChange on every assignment, even when the value is
        /// unchanged, so bindings re-read it.
        /// </summary>
        public AlertScreenPosition PopAlterInfoPosition
        {
            set
            {
                this._popAlterInfoPosition = value;
                this.NotifyOfPropertyChange(() => this.PopAlterInfoPosition);
            }
            get
            {
                return this._popAlterInfoPosition;
            }
        }

        /// <summary>
        /// Returns false if the matrix, its result or its weight vector is null, and true
        /// otherwise. With an empty vector it returns true and leaves QuickWeightVm as it was.
        /// </summary>
        private bool RebindQuickWeights(bool isRecalcJudgematrix = false)
        {
            double[] weightVector, normedWeightVector;
            double consistent, sum;
            int i1;
            ObservableCollection<RealtimeWeightInfo> currentCollection;
            RealtimeWeightInfo realtimeWeightInfo;

            ModelElement modelElement;

            if (_currentJudgementMatrix == null)
            {
                return false;
            }

            if (_currentJudgementMatrix.CalcResultMatrix == null)
            {
                return false;
            }

            if (_currentJudgementMatrix.CalcResultMatrix.WeightinessScales == null)
            {
                return false;
            }

            if (isRecalcJudgematrix)
            {
                // Recalculates without any adjustment and shows the returned value with four
                // decimals, for example 0.0823.
                consistent = _currentJudgementMatrix.Calculate(null, AdjustMethod.None, false);

                //binding
                CurrentMatrixConsistentString = consistent.ToString("F4");
                CurrentMatrixConsistentValue = consistent;
            }

            weightVector = _currentJudgementMatrix.CalcResultMatrix.WeightinessScales;

            if (weightVector.Length == 0)
            {
                return true;
            }

            // calc
            sum = weightVector[0];
            // Despite its name, sum ends up as the largest weight, not the total; for weights 0.2,
            // 0.5 and 0.3 it becomes 0.5.
            for (i1 = 0; i1 < weightVector.Length; i1++)
            {
                if (sum < weightVector[i1])
                {
                    sum = weightVector[i1];
                }
            }

            normedWeightVector = new double[weightVector.Length];

            // When IsNormalWeight is false, each weight is divided by the largest one, so 0.2, 0.5
            // and 0.3 become 0.4, 1 and 0.6. When it is true, the array stays at zeros and is not
            // read.
            if (!IsNormalWeight)
            {
                for (i1 = 0; i1 < weightVector.Length; i1++)
                {
                    normedWeightVector[i1] = weightVector[i1] / sum;
                }
            }

            // rebind
            currentCollection = new ObservableCollection<RealtimeWeightInfo>();

            for (i1 = 0; i1 < weightVector.Length; i1++)
            {
                if (IsNormalWeight)
                {
                    // The element is looked up by the id at the same index, so LowerElementsId
                    // must follow the order of the weight vector.
                    modelElement = _model.AnpModelData.GetElementById(_currentJudgementMatrix.LowerElementsId[i1]);
                    realtimeWeightInfo = new RealtimeWeightInfo(modelElement.MainText, "", weightVector[i1], -1, 1, 0);
                }
                else
                {
                    modelElement = _model.AnpModelData.GetElementById(_currentJudgementMatrix.LowerElementsId[i1]);
                    realtimeWeightInfo = new RealtimeWeightInfo(modelElement.MainText, "", normedWeightVector[i1], -1, 1, 0);
                }

                currentCollection.Add(realtimeWeightInfo);
            }

            // The collection is replaced with a new view model rather than edited in place, so
            // bindings switch to the new list.
            var viewModel = new Controls.ViewModels.QuickWeightViewModel(currentCollection);
            QuickWeightVm = viewModel;

            return true;
        }

        private void RebindNormalMatrixLowerLevel()
        {
            int maxBlockLevelRow = 0, maxBlockLevelCol = 0, maxBlockInteriorRow = 0, maxBlockInteriorCol = 0, maxElementInteriorRow = 0, maxElementInteriorCol = 0;
            RowColumn blockLevelItem, blockInteriorItem, elementInteriorItem;

            if (_currentJudgementMatrix == null) return;
            if (_currentJudgementMatrix.CalcResultMatrix == null) return;
            if (_currentJudgementMatrix.CalcResultMatrix.WeightinessScales == null) return;

            // If the returned influence value is 0.1 or less, the old highlights are cleared and
            // nothing is marked. The lookup uses the eigenvalue method with a tolerance of 1e-08.
            if (_currentJudgementMatrix.GetMaxInfluenceItemPostion(out maxBlockLevelRow, out maxBlockLevelCol,
                 out maxBlockInteriorRow, out maxBlockInteriorCol, out maxElementInteriorRow,
                    out maxElementInteriorCol, EmMethod.EIGENVALUE, 1e-08) <= 0.1)
            {
                _normalMatrixInput.ResetCellLowerLevel();
                return;
            }

            blockLevelItem = new RowColumn(maxBlockLevelRow, maxBlockLevelCol);
            blockInteriorItem = new RowColumn(maxBlockInteriorRow, maxBlockInteriorCol);
            elementInteriorItem = new RowColumn(maxElementInteriorRow, maxElementInteriorCol);

            //clear previous style 
            _normalMatrixInput.ResetCellLowerLevel();

            // The count sets how many positions get a nonzero level: 1 marks the block-level cell,
            // 2 adds the block interior at level 2, and 3 adds the element interior at level 3.
            // The remaining cells get level 0, and any other count leaves all cells reset.
            switch (_maxInfluencedItemsCount)
            {
                case 0:
                    _normalMatrixInput.SetCellLowerLevel(blockLevelItem, 0);
                    _normalMatrixInput.SetCellLowerLevel(blockInteriorItem, 0);
                    _normalMatrixInput.SetCellLowerLevel(elementInteriorItem, 0);
                    break;
                case 1:
                    _normalMatrixInput.SetCellLowerLevel(blockLevelItem, 1);
                    _normalMatrixInput.SetCellLowerLevel(blockInteriorItem, 0);
                    _normalMatrixInput.SetCellLowerLevel(elementInteriorItem, 0);
                    break;
                case 2:
                    _normalMatrixInput.SetCellLowerLevel(blockLevelItem, 1);
                    _normalMatrixInput.SetCellLowerLevel(blockInteriorItem, 2);
                    _normalMatrixInput.SetCellLowerLevel(elementInteriorItem, 0);
                    break;
                case 3:
                    _normalMatrixInput.SetCellLowerLevel(blockLevelItem, 1);
                    _normalMatrixInput.SetCellLowerLevel(blockInteriorItem, 2);
                    _normalMatrixInput.SetCellLowerLevel(elementInteriorItem, 3);
                    break;
            }
        }

        /// <summary>
        /// A null upperId returns null at once. Otherwise, matching compares node Id with
        /// _currentJudgementMatrix.UpperElementId and IdOfOwner with its OwnerClusterId. A null
        /// OwnerClusterId accepts any owner.
        /// </summary>
        private MatrixItemOfTree GetMatrixTreeNodeByIds(string upperId, string clusterId)
        {
            MatrixItemOfTree checkNode;

            if (upperId == null)
            {
                return null;
            }

            foreach (var tRoot in _matricesData)
            {
                // Nodes with a null Id are skipped before comparing.
                if (tRoot.Id != null && _currentJudgementMatrix.UpperElementId.Equals(tRoot.Id))
                {
                    if (_currentJudgementMatrix.OwnerClusterId == null)
                    {
                        return tRoot;
                    }

                    if (_currentJudgementMatrix.OwnerClusterId.Equals(tRoot.IdOfOwner))
                    {
                        return tRoot;
                    }
                }

                // A root that does not match has its whole subtree searched before the next root
                // is tried, so the first match in preorder wins.
                checkNode = GetChildNodeByIds(tRoot, upperId, clusterId);

                if (checkNode != null)
                {
                    return checkNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Applies the same matching rule recursively to each child and then to its descendants,
        /// depth-first. Returns null when the subtree holds no match.
        /// </summary>
        private MatrixItemOfTree GetChildNodeByIds(MatrixItemOfTree root, string upperId, string clusterId)
        {
            MatrixItemOfTree checkNode;

            foreach (var item in root.Children)
            {
                if (item.Id != null && _currentJudgementMatrix.UpperElementId.Equals(item.Id))
                {
                    if (_currentJudgementMatrix.OwnerClusterId == null)
                    {
                        return item;
                    }

                    if (_currentJudgementMatrix.OwnerClusterId.Equals(item.IdOfOwner))
                    {
                        return item;
                    }
                }

                checkNode = GetChildNodeByIds(item, upperId, clusterId);

                if (checkNode != null)
                {
                    return checkNode;
                }
            }

            return null;
        }
    }
}
