/*
 * Handles the expert list and which expert is current. Choosing an expert assigns that expert's
 * judgement matrices to the model, copies each matrix's status onto the matrix tree, and then
 * selects and loads the first selectable matrix. Toolbar handlers add experts through a dialog and
 * remove them after a confirmation prompt, and both can change the expert count and selection. The
 * tree helpers find nodes by upper element id and owner cluster id, or search depth-first for a
 * node whose status is at or below Unmodifiable.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using yaanp.FunctionDialogs;
using yaanp.Models;


namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Properties

        /// <summary>
        /// The expert's matrices become the model's; the first selectable matrix is loaded into the
        /// input only when the tree has one. If none is found, input stays as it was, but the expert
        /// is still stored and change notifications still fire.
        /// </summary>
        public Expert CurrentExpert
        {
            get {
                return _currentExpert;
            }
            set
            {
                // Stored first: loading the first matrix below reads the current expert's matrices.
                _currentExpert = value;
                if (value != null)
                {
                    // The old tree selection is cleared first. If no node qualifies later, the
                    // tree is left with nothing selected.
                    _matrixTree.SelectedItems.Clear();

                    // The expert's matrices are assigned and their statuses copied onto the tree
                    // before the tree is searched, so the search reads this expert's statuses.
                    _model.JudgementMatricesData = value.Matrices;

                    // Each matrix recomputes its status and copies it onto the tree node found
                    // by UpperId and OwnerClusterId. Matrices with no matching node are
                    // skipped. An expert read from a file without matrices holds none.
                    if (_model.JudgementMatricesData != null)
                    {
                        foreach (JudgementMatrix m in _model.JudgementMatricesData.ControlMatrices)
                        {
                            m.RefreshStatus();
                            RefreshTreeNodeStatus(m.Status, m.UpperElementId, m.OwnerClusterId);
                        }

                        foreach (var ncm in _model.JudgementMatricesData.NetworkClusterMatrices)
                        {
                            foreach (var m in ncm.Matrices)
                            {
                                m.RefreshStatus();
                                RefreshTreeNodeStatus(m.Status, m.UpperElementId, m.OwnerClusterId);
                            }
                        }

                        foreach (var nnm in _model.JudgementMatricesData.NetworkNodeMatrices)
                        {
                            foreach (var m in nnm.Matrices)
                            {
                                m.RefreshStatus();
                                RefreshTreeNodeStatus(m.Status, m.UpperElementId, m.OwnerClusterId);
                            }
                        }
                    }

                    if (SelectTheFirstMatrix())
                    {
                        IsMatrixInputEnabled = true;
                        IsMatrixTreeEnabled = true;
                        // Runs the tree's click handler with null event args, so the matrix that
                        // SelectTheFirstMatrix just selected is loaded as if it had been clicked.
                        MatrixTreeMouseLeftButtonUp(_matrixTree, null);
                    }
                }
                else
                {
                    // A null expert only disables the input and the tree. The model keeps the
                    // matrices it already holds.
                    IsMatrixInputEnabled = false;
                    IsMatrixTreeEnabled = false;
                }

                // Both notifications fire in either branch, including when the value is null.
                NotifyOfPropertyChange(() => CurrentExpert);
                NotifyOfPropertyChange(() => CurrentExpertName);
            }
        }

        #endregion

        /// <summary>
        /// add a expert to the experts collection
        /// </summary>
        public void ToolbarAddExpert()
        {
            WindowAddExpert window;
            const bool ok = true;
            bool? dialogResult;
            string l1;
            string l2;
            string l3;
            string l4;
            
            // The limit check uses >=, so with a maximum of 5 the dialog is refused once 5 experts
            // exist.
            if (_model.Experts.Count >= _model.MaxExpertNumber)
            {
                l1 = Application.Current.Resources["LocalizeDictionary_5"].ToString();
                l2 = Application.Current.Resources["LocalizeDictionary_32"].ToString();
                l3 = Application.Current.Resources["LocalizeDictionary_6"].ToString();
                l4 = Application.Current.Resources["LocalizeDictionary_4"].ToString();
                // The message is built from localized fragments, with the maximum count placed
                // between the first two.
                MessageBox.Show(l1 + _model.MaxExpertNumber + l2 + @"(" + l3, l4, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            window = new WindowAddExpert();
            window.Owner = _mainViewWindow;
            dialogResult = window.ShowDialog();
            // Only an explicit true result goes on. Both false and null (the dialog closed without
            // a result) return with nothing changed.
            if (dialogResult == null || dialogResult != ok)
            {
                return;
            }

            if (window.ExpertName == null)
            {
                return;
            }

            // A name that is not null is passed on as it is. An empty name is not rejected here.
            NewExpert(window.ExpertName);
            ExpertsNumberString = null;
        }

        /// <summary>
        /// create a new expert instance and append it to the experts collection
        /// </summary>
        /// <param name="name">the expert name</param>
        private void NewExpert(string name)
        {
            // AddExpert can return null. Experts is still reassigned before the check, so that
            // happens even when nothing was added.
            Expert newExpert = _model.AddExpert(name, true, 0d);
            Experts = null;
            if (newExpert == null)
            {
                return;
            }

            GridViewDataControl dataControl = _gridViewExpertList;
            // Adding to the grid's selection runs only after a successful add. Dirty is likewise
            // set only in that case.
            dataControl.SelectedItems.Add(newExpert);
            Dirty = true;
        }

        /// <summary>
        /// remove the selected expert from the experts collection
        /// </summary>
        public void ToolbarRemoveExpert()
        {
            string caption;

            // With no current expert, nothing is removed, but the property resets below still run.
            if (CurrentExpert != null)
            {
                caption = Application.Current.Resources["LocalizeDictionary_1"].ToString();
                // message box for deleting expert.
                string message1 = Application.Current.Resources["LocalizeDictionary_2"].ToString();
                string message2 = Application.Current.Resources["LocalizeDictionary_3"].ToString();
                // Any answer other than Yes returns before the collection or any property is
                // touched.
                if (MessageBox.Show(message1 + "\"" + message2,
                        caption, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }

                // Removes the backing field's expert directly. This is the same object the
                // CurrentExpert getter returns.
                _model.Experts.Remove(_currentExpert);
                Dirty = true;
            }

            Experts = null;
            ExpertsNumberString = null;
            // CurrentExpert is cleared only when the list is now empty, which also disables the
            // matrix input and tree.
            if (_model.Experts.Count <= 0)
            {
                CurrentExpert = null;
            }
        }

        /// <summary>
        /// called when the selected items of the grid view changed
        /// </summary>
        /// <param name="e"></param>
        public void GridViewExpertListSelectionChanged(SelectionChangeEventArgs e)
        {
            if (e.AddedItems == null)
            {
                CurrentExpert = null;
                return;
            }
            // Only a change that adds exactly one item picks an expert. Zero added items, or
            // several added in one event, clear the current expert instead.
            if (e.AddedItems.Count != 1)
            {
                CurrentExpert = null;
                return;
            }

            var expert = e.AddedItems[0] as Expert;
            // A single added item that is not an Expert leaves the current expert unchanged.
            if (expert != null)
            {
                CurrentExpert = expert;
            }
        }

        /// <summary>
        /// sets the Dirty flag
        /// </summary>
        /// <param name="e"></param>
        public void GridViewExpertListCellEditEnded(GridViewCellEditEndedEventArgs e)
        {
            // Edits on rows whose item is not an Expert are ignored, so they neither stamp a time
            // nor set Dirty.
            var expert = e.Cell.ParentRow.Item as Expert;
            if (expert == null)
            {
                return;
            }

            // Stamped with local time, not UTC.
            expert.LastModifyDatetime = DateTime.Now;
            Dirty = true;
        }

        #region TreeView

        private bool SelectMatrixByMatrixId(string matrixId, string ownerId)
        {
            // The matrix id is used as the node's upper element id in the lookup.
            MatrixItemOfTree node = GetTreeNodeByUpperIdAndOwnerClusterId(matrixId, ownerId);
            if (node == null)
            {
                // When no node matches, the tree selection and the loaded matrix are left as they
                // were.
                return false;
            }
            _matrixTree.SelectedItem = node;
            MatrixTreeMouseLeftButtonUp(_matrixTree, null);
                
            return true;
        }

        private bool SelectTheFirstMatrix()
        {
            bool found;
            MatrixItemOfTree matrix;

            // An empty tree returns false right away, and the selection is not changed.
            if (_matrixTree.Items.Count <= 0)
            {
                return false;
            }

            found = false;
            foreach (var item in _matrixTree.Items)
            {
                // Top-level items that are not MatrixItemOfTree are skipped and never searched.
                if (!(item is MatrixItemOfTree))
                {
                    continue;
                }
                matrix = SearchFirstMatrix((MatrixItemOfTree)item);

                if (matrix != null)
                {
                    found = true;
                    _matrixTree.SelectedItem = matrix;
                    // The search stops at the first root that yields a hit, so later roots are
                    // never visited.
                    break;
                }
            }

            return found;
        }

        private MatrixItemOfTree SearchFirstMatrix(MatrixItemOfTree node)
        {
            MatrixItemOfTree result = null;
            MatrixItemOfTree matrix;

            // The node itself is tested before its children. A parent that qualifies is returned
            // even if its children qualify too.
            if (node.Status <= MatrixStatus.Unmodifiable)
            {
                return node;
            }

            // A null child list and an empty one both mean the branch has no hit.
            if (node.Children == null)
            {
                return null;
            }
            if (node.Children.Count <= 0)
            {
                return null;
            }

            foreach(var child in node.Children)
            {
                // Children are searched in order, and recursion goes into each subtree. The first
                // hit found in a pre-order walk wins.
                matrix = SearchFirstMatrix(child);
                if(matrix == null)
                {
                    continue;
                }
                result = matrix;
                break;
            }

            return result;
        }

        private void RefreshTreeNodeStatus(MatrixStatus ms, string upperid, string ownerClusterId)
        {
            MatrixItemOfTree matrix;

            // A matrix whose node is missing from the tree is ignored. Its status is simply not
            // shown on the tree.
            matrix = GetTreeNodeByUpperIdAndOwnerClusterId(upperid, ownerClusterId);
            if (matrix != null)
            {
                matrix.Status = ms;
            }
        }

        #endregion
    }
}
