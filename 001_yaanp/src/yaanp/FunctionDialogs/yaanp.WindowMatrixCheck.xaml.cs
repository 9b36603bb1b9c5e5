/*
 * Keeps the per-type matrix lists of the matrix check window in a usable selection state whenever
 * the visible list changes. When the inner by-type tab changes, or the outer main tab moves to
 * index 1, ViewByTypeTabSelectionChanged looks at the list box behind the current inner tab. If
 * that list has items, it selects the first item when nothing is selected, or re-applies the
 * current selection. If the list is empty, it blanks the four selected-matrix fields on _viewModel
 * and empties that tab's judgement grid through ClearJudgementList. The XAML controls and
 * _viewModel are shared state from the rest of the partial class.
 */
using System.Windows;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowMatrixCheck.xaml に対するインタラクション ロジック
    /// </summary>
    public partial class WindowMatrixCheck : Window
    {
        /// <summary>
        /// Handles the six inner tabs, indices 0 to 5, and each index is tied to one list box and
        /// one judgement grid. Neither sender nor e is read, so TabMainSelectionChanged can call
        /// this with nulls. Every case follows the same three-way rule. A non-empty list with no
        /// selection gets Items[0] selected. A non-empty list with a selection keeps that item as
        /// the only selection. An empty list clears the detail fields and grid.
        /// </summary>
        private void ViewByTypeTabSelectionChanged(
            object sender,
            Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            // Each local holds the remembered item for exactly one case. Only the local for the
            // active index is assigned.
            int tabIndex;
            object selectedMinChangeConsistent;
            object selectedMinChangeInconsistent;
            object selectedOptimalDirectionChangeInconsistence;
            object selectedOptimalDirectionChangeOne;
            object selectedOptimalDirectionChangeMulti;
            object selectedAcceptableNoConsistent;

            // 選択リストタブに応じて, リストの選択状態を設定する.
            // 項目が無い場合はタブエリアをクリアする.
            tabIndex = this.TabControlViewByType.SelectedIndex;
            // The case numbers must match the order of the tabs in TabControlViewByType. If tabs
            // are reordered in XAML, the wrong list and grid pair would be handled.
            switch (tabIndex)
            {
                case 0:
                    // 最小限整合修正済み
                    if (this.ListBoxMatricesOfViewByTypeMinChangeConsistent.Items != null &&
                        this.ListBoxMatricesOfViewByTypeMinChangeConsistent.Items.Count > 0)
                    {
                        // The branch returns right after choosing the first item, so the
                        // view-model fields are left untouched here. For example, a list with
                        // three items and no selection ends with Items[0] selected.
                        if (this.ListBoxMatricesOfViewByTypeMinChangeConsistent.SelectedItem == null)
                        {
                            // 選択要素がない場合は先頭要素を選択状態にする.
                            this.ListBoxMatricesOfViewByTypeMinChangeConsistent.SelectedItem =
                                this.ListBoxMatricesOfViewByTypeMinChangeConsistent.Items[0];
                            return;
                        }

                        // 選択要素を再設定する.
                        selectedMinChangeConsistent = this.ListBoxMatricesOfViewByTypeMinChangeConsistent.SelectedItem;
                        // The current item is saved before SelectedItems is cleared, because
                        // clearing drops it from the selection. Assigning it back afterwards
                        // leaves that single item selected, even if several were selected before.
                        this.ListBoxMatricesOfViewByTypeMinChangeConsistent.SelectedItems.Clear();
                        this.ListBoxMatricesOfViewByTypeMinChangeConsistent.SelectedItem = selectedMinChangeConsistent;
                        return;
                    }

                    // This point is reached only when Items is null or has zero entries. All four
                    // values are set to empty strings so that no figures from a matrix shown on
                    // another tab stay on screen.
                    this._viewModel.SelectedMatrixId = "";
                    this._viewModel.SelectedMatrixLambdaMax = "";
                    this._viewModel.SelectedMatrixConsistencyIndex = "";
                    this._viewModel.SelectedMatrixConsistencyRatio = "";
                    // The grid passed here must be the one paired with the list box tested above.
                    // Otherwise an empty list would leave its own grid filled and wipe another
                    // tab's grid.
                    ClearJudgementList(
                        this.VirtualGridMatrixMinChangeConsistent);
                    break;
                // Same handling as index 0, using the MinChangeInconsistent list box and
                // VirtualGridMatrixMinChangeInconsistent.
                case 1:
                    // 最小限整合修正不可
                    if (this.ListBoxMatricesOfViewByTypeMinChangeInconsistent.Items != null &&
                        this.ListBoxMatricesOfViewByTypeMinChangeInconsistent.Items.Count > 0)
                    {
                        if (this.ListBoxMatricesOfViewByTypeMinChangeInconsistent.SelectedItem == null)
                        {
                            // 選択要素がない場合は先頭要素を選択状態にする.
                            this.ListBoxMatricesOfViewByTypeMinChangeInconsistent.SelectedItem =
                                this.ListBoxMatricesOfViewByTypeMinChangeInconsistent.Items[0];
                            return;
                        }

                        // 選択要素を再設定する.
                        selectedMinChangeInconsistent = this.ListBoxMatricesOfViewByTypeMinChangeInconsistent.SelectedItem;
                        this.ListBoxMatricesOfViewByTypeMinChangeInconsistent.SelectedItems.Clear();
                        this.ListBoxMatricesOfViewByTypeMinChangeInconsistent.SelectedItem = selectedMinChangeInconsistent;
                        return;
                    }

                    this._viewModel.SelectedMatrixId = "";
                    this._viewModel.SelectedMatrixLambdaMax = "";
                    this._viewModel.SelectedMatrixConsistencyIndex = "";
                    this._viewModel.SelectedMatrixConsistencyRatio = "";
                    ClearJudgementList(
                        this.VirtualGridMatrixMinChangeInconsistent);
                    break;
                // Index 2 pairs the OptimalDirectionChangeOne list with
                // VirtualGridMatrixMaxOptimalDirectionChangeOne. The grid name carries "Max" and
                // the list name does not.
                case 2:
                    // 1行または1列変更最大方向変更
                    if (this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.Items != null &&
                        this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.Items.Count > 0)
                    {
                        if (this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.SelectedItem == null)
                        {
                            // 選択要素がない場合は先頭要素を選択状態にする.
                            this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.SelectedItem =
                                this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.Items[0];
                            return;
                        }

                        // 選択要素を再設定する.
                        selectedOptimalDirectionChangeOne = this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.SelectedItem;
                        this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.SelectedItems.Clear();
                        this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne.SelectedItem = selectedOptimalDirectionChangeOne;
                        return;
                    }

                    this._viewModel.SelectedMatrixId = "";
                    this._viewModel.SelectedMatrixLambdaMax = "";
                    this._viewModel.SelectedMatrixConsistencyIndex = "";
                    this._viewModel.SelectedMatrixConsistencyRatio = "";
                    ClearJudgementList(
                        this.VirtualGridMatrixMaxOptimalDirectionChangeOne);
                    break;
                // Index 3 pairs the OptimalDirectionChangeMulti list with
                // VirtualGridMatrixMaxOptimalDirectionChangeMulti, using the same three-way rule.
                case 3:
                    // 任意行または任意列変更最大方向変更
                    if (this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.Items != null &&
                        this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.Items.Count > 0)
                    {
                        if (this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.SelectedItem == null)
                        {
                            // 選択要素がない場合は先頭要素を選択状態にする.
                            this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.SelectedItem =
                                this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.Items[0];
                            return;
                        }

                        // 選択要素を再設定する.
                        selectedOptimalDirectionChangeMulti = this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.SelectedItem;
                        this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.SelectedItems.Clear();
                        this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti.SelectedItem = selectedOptimalDirectionChangeMulti;
                        return;
                    }

                    this._viewModel.SelectedMatrixId = "";
                    this._viewModel.SelectedMatrixLambdaMax = "";
                    this._viewModel.SelectedMatrixConsistencyIndex = "";
                    this._viewModel.SelectedMatrixConsistencyRatio = "";
                    ClearJudgementList(
                        this.VirtualGridMatrixMaxOptimalDirectionChangeMulti);
                    break;
                // Index 4 uses the OptimalDirectionChangeInconsistence list and grid. Its local is
                // declared before the One and Multi locals, but the tab order is what decides its
                // case number.
                case 4:
                    // 最大方向変更整合修正不可
                    if (this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.Items != null &&
                        this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.Items.Count > 0)
                    {
                        if (this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.SelectedItem == null)
                        {
                            // 選択要素がない場合は先頭要素を選択状態にする.
                            this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.SelectedItem =
                                this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.Items[0];
                            return;
                        }

                        // 選択要素を再設定する.
                        selectedOptimalDirectionChangeInconsistence = this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.SelectedItem;
                        this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.SelectedItems.Clear();
                        this.ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence.SelectedItem = selectedOptimalDirectionChangeInconsistence;
                        return;
                    }

                    this._viewModel.SelectedMatrixId = "";
                    this._viewModel.SelectedMatrixLambdaMax = "";
                    this._viewModel.SelectedMatrixConsistencyIndex = "";
                    this._viewModel.SelectedMatrixConsistencyRatio = "";
                    ClearJudgementList(
                        this.VirtualGridMatrixMaxOptimalDirectionChangeInconsistence);
                    break;
                // Index 5, the last tab, pairs the AcceptableNoConsistent list with
                // VirtualGridMatrixAcceptableNoConsistent.
                case 5:
                    // 許容不整合度
                    if (this.ListBoxMatricesOfViewByTypeAcceptableNoConsistent.Items != null &&
                        this.ListBoxMatricesOfViewByTypeAcceptableNoConsistent.Items.Count > 0)
                    {
                        if (this.ListBoxMatricesOfViewByTypeAcceptableNoConsistent.SelectedItem == null)
                        {
                            // 選択要素がない場合は先頭要素を選択状態にする.
                            this.ListBoxMatricesOfViewByTypeAcceptableNoConsistent.SelectedItem =
                                this.ListBoxMatricesOfViewByTypeAcceptableNoConsistent.Items[0];
                            return;
                        }

                        // 選択要素を再設定する.
                        selectedAcceptableNoConsistent = this.ListBoxMatricesOfViewByTypeAcceptableNoConsistent.SelectedItem;
                        this.ListBoxMatricesOfViewByTypeAcceptableNoConsistent.SelectedItems.Clear();
                        this.ListBoxMatricesOfViewByTypeAcceptableNoConsistent.SelectedItem = selectedAcceptableNoConsistent;
                        return;
                    }

                    this._viewModel.SelectedMatrixId = "";
                    this._viewModel.SelectedMatrixLambdaMax = "";
                    this._viewModel.SelectedMatrixConsistencyIndex = "";
                    this._viewModel.SelectedMatrixConsistencyRatio = "";
                    ClearJudgementList(
                        this.VirtualGridMatrixAcceptableNoConsistent);
                    break;
                // Any other index, including -1 when no inner tab is selected, changes neither the
                // lists, the view model nor the grids.
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs when the outer tab control changes. Only index 1, the judgement matrix list tab,
        /// triggers work. Every other index leaves the inner lists and the detail fields as they
        /// are.
        /// </summary>
        private void TabMainSelectionChanged(
            object sender,
            Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            // 判断マトリクスリストタブが選択されている場合
            if (this.TabMain.SelectedIndex == 1)
            {
                // Re-runs the inner-tab logic on the currently selected by-type tab, so its list
                // gets a selection or its empty detail area is cleared each time the tab is shown
                // again. Passing null for both arguments works only because the called method
                // reads neither.
                ViewByTypeTabSelectionChanged(
                    null, null);
            }
        }
    }
}
