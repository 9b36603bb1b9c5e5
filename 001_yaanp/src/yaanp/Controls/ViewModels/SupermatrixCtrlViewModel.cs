/*
 * Renders one network's ANP matrices into a Telerik RadSpreadsheet as four worksheets: the cluster
 * weight matrix, the unweighted supermatrix, the supermatrix filled from
 * FinalNormalizedSuperMatrix, and the limit supermatrix. Setting SelectedSupermatrix does the
 * drawing. Inside one update scope it makes the workbook hold those four sheets in that order,
 * resets cell styles, then writes titles, cluster and element headers, five-decimal values and
 * column widths, and finally protects the sheets. AnpModel turns the matrices' ids into header
 * text. IsFreeze shares the same sheet fields and indexes sheets 0 to 3 by position, so it relies
 * on the workbook already having that four-sheet layout.
 */
using yaanp.XlsxHelper;

namespace yaanp.Controls.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Media;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Spreadsheet.Core;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.Model.Protection;
    using AnpLib.Algorithm;
    using AnpLib.DataStructure;
    using Worksheet = Telerik.Windows.Documents.Spreadsheet.Model.Worksheet;

    /// <summary>
    /// View model behind the supermatrix view. It holds the spreadsheet control and the ANP model
    /// assigned from outside, and raises change notifications through the Telerik ViewModelBase so
    /// bindings follow the freeze flag, the list of matrix sets and the current selection.
    /// </summary>
    public class SupermatrixCtrlViewModel : ViewModelBase
    {
        #region Fileds
        /// <summary>
        /// Cached references to the four worksheets, in workbook order 0 to 3. Both the
        /// SelectedSupermatrix setter and the IsFreeze setter reassign them from the workbook, so
        /// whichever setter ran last decides which sheet objects they point to.
        /// </summary>
        Worksheet _weightMatrixSheet;
        Worksheet _unweightedSupermatrixSheet;
        Worksheet _weightedSupermatrixSheet;
        Worksheet _limitSupermatrixSheet;
        /// <summary>
        /// Backing field for Spreadsheet; while it is null, setting SelectedSupermatrix only stores
        /// the value and draws nothing.
        /// </summary>
        RadSpreadsheet _spreadsheet;
        /// <summary>
        /// Looked up only to turn element and cluster ids into display text; when it is null every
        /// header cell is written as an empty string, but the grid of headers and values is still
        /// drawn.
        /// </summary>
        private AnpModel _anpModel;
        /// <summary>
        /// Whether header rows and label columns are frozen. It starts false and is also read at
        /// the end of each sheet's drawing, so a freshly drawn sheet gets the same freeze state as
        /// the others.
        /// </summary>
        private bool _isFreeze = false;
        #endregion

        #region Properties
        /// <summary>
        /// Must be assigned before SelectedSupermatrix or IsFreeze is set. The selection setter
        /// skips all drawing while it is null, and the IsFreeze setter reads its workbook and
        /// active sheet editor directly.
        /// </summary>
        public RadSpreadsheet Spreadsheet
        {
            get => _spreadsheet;
            set => _spreadsheet = value;
        }
        /// <summary>
        /// Source of display names. Ids returned by the matrices are passed to GetElementById and
        /// the element's MainText is written into the header cell. Assigning a new model does not
        /// redraw; it takes effect at the next SelectedSupermatrix assignment.
        /// </summary>
        public AnpModel AnpModel
        {
            get { return _anpModel; }
            set { _anpModel = value; }
        }
        /// <summary>
        /// Toggles frozen headers on all four sheets at once. Each sheet's stored view state is
        /// updated, and the sheet currently on screen is also changed through its editor, then a
        /// change notification is raised.
        /// </summary>
        public bool IsFreeze
        {
            get { return _isFreeze; }
            set
            {
                _isFreeze = value;
                // The first sheet's name is kept so the active sheet can be told apart from the
                // weight sheet further down, because the weight sheet freezes at a different cell.
                string wbName = Spreadsheet.Workbook.Worksheets[0].Name;
                // Fields are refreshed by position, which follows the order that
                // SelectedSupermatrix builds: weight, unweighted, final normalized, limit. With
                // fewer than four sheets the indexer throws before anything is frozen.
                _weightMatrixSheet = Spreadsheet.Workbook.Worksheets[0];
                _unweightedSupermatrixSheet = Spreadsheet.Workbook.Worksheets[1];
                _weightedSupermatrixSheet = Spreadsheet.Workbook.Worksheets[2];
                _limitSupermatrixSheet = Spreadsheet.Workbook.Worksheets[3];
                if (_isFreeze)
                {
                    // The weight sheet has three header rows (title, blank, cluster names) and one
                    // label column, so it freezes at (3,1). The supermatrix sheets have four
                    // header rows and two label columns (cluster, element), so they freeze at
                    // (4,2).
                    _weightMatrixSheet.ViewState.FreezePanes(3, 1);
                    _unweightedSupermatrixSheet.ViewState.FreezePanes(4, 2);
                    _weightedSupermatrixSheet.ViewState.FreezePanes(4, 2);
                    _limitSupermatrixSheet.ViewState.FreezePanes(4, 2);
                    // The active sheet is frozen again through its editor, using the same cell its
                    // view state got. Comparing its name with the first sheet's picks (3,1) for
                    // the weight sheet and (4,2) for any other sheet.
                    if (Spreadsheet.ActiveWorksheet.Name != wbName)
                    {
                        Spreadsheet.ActiveWorksheetEditor.FreezePanes(new CellIndex(4, 2));
                    }
                    else
                    {
                        Spreadsheet.ActiveWorksheetEditor.FreezePanes(new CellIndex(3, 1));
                    }
                }
                else
                {
                    // Clearing Pane removes the frozen split from each sheet's stored view state,
                    // and UnfreezePanes does the same for the sheet currently shown.
                    _weightMatrixSheet.ViewState.Pane = null;
                    _unweightedSupermatrixSheet.ViewState.Pane = null;
                    _weightedSupermatrixSheet.ViewState.Pane = null;
                    _limitSupermatrixSheet.ViewState.Pane = null;
                    Spreadsheet.ActiveWorksheetEditor.UnfreezePanes();
                }
                // Raised on every assignment, including one that repeats the current value.
                OnPropertyChanged(() => IsFreeze);
            }
        }

        /// <summary>
        /// Matrix sets offered for selection. Replacing the whole collection raises a change
        /// notification; additions or removals inside it are reported only by the
        /// ObservableCollection itself.
        /// </summary>
        private ObservableCollection<SuperMatricesOfNetwork> _supermatrices;
        public ObservableCollection<SuperMatricesOfNetwork> Supermatrices
        {
            get { return _supermatrices; }
            set
            {
                _supermatrices = value;
                OnPropertyChanged(()=>Supermatrices);
            }
        }

        private SuperMatricesOfNetwork _selectedSupermatrix;
        /// <summary>
        /// Storing a new selection redraws all four sheets from it when both Spreadsheet and the
        /// value are non-null. A null selection or a missing spreadsheet only stores the value and
        /// still raises the notification. Each matrix section below has its own null check, so a
        /// matrix that is null leaves its sheet as it was.
        /// </summary>
        public SuperMatricesOfNetwork SelectedSupermatrix
        {
            get { return _selectedSupermatrix; }
            set
            {
                _selectedSupermatrix = value;
                if (Spreadsheet != null && _selectedSupermatrix != null)
                {
                    // UpdateScope runs the first delegate now and the second when the using block
                    // ends, also when an exception leaves it. Layout updates are suspended and
                    // undo history is turned off while cells are written, so the generated writes
                    // are not recorded as undo steps and layout is recalculated once at the end.
                    using (UpdateScope updateScope = new UpdateScope(() =>
                    {
                        Spreadsheet.Workbook.SuspendLayoutUpdate();
                        Spreadsheet.Workbook.History.IsEnabled = false;
                    }, () =>
                    {
                        // Restores the two settings in the reverse order of the first delegate.
                        Spreadsheet.Workbook.History.IsEnabled = true;
                        Spreadsheet.Workbook.ResumeLayoutUpdate();
                    }))
                    {
                        // A workbook that does not hold exactly four sheets is rebuilt. Sheets are
                        // removed from the front until one is left; that last survivor becomes the
                        // weight sheet, and three new sheets are appended after it. This gives the
                        // positional order that the else branch and IsFreeze read. Example: a
                        // fresh workbook with one sheet skips the while loop and gains three
                        // sheets.
                        if (Spreadsheet.Workbook.Worksheets.Count != 4)
                        {
                            while (Spreadsheet.Workbook.Worksheets.Count > 1)
                            {
                                Spreadsheet.Workbook.Worksheets.RemoveAt(0);
                            }
                            // Sheet names come from application resources; the same resource keys
                            // supply each sheet's title cell further down.
                            var str = App.Current.Resources["SuperMatrixWeightWsName"].ToString();
                            _weightMatrixSheet = Spreadsheet.Workbook.Worksheets[0];
                            _weightMatrixSheet.Name = str;

                            _unweightedSupermatrixSheet = Spreadsheet.Workbook.Worksheets.Add();
                            str = App.Current.Resources["SuperMatrixUWName"].ToString();
                            _unweightedSupermatrixSheet.Name = str;

                            _weightedSupermatrixSheet = Spreadsheet.Workbook.Worksheets.Add();
                            str = App.Current.Resources["SuperMatrixWSName"].ToString();
                            _weightedSupermatrixSheet.Name = str;

                            _limitSupermatrixSheet = Spreadsheet.Workbook.Worksheets.Add();
                            str = App.Current.Resources["SuperMatrixLimitWsName"].ToString();
                            _limitSupermatrixSheet.Name = str;
                        }
                        else
                        {
                            // With four sheets present, the existing sheets are reused in place
                            // and their cells are written over.
                            _weightMatrixSheet = Spreadsheet.Workbook.Worksheets[0];
                            _unweightedSupermatrixSheet = Spreadsheet.Workbook.Worksheets[1];
                            _weightedSupermatrixSheet = Spreadsheet.Workbook.Worksheets[2];
                            _limitSupermatrixSheet = Spreadsheet.Workbook.Worksheets[3];
                        }

                        // Custom styles are reset and then created again for this workbook before
                        // any SetStyleName call below uses them. An exception while creating them
                        // is only logged, and drawing continues.
                        XlsxHelper.Styles.ResetCustomCellStyles();
                        try
                        {
                            XlsxHelper.Styles.InitCellStyles(Spreadsheet.Workbook);
                        }
                        catch (Exception e)
                        {
                            Debug.WriteLine(e.Message);
                        }

                        //weight matrix
                        if (_weightMatrixSheet != null && _selectedSupermatrix.WeightMatrix != null &&
                            _selectedSupermatrix.WeightMatrix.Dimense == _selectedSupermatrix.SubMatrixInfo.Count)
                        {
                            // This block runs only when the weight matrix has one row and one
                            // column per cluster, that is, when its Dimense equals the number of
                            // SubMatrixInfo entries. Layout: the title is merged across row 0, row
                            // 1 stays blank, cluster names run along row 2 from column 1 and down
                            // column 0 from row 3, and values start at (3,1).
                            string wmStr = App.Current.Resources["SuperMatrixWeightWsName"].ToString();
                            // The title spans columns 0 to Dimense: one label column plus one
                            // column per cluster. With three clusters it covers columns 0 to 3.
                            _weightMatrixSheet.Merge(new CellIndex(0, 0),
                                new CellIndex(0, _selectedSupermatrix.WeightMatrix.Dimense));
                            _weightMatrixSheet.SetValue(0, 0, wmStr);
                            _weightMatrixSheet.SetStyleName(0, 0, Styles.TitleHeaderCellStyle);
                            for (int i = 0; i < _selectedSupermatrix.WeightMatrix.Dimense; i++)
                            {
                                String name = "";
                                string clusterId = null, clusterName = null;
                                // Without an AnpModel the name stays empty, but the cell is still
                                // written and styled, so the header grid keeps its shape.
                                if (AnpModel != null)
                                {
                                    try
                                    {
                                        // This overload takes a row and a column and returns the
                                        // cluster id and name; only the id is passed on to
                                        // AnpModel. An exception from the lookup or the string
                                        // cast is logged, and the name stays empty for that
                                        // position alone.
                                        if (_selectedSupermatrix.WeightMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out clusterName))
                                        {
                                            name = (string)AnpModel.GetElementById(clusterId).MainText;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                // Column headers go in row 2, shifted one column right to leave
                                // column 0 for the row labels.
                                _weightMatrixSheet.SetValue(2, i + 1, name);
                                _weightMatrixSheet.SetStyleName(2, i + 1, Styles.NodeRowHeaderCellStyle);
                            }

                            // Row labels in column 0 start at row 3, below the title, the blank
                            // row and the column-header row.
                            for (int j = 0; j < _selectedSupermatrix.WeightMatrix.Dimense; j++)
                            {
                                String name = "";
                                string clusterId = null, clusterName = null;
                                if (AnpModel != null)
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.WeightMatrix.GetClusterIdsByRowAndColumn(j, 0, out clusterId,
                                                out clusterName))
                                        {
                                            name = (string)AnpModel.GetElementById(clusterId).MainText;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                _weightMatrixSheet.SetValue(j + 3, 0, name);
                                _weightMatrixSheet.SetStyleName(j + 3, 0, Styles.NodeColumnHeaderCellStyle);
                            }

                            // Value (i,j) goes to row i+3, column j+1, matching the header
                            // offsets; for example entry (1,2) lands in row 4, column 3. Each
                            // value is written as a string rounded to five decimals in the current
                            // culture's format, so 0.333333 becomes 0.33333.
                            for (int i = 0; i < _selectedSupermatrix.WeightMatrix.Dimense; i++)
                            {
                                for (int j = 0; j < _selectedSupermatrix.WeightMatrix.Dimense; j++)
                                {
                                    double val = _selectedSupermatrix.WeightMatrix.GetItemInfo(i, j);
                                    _weightMatrixSheet.SetValue(i + 3, j + 1, val.ToString("f5"));
                                }
                            }
                            // Dimense+1 iterations cover the label column and every value column.
                            // Each column is auto-fitted to its content and then widened to 69 if
                            // auto-fit came out narrower, which keeps short labels and numbers
                            // from giving cramped columns.
                            for (int i = 0; i < _selectedSupermatrix.WeightMatrix.Dimense + 1; i++)
                            {
                                _weightMatrixSheet.AutoFitWidth(i);
                                if (_weightMatrixSheet.Columns[i].GetWidth().Value.Value < 69)
                                {
                                    _weightMatrixSheet.Columns[i].SetWidth(new ColumnWidth(69, false));
                                }
                            }

                            // Any earlier frozen split is cleared first and applied again only
                            // when freezing is on, so a redraw leaves the sheet in step with
                            // IsFreeze.
                            _weightMatrixSheet.ViewState.Pane = null;
                            if (_isFreeze)
                            {
                                _weightMatrixSheet.ViewState.FreezePanes(3, 1);
                            }
                        }

                        //Unweighted supermatrix
                        if (_unweightedSupermatrixSheet != null && _selectedSupermatrix.UnweightedSuperMatrix != null)
                        {
                            // The title spans Dimense+2 columns: two label columns (cluster and
                            // element) plus one column per element.
                            _unweightedSupermatrixSheet.Merge(new CellIndex(0, 0),
                                new CellIndex(0, _selectedSupermatrix.UnweightedSuperMatrix.Dimense + 1));
                            string supermatrixTitle = App.Current.Resources["SuperMatrixUWName"].ToString();
                            _unweightedSupermatrixSheet.SetValue(0, 0, supermatrixTitle);
                            _unweightedSupermatrixSheet.SetStyleName(0, 0, Styles.TitleHeaderCellStyle);
                            // The top-left two-by-two block (rows 2-3, columns 0-1) is merged into
                            // one empty corner cell above the two label columns.
                            _unweightedSupermatrixSheet.Merge(new CellIndex(2, 0), new CellIndex(3, 1));
                            // total is the offset of the current cluster's first value column from
                            // column 2; it grows by the same amount as i, so the two stay equal.
                            int total = 0;

                            //生成二级全标题
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense;)
                            {
                                // Row 2 gets one merged header per cluster, and the loop steps by
                                // cluster size. The cluster of element i is found through its row
                                // ids, its size comes from the matching SubMatrixInfo, and columns
                                // total+2 to total+size+1 are merged. Example with clusters of 2
                                // and 3 elements: i=0 merges columns 2-3, i=2 merges columns 4-6,
                                // and i=5 ends the loop.
                                String name = "";
                                // -1 means the size is unknown. It stays -1 when the lookup fails
                                // or throws, when no SubMatrixInfo matches, or when AnpModel is
                                // null.
                                int subMatrixLength = -1;
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.UnweightedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(clusterId).MainText;
                                            // The first SubMatrixInfo whose ClusterId equals the
                                            // element's cluster id gives the span; any later entry
                                            // with the same id is never reached.
                                            foreach (SubMatrixInfo tmp in _selectedSupermatrix.SubMatrixInfo)
                                            {
                                                if (tmp.ClusterId.Equals(clusterId))
                                                {
                                                    // Both indices are inclusive: BeginIndex 2 and
                                                    // EndIndex 4 give a size of 3.
                                                    subMatrixLength = tmp.EndIndex - tmp.BeginIndex + 1;
                                                    break;
                                                }
                                            }

                                            // Only a known size gets merged; the name is written
                                            // into the first cell of the merged range below.
                                            if (subMatrixLength > 0)
                                            {
                                                _unweightedSupermatrixSheet.Merge(new CellIndex(2, total + 2),
                                                    new CellIndex(2, total + subMatrixLength + 1));
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                // An unknown size falls back to 1, so the loop still advances one
                                // column and cannot stall; that column then gets an unmerged
                                // header, which is empty if the name lookup failed.
                                if (subMatrixLength <= 0) subMatrixLength = 1;
                                _unweightedSupermatrixSheet.SetValue(2, i + 2, name);
                                _unweightedSupermatrixSheet.SetStyleName(2, i + 2, Styles.ClusterRowHeaderCellStyle);
                                // The first and the last cell of the span both get the header
                                // style, so the merged range carries it at both ends. For a
                                // one-element cluster both calls style the same cell.
                                _unweightedSupermatrixSheet.SetStyleName(2, i + subMatrixLength + 1,
                                    Styles.ClusterRowHeaderCellStyle);

                                // i and total move together, so the next pass starts at the first
                                // element of the next cluster.
                                i += subMatrixLength;
                                total += subMatrixLength;
                            }

                            //生成三级全标题
                            int cur = 0;
                            // Column 0 gets the same grouping by cluster, running down the rows.
                            // For each cluster, rows cur+4 to cur+size+3 are merged; with the
                            // 2-and-3 example, rows 4-5 and rows 6-8 form the two blocks. cur
                            // plays the role that total plays for the columns.
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense;)
                            {
                                String name = "";
                                int subMatrixLength = -1;
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.UnweightedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(clusterId).MainText;
                                            foreach (SubMatrixInfo tmp in _selectedSupermatrix.SubMatrixInfo)
                                            {
                                                if (tmp.ClusterId.Equals(clusterId))
                                                {
                                                    subMatrixLength = tmp.EndIndex - tmp.BeginIndex + 1;
                                                    break;
                                                }
                                            }

                                            if (subMatrixLength > 0)
                                            {
                                                _unweightedSupermatrixSheet.Merge(new CellIndex(cur + 4, 0),
                                                    new CellIndex(cur + subMatrixLength + 3, 0));
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                if (subMatrixLength <= 0) subMatrixLength = 1;
                                // The cluster name goes into the first row of its block; the first
                                // and last rows both receive the column-header style.
                                _unweightedSupermatrixSheet.SetValue(i + 4, 0, name);
                                _unweightedSupermatrixSheet.SetStyleName(i + 4, 0, Styles.ClusterColumnHeaderCellStyle);
                                _unweightedSupermatrixSheet.SetStyleName(i + subMatrixLength + 3, 0,
                                    Styles.ClusterColumnHeaderCellStyle);
                                i += subMatrixLength;
                                cur += subMatrixLength;
                            }

                            //生成节点标题
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense; i++)
                            {
                                // Row 3 holds one element name per value column. Unlike the
                                // cluster rows, the text is looked up by the element id returned
                                // from the same call, and the loop steps by one.
                                String name = "";
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.UnweightedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(eleId).MainText;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                // Columns start at 2 so each element name sits directly above its
                                // value column and under its cluster header in row 2.
                                _unweightedSupermatrixSheet.SetValue(3, i + 2, name);
                                _unweightedSupermatrixSheet.SetStyleName(3, i + 2, Styles.NodeRowHeaderCellStyle);
                            }

                            // Column 1 repeats the element names down the rows, aligned with the
                            // data rows that start at row 4 and next to the merged cluster blocks
                            // in column 0.
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense; i++)
                            {

                                String name = "";
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.UnweightedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(eleId).MainText;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                _unweightedSupermatrixSheet.SetValue(i + 4, 1, name);
                                _unweightedSupermatrixSheet.SetStyleName(i + 4, 1, Styles.NodeColumnHeaderCellStyle);
                            }

                            // Value (i,j) of the unweighted supermatrix goes to row i+4, column
                            // j+2, below the four header rows and to the right of the two label
                            // columns. With Dimense 5, data fill rows 4-8 and columns 2-6.
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense; i++)
                            {
                                for (int j = 0; j < _selectedSupermatrix.UnweightedSuperMatrix.Dimense; j++)
                                {
                                    double val = _selectedSupermatrix.UnweightedSuperMatrix.GetItemInfo(i, j);
                                    _unweightedSupermatrixSheet.SetValue(i + 4, j + 2, val.ToString("f5"));
                                }
                            }

                            // Column 0, which holds the merged cluster labels, gets a fixed width
                            // of 99. Columns 1 to Dimense+1 are auto-fitted with the same minimum
                            // of 69 as on the weight sheet.
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense + 2; i++)
                            {
                                if (i == 0)
                                {
                                    _unweightedSupermatrixSheet.Columns[i].SetWidth(new ColumnWidth(99, false));
                                }
                                else
                                {
                                    _unweightedSupermatrixSheet.AutoFitWidth(i);
                                    if (_unweightedSupermatrixSheet.Columns[i].GetWidth().Value.Value < 69)
                                    {
                                        _unweightedSupermatrixSheet.Columns[i].SetWidth(new ColumnWidth(69, false));
                                    }
                                }
                            }

                            // Supermatrix sheets freeze at (4,2), keeping the title, corner and
                            // both header rows and both label columns in view when freezing is on.
                            _unweightedSupermatrixSheet.ViewState.Pane = null;
                            if (_isFreeze)
                            {
                                _unweightedSupermatrixSheet.ViewState.FreezePanes(4, 2);
                            }
                        }

                        //weighted supermatrix
                        if (_weightedSupermatrixSheet != null && _selectedSupermatrix.FinalNormalizedSuperMatrix != null)
                        {
                            // Same layout as the unweighted sheet, filled from
                            // FinalNormalizedSuperMatrix: the title spans Dimense+2 columns, the
                            // corner is merged, cluster headers go in row 2 and column 0, element
                            // names in row 3 and column 1, and values start at (4,2).
                            _weightedSupermatrixSheet.Merge(new CellIndex(0, 0),
                                new CellIndex(0, _selectedSupermatrix.FinalNormalizedSuperMatrix.Dimense + 1));
                            string weightedSupermatrixTitle = App.Current.Resources["SuperMatrixWSName"].ToString();
                            _weightedSupermatrixSheet.SetValue(0, 0, weightedSupermatrixTitle);
                            _weightedSupermatrixSheet.SetStyleName(0, 0, Styles.TitleHeaderCellStyle);
                            _weightedSupermatrixSheet.Merge(new CellIndex(2, 0), new CellIndex(3, 1));
                            int total = 0;

                            //生成二级全标题
                            for (int i = 0; i < _selectedSupermatrix.FinalNormalizedSuperMatrix.Dimense;)
                            {
                                // Cluster ids here come from FinalNormalizedSuperMatrix's own
                                // rows, and spans are still found by matching them against the
                                // selection's SubMatrixInfo list.
                                String name = "";
                                int subMatrixLength = -1;
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.FinalNormalizedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(clusterId).MainText;
                                            foreach (SubMatrixInfo tmp in _selectedSupermatrix.SubMatrixInfo)
                                            {
                                                if (tmp.ClusterId.Equals(clusterId))
                                                {
                                                    subMatrixLength = tmp.EndIndex - tmp.BeginIndex + 1;
                                                    break;
                                                }
                                            }

                                            if (subMatrixLength > 0)
                                            {
                                                _weightedSupermatrixSheet.Merge(new CellIndex(2, total + 2),
                                                    new CellIndex(2, total + subMatrixLength + 1));
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                if (subMatrixLength <= 0) subMatrixLength = 1;
                                _weightedSupermatrixSheet.SetValue(2, i + 2, name);
                                _weightedSupermatrixSheet.SetStyleName(2, i + 2, Styles.ClusterRowHeaderCellStyle);
                                _weightedSupermatrixSheet.SetStyleName(2, i + subMatrixLength + 1,
                                    Styles.ClusterRowHeaderCellStyle);

                                i += subMatrixLength;
                                total += subMatrixLength;
                            }

                            //生成三级全标题
                            int cur = 0;
                            // Vertical cluster blocks in column 0, merged over rows cur+4 to
                            // cur+size+3 as on the unweighted sheet; an unknown size again
                            // advances one row unmerged.
                            for (int i = 0; i < _selectedSupermatrix.FinalNormalizedSuperMatrix.Dimense;)
                            {
                                String name = "";
                                int subMatrixLength = -1;
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.FinalNormalizedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(clusterId).MainText;
                                            foreach (SubMatrixInfo tmp in _selectedSupermatrix.SubMatrixInfo)
                                            {
                                                if (tmp.ClusterId.Equals(clusterId))
                                                {
                                                    subMatrixLength = tmp.EndIndex - tmp.BeginIndex + 1;
                                                    break;
                                                }
                                            }

                                            if (subMatrixLength > 0)
                                            {
                                                _weightedSupermatrixSheet.Merge(new CellIndex(cur + 4, 0),
                                                    new CellIndex(cur + subMatrixLength + 3, 0));
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                if (subMatrixLength <= 0) subMatrixLength = 1;
                                _weightedSupermatrixSheet.SetValue(i + 4, 0, name);
                                _weightedSupermatrixSheet.SetStyleName(i + 4, 0, Styles.ClusterColumnHeaderCellStyle);
                                _weightedSupermatrixSheet.SetStyleName(i + subMatrixLength + 3, 0,
                                    Styles.ClusterColumnHeaderCellStyle);
                                i += subMatrixLength;
                                cur += subMatrixLength;
                            }

                            //生成节点标题
                            for (int i = 0; i < _selectedSupermatrix.FinalNormalizedSuperMatrix.Dimense; i++)
                            {
                                // Element names for row 3 are resolved through each element's id,
                                // one column per element starting at column 2.
                                String name = "";
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.FinalNormalizedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(eleId).MainText;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                // Written into the second header row so that each name sits under
                                // the merged cluster header of its span.
                                _weightedSupermatrixSheet.SetValue(3, i + 2, name);
                                _weightedSupermatrixSheet.SetStyleName(3, i + 2, Styles.NodeRowHeaderCellStyle);
                            }

                            for (int i = 0; i < _selectedSupermatrix.FinalNormalizedSuperMatrix.Dimense; i++)
                            {

                                String name = "";
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.FinalNormalizedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(eleId).MainText;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                // Element names down column 1, one per data row from row 4.
                                _weightedSupermatrixSheet.SetValue(i + 4, 1, name);
                                _weightedSupermatrixSheet.SetStyleName(i + 4, 1, Styles.NodeColumnHeaderCellStyle);
                            }

                            // Values of FinalNormalizedSuperMatrix at row i+4, column j+2, rounded
                            // to five decimals as text.
                            for (int i = 0; i < _selectedSupermatrix.FinalNormalizedSuperMatrix.Dimense; i++)
                            {
                                for (int j = 0; j < _selectedSupermatrix.FinalNormalizedSuperMatrix.Dimense; j++)
                                {
                                    double val = _selectedSupermatrix.FinalNormalizedSuperMatrix.GetItemInfo(i, j);
                                    _weightedSupermatrixSheet.SetValue(i + 4, j + 2, val.ToString("f5"));
                                }
                            }

                            // Same width rule as the unweighted sheet: fixed 99 for column 0,
                            // auto-fit with a minimum of 69 for the rest.
                            for (int i = 0; i < _selectedSupermatrix.FinalNormalizedSuperMatrix.Dimense + 2; i++)
                            {
                                if (i == 0)
                                {
                                    _weightedSupermatrixSheet.Columns[i].SetWidth(new ColumnWidth(99, false));
                                }
                                else
                                {
                                    _weightedSupermatrixSheet.AutoFitWidth(i);
                                    if (_weightedSupermatrixSheet.Columns[i].GetWidth().Value.Value < 69)
                                    {
                                        _weightedSupermatrixSheet.Columns[i].SetWidth(new ColumnWidth(69, false));
                                    }
                                }
                            }

                            // Cleared and then frozen at (4,2) only when IsFreeze is on.
                            _weightedSupermatrixSheet.ViewState.Pane = null;
                            if (_isFreeze)
                            {
                                _weightedSupermatrixSheet.ViewState.FreezePanes(4, 2);
                            }
                        }

                        //Limit Supermatrix
                        if (_limitSupermatrixSheet != null && _selectedSupermatrix.LimitSuperMatrix != null)
                        {
                            // The title span uses WeightedSuperMatrix.Dimense, while headers,
                            // their count and the width loop use UnweightedSuperMatrix, and the
                            // values come from LimitSuperMatrix read by index as a jagged array.
                            _limitSupermatrixSheet.Merge(new CellIndex(0, 0),
                                new CellIndex(0, _selectedSupermatrix.WeightedSuperMatrix.Dimense + 1));
                            string limitTitle = App.Current.Resources["SuperMatrixLimitWsName"].ToString();
                            _limitSupermatrixSheet.SetValue(0, 0, limitTitle);
                            _limitSupermatrixSheet.SetStyleName(0, 0, Styles.TitleHeaderCellStyle);
                            _limitSupermatrixSheet.Merge(new CellIndex(2, 0), new CellIndex(3, 1));
                            int total = 0;
                            //生成二级全标题
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense;)
                            {
                                // The cluster header row is built as on the other sheets, but from
                                // the unweighted supermatrix's row ids, because the limit values
                                // are read only by position.
                                String name = "";
                                int subMatrixLength = -1;
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.UnweightedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(clusterId).MainText;
                                            foreach (SubMatrixInfo tmp in _selectedSupermatrix.SubMatrixInfo)
                                            {
                                                if (tmp.ClusterId.Equals(clusterId))
                                                {
                                                    subMatrixLength = tmp.EndIndex - tmp.BeginIndex + 1;
                                                    break;
                                                }
                                            }

                                            if (subMatrixLength > 0)
                                            {
                                                _limitSupermatrixSheet.Merge(new CellIndex(2, total + 2),
                                                    new CellIndex(2, total + subMatrixLength + 1));
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                if (subMatrixLength <= 0) subMatrixLength = 1;
                                _limitSupermatrixSheet.SetValue(2, i + 2, name);
                                _limitSupermatrixSheet.SetStyleName(2, i + 2, Styles.ClusterRowHeaderCellStyle);
                                _limitSupermatrixSheet.SetStyleName(2, i + subMatrixLength + 1,
                                    Styles.ClusterRowHeaderCellStyle);

                                i += subMatrixLength;
                                total += subMatrixLength;
                            }

                            //生成三级全标题
                            int cur = 0;
                            // Column 0 cluster blocks, again driven by the unweighted
                            // supermatrix's ids and the SubMatrixInfo spans.
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense;)
                            {
                                String name = "";
                                int subMatrixLength = -1;
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.UnweightedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(clusterId).MainText;
                                            foreach (SubMatrixInfo tmp in _selectedSupermatrix.SubMatrixInfo)
                                            {
                                                if (tmp.ClusterId.Equals(clusterId))
                                                {
                                                    subMatrixLength = tmp.EndIndex - tmp.BeginIndex + 1;
                                                    break;
                                                }
                                            }

                                            if (subMatrixLength > 0)
                                            {
                                                _limitSupermatrixSheet.Merge(new CellIndex(cur + 4, 0),
                                                    new CellIndex(cur + subMatrixLength + 3, 0));
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                if (subMatrixLength <= 0) subMatrixLength = 1;
                                _limitSupermatrixSheet.SetValue(i + 4, 0, name);
                                _limitSupermatrixSheet.SetStyleName(i + 4, 0, Styles.ClusterColumnHeaderCellStyle);
                                _limitSupermatrixSheet.SetStyleName(i + subMatrixLength + 3, 0,
                                    Styles.ClusterColumnHeaderCellStyle);
                                i += subMatrixLength;
                                cur += subMatrixLength;
                            }


                            //生成节点标题
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense; i++)
                            {
                                // Element names in row 3, taken from the unweighted supermatrix's
                                // element ids.
                                String name = "";
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.UnweightedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(eleId).MainText;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                _limitSupermatrixSheet.SetValue(3, i + 2, name);
                                _limitSupermatrixSheet.SetStyleName(3, i + 2, Styles.NodeRowHeaderCellStyle);
                            }

                            // Element names down column 1 from row 4, matching the rows the limit
                            // values are written to.
                            for (int i = 0; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense; i++)
                            {

                                String name = "";
                                string clusterId = null, eleId = null, clusterName = null, eleName = null;
                                if ((AnpModel != null))
                                {
                                    try
                                    {
                                        if (_selectedSupermatrix.UnweightedSuperMatrix.GetClusterIdsByRowAndColumn(i, 0, out clusterId,
                                                out eleId, out clusterName, out eleName))
                                        {
                                            name = (string)AnpModel.GetElementById(eleId).MainText;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Debug.WriteLine(e.Message);
                                    }
                                }

                                _limitSupermatrixSheet.SetValue(i + 4, 1, name);
                                _limitSupermatrixSheet.SetStyleName(i + 4, 1, Styles.NodeColumnHeaderCellStyle);
                            }

                            // Values are read as LimitSuperMatrix[i][j], and both loops run to the
                            // outer Length, so the data are treated as square: each inner array is
                            // read up to that same count.
                            for (int i = 0; i < _selectedSupermatrix.LimitSuperMatrix.Length; i++)
                            {
                                for (int j = 0; j < _selectedSupermatrix.LimitSuperMatrix.Length; j++)
                                {
                                    var val = _selectedSupermatrix.LimitSuperMatrix[i][j];
                                    _limitSupermatrixSheet.SetValue(i + 4, j + 2, val.ToString("f5"));
                                }
                            }

                            // The caption goes one blank row below the data. Data occupy rows 4 to
                            // 4+Length-1; with Length 5 that is rows 4-8, row 9 stays blank and
                            // the caption goes to row 10, merged across the same width as the
                            // title.
                            int row_1 = 4 + _selectedSupermatrix.LimitSuperMatrix.Length + 1;
                            _limitSupermatrixSheet.Merge(new CellIndex(row_1, 0),
                                new CellIndex(row_1, _selectedSupermatrix.WeightedSuperMatrix.Dimense + 1));


                            // The caption joins up to three resource texts with commas: the limit
                            // calculation method, R1 or R2 chosen by IsHiearhcy, and, only for a
                            // non-hierarchical selection computed with the Normal method, how the
                            // limit was reached.
                            string limitVectorTitle, r1r2, type1, type2;
                            switch (_selectedSupermatrix.LimitmatrixCalcMethod)
                            {
                                case LimitMatrixCalcMethod.LMD:
                                    limitVectorTitle = App.Current.Resources["LimitMatrixCalcMethod_LMD"].ToString();
                                    break;
                                case LimitMatrixCalcMethod.LMDEVF:
                                    limitVectorTitle = App.Current.Resources["LimitMatrixCalcMethod_LMDEVF"].ToString();
                                    break;
                                case LimitMatrixCalcMethod.LMDPower:
                                    limitVectorTitle = App.Current.Resources["LimitMatrixCalcMethod_LMDPower"].ToString();
                                    break;
                                case LimitMatrixCalcMethod.LSM:
                                    limitVectorTitle = App.Current.Resources["LimitMatrixCalcMethod_LSM"].ToString();
                                    break;
                                case LimitMatrixCalcMethod.Normal:
                                    limitVectorTitle = App.Current.Resources["LimitMatrixCalcMethod_Normal"].ToString();
                                    break;
                                // Any other method value leaves the title empty, so the caption
                                // then begins with a comma.
                                default:
                                    limitVectorTitle = App.Current.Resources["LimitMatrixCalcMethod_Normal"].ToString();
                                    limitVectorTitle = "";
                                    break;
                            }

                            // IsHiearhcy picks the R1 text; every other selection gets the R2
                            // text.
                            if (_selectedSupermatrix.IsHiearhcy)
                            {
                                r1r2 = App.Current.Resources["R1"].ToString();
                            }
                            else
                            {
                                r1r2 = App.Current.Resources["R2"].ToString(); 
                            }

                            type1 = "";
                            if (!_selectedSupermatrix.IsHiearhcy &&
                                _selectedSupermatrix.LimitmatrixCalcMethod == LimitMatrixCalcMethod.Normal)
                            {
                                // CycleTimes carries special values: -1 selects the Gauss text,
                                // -1000 the GoldNumber text, and any other value is shown as a
                                // count, so 20 gives the RepeatNumber text followed by :20.
                                if (_selectedSupermatrix.CycleTimes == -1)
                                {
                                    type1 = App.Current.Resources["Gauss"].ToString();
                                }
                                else if (_selectedSupermatrix.CycleTimes == -1000)
                                {
                                    type1 = App.Current.Resources["GoldNumber"].ToString();
                                }
                                else
                                {
                                    type1 = App.Current.Resources["RepeatNumber"].ToString() + ":" +
                                            _selectedSupermatrix.CycleTimes.ToString();
                                }
                            }

                            // type1 is non-empty only in the Normal, non-hierarchical case.
                            // Otherwise the third part and its comma are left out, giving the
                            // method text, a comma and the R1 or R2 text.
                            if (type1.Length > 0)
                            {
                                type2 = limitVectorTitle + "," + r1r2 + "," + type1;
                            }
                            else
                            {
                                type2 = limitVectorTitle + "," + r1r2;
                            }

                            // The caption is written in the NormalCellLeftBlueText style, and
                            // column 0 gets the same fixed width of 99 as on the other supermatrix
                            // sheets.
                            _limitSupermatrixSheet.SetValue(row_1, 0, type2);
                            _limitSupermatrixSheet.SetStyleName(row_1, 0, Styles.NormalCellLeftBlueText);
                            _limitSupermatrixSheet.Columns[0].SetWidth(new ColumnWidth(99, false));

                            // The width loop starts at column 1 because column 0 was just fixed,
                            // and it runs to UnweightedSuperMatrix.Dimense+1, matching the header
                            // columns.
                            for (int i = 1; i < _selectedSupermatrix.UnweightedSuperMatrix.Dimense + 2; i++)
                            {
                                _limitSupermatrixSheet.AutoFitWidth(i);
                                if (_limitSupermatrixSheet.Columns[i].GetWidth().Value.Value < 69)
                                {
                                    _limitSupermatrixSheet.Columns[i].SetWidth(new ColumnWidth(69, false));
                                }
                            }

                            // Cleared and frozen at (4,2) only when freezing is on, as on the
                            // other supermatrix sheets.
                            _limitSupermatrixSheet.ViewState.Pane = null;
                            if (_isFreeze)
                            {
                                _limitSupermatrixSheet.ViewState.FreezePanes(4, 2);
                            }
                        }

                        // The weight sheet is made active after every draw, so the view opens on
                        // it whichever sheet was shown before.
                        _spreadsheet.ActiveSheet = _weightMatrixSheet;

                        // Each sheet is protected with the shared password constant and default
                        // protection options so the generated cells cannot be edited in the
                        // control. A sheet already protected by an earlier draw is skipped.
                        if (!_weightMatrixSheet.IsProtected)
                        {
                            _weightMatrixSheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd, WorksheetProtectionOptions.Default);
                        }
                        if (!_unweightedSupermatrixSheet.IsProtected)
                        {
                            _unweightedSupermatrixSheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd, WorksheetProtectionOptions.Default);
                        }
                        if (!_weightedSupermatrixSheet.IsProtected)
                        {
                            _weightedSupermatrixSheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd, WorksheetProtectionOptions.Default);
                        }
                        if (!_limitSupermatrixSheet.IsProtected)
                        {
                            _limitSupermatrixSheet.Protect(Const.SupermatrixSpreadsheetProtectedPwd, WorksheetProtectionOptions.Default);
                        }
                    }
                }

                // Raised after the update scope has closed, so listeners see the workbook with
                // layout and history restored; it is raised even when nothing was drawn.
                OnPropertyChanged(() => SelectedSupermatrix);
            }
        }
        /// <summary>
        /// A new brush is created on every read from the Office2016 palette's current accent color.
        /// </summary>
        public SolidColorBrush AccentBrush => new SolidColorBrush(Telerik.Windows.Controls.Office2016Palette.Palette.AccentColor);
        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// Fields keep their defaults; Spreadsheet, and AnpModel if names are wanted, must be
        /// assigned before a selection draws anything.
        /// </summary>
        public SupermatrixCtrlViewModel() : base()
        {
        }
        #endregion
    }
}
