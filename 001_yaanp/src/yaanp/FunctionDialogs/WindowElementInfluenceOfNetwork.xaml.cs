/*
 * A modal window for viewing and editing a square boolean influence matrix between named nodes,
 * shown in a Telerik virtual grid where the row is the source node and the column is the target
 * node. The constructor checks that the matrix matches the node list, and the grid then pulls cell
 * text, headers, backgrounds and check-box editors through handlers that all read the shared
 * _idOfNodes and _influenceMatrix fields. Cell edits, CSV import, clear-all and set-all write
 * those fields in place and set the view model's Dirty flag, which the Loaded and
 * DataContextChanged handlers reset. Closing through save-and-exit returns DialogResult true and
 * leaves the arrays readable through the public properties. Any other close asks for confirmation
 * when Dirty is set and then sets both fields to null.
 */
using AnpLib.Common;
using Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls.VirtualGrid;
using Telerik.Windows.Controls;
using Const = yaanp.Const;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.UiUtilities;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowElementInfluenceOfNetwork.xaml 的交互逻辑
    /// </summary>
    public partial class WindowElementInfluenceOfNetwork : Window
    {
        /// <summary>
        /// Theme colour kept only to pass on to the CSV import preview window.
        /// </summary>
        private Color _themeColor;
        /// <summary>
        /// Node labels, where index i labels both row i and column i, so both grid axes use the
        /// same list in the same order.
        /// </summary>
        private IdTextPair[] _idOfNodes;
        /// <summary>
        /// Row index is the influencing (source) node and column index the influenced (target)
        /// node, as SelectedCellsChanging reads them. This is the caller's own array, so every edit
        /// here changes it in place.
        /// </summary>
        private bool[,] _influenceMatrix;

        /// <summary>
        /// Set only by the save-and-exit button, so that OnClosing skips the unsaved-changes prompt
        /// and keeps DialogResult true.
        /// </summary>
        private bool _isSaveAndExit;

        /// <summary>
        /// After any close other than save-and-exit, OnClosing sets both fields to null, so callers
        /// should read these only after ShowDialog returns true.
        /// </summary>
        public IdTextPair[] IdOfNodes { get { return _idOfNodes; } }
        public bool[,] InfluenceMatrix { get { return _influenceMatrix; } }

        /// <summary>
        /// Validation needs at least two nodes and a matrix whose two upper bounds both equal node
        /// count minus one. For example, 3 nodes need bool[3,3], with upper bounds 2 and 2. On
        /// failure only a message is shown and the grid sizes stay unset, and every handler below
        /// repeats the same test before indexing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowElementInfluenceOfNetwork(IdTextPair[] idOfNodes, bool[,] influenceMatrix, Color themeColor)
        {
            InitializeComponent();

            // The fields are assigned before the check so the later handlers can re-run the same
            // test and fall back to blank or unlinked output.
            _themeColor = themeColor;
            _idOfNodes = idOfNodes;
            _influenceMatrix = influenceMatrix;

            if (null == _idOfNodes || null == _influenceMatrix || _idOfNodes.Length < 2 ||
                (_idOfNodes.Length - 1) != _influenceMatrix.GetUpperBound(0) ||
                (_idOfNodes.Length - 1) != _influenceMatrix.GetUpperBound(1))
            {
                MessageBox.Show(this, "矩阵数据错误" , "关联影响" , MessageBoxButton.OK , MessageBoxImage.Hand);
                return;
            }

            // Sizing the grid to the node count makes it request exactly n×n cells and n headers
            // per axis through the ...Needed events below.
            GridInfluence.InitialColumnCount = _idOfNodes.Length;
            GridInfluence.InitialRowCount = _idOfNodes.Length;
        }

        /// <summary>
        /// 在窗口被加载出来时调用，将清除脏标志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WindowElementInfluenceOfNetwork_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Performs the same steps as OnDataContextChanged, so whichever of the two runs, the
            // view model ends up holding the window's arrays with Dirty cleared.
            if (null != DataContext)
            {
                var vm = (WindowElementInfluenceOfNetworkViewModel) DataContext;

                // The view model receives the same array references, so edits made through the
                // grid are visible through it without copying.
                vm.IdOfNodes = _idOfNodes;
                vm.InfluenceMatrix = _influenceMatrix;

                // Handing over the data counts as a fresh start, not as a user edit.
                vm.Dirty = false;
            }
        }

        /// <summary>
        /// 在窗口的数据上下文变换时调用，将清除脏标志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WindowElementInfluenceOfNetwork_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Repeats the Loaded handoff, so a view model attached after loading also gets the
            // data with Dirty cleared.
            if (null != DataContext)
            {
                var vm = (WindowElementInfluenceOfNetworkViewModel)DataContext;

                vm.IdOfNodes = _idOfNodes;
                vm.InfluenceMatrix = _influenceMatrix;

                vm.Dirty = false;
            }
        }

        #region -- 矩阵网格的视图显示操作 --

        /// <summary>
        /// 在矩阵网格索要单元格值时填充单元格，设置影响矩阵
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridInfluence_OnCellValueNeeded(object sender, CellValueEventArgs e)
        {
            // Indices come from the grid, which was sized to the node count, so once the shape
            // check passes, [RowIndex, ColumnIndex] stays in range.
            if (null != _idOfNodes && _idOfNodes.Length >= 2 &&
                null != _influenceMatrix &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(0) &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(1)
                )
            {
                // Only the display text is set here, and the decoration handler colours the same
                // cell separately from the same matrix value.
                e.Value = _influenceMatrix[e.RowIndex, e.ColumnIndex]? Const.LinkString : Const.UnlinkString;
            }
            else
            {
                e.Value = Const.UnlinkString;
            }
        }

        /// <summary>
        /// 矩阵网格待填充行/列索引时被调用，填充行/列索引
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridInfluence_OnHeaderValueNeeded(object sender, HeaderValueEventArgs e)
        {
            // Rows and columns share one label list, and an index past its end leaves the header
            // value unset.
            if (null != _idOfNodes && e.Index < _idOfNodes.Length)
            {
                e.Value = _idOfNodes[e.Index].Text;
            }
        }

        /// <summary>
        /// Grid load needs no work, because all content is supplied on demand by the value, header
        /// and decoration handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridInfluence_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 矩阵网格需要将重叠块背景色时被调用，将背景色块加入需求集合中以阻止被加入选择集中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridInfluence_OnOverlayBrushesNeeded(object sender, OverlayBrushesEventArgs e)
        {
            // These are exactly the three backgrounds that CellDecorationsNeeded assigns
            // (diagonal, linked, unlinked), so every cell colour the grid can show is registered
            // here.
            e.Brushes.Add(Brushes.White);
            e.Brushes.Add(Brushes.LightSkyBlue);
            e.Brushes.Add(Brushes.DarkGray);
        }

        /// <summary>
        /// 单元格装饰需要在矩阵网格中显示时被调用，按照规则设置矩阵单元格的背景色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridInfluence_OnCellDecorationsNeeded(object sender, CellDecorationEventArgs e)
        {
            if (null != _idOfNodes && _idOfNodes.Length >= 2 && null != _influenceMatrix && (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(0) &&
            (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(1))
            {
                // The diagonal check comes first, so a node's cell with itself is always painted
                // dark gray, even if the caller's matrix holds true there.
                if (e.RowIndex == e.ColumnIndex)
                    e.Background = Brushes.DarkGray;
                else if (_influenceMatrix[e.RowIndex, e.ColumnIndex])
                    e.Background = Brushes.LightSkyBlue;
                else
                {
                    e.Background = Brushes.White;
                }

            }
            else
            {
                // With bad matrix data, every cell is drawn as unlinked.
                e.Background = Brushes.White;
            }

        }

        /// <summary>
        /// 矩阵网格需要编辑器时被调用（一般情况下是第一次显示或离开编辑器时），填充编辑器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridInfluence_OnEditorNeeded(object sender, EditorNeededEventArgs e)
        {
            if (null != _idOfNodes &&  _idOfNodes.Length >= 2 &&
                null != _influenceMatrix &&
                (_idOfNodes.Length-1) == _influenceMatrix.GetUpperBound(0) &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(1))
            {
                // Returning without setting e.Editor leaves diagonal cells with no editor, so
                // self-influence cannot be toggled in the grid.
                if (e.RowIndex == e.ColumnIndex)
                    return;

                // The check-box caption comes from an application resource that is looked up on
                // each editor request.
                string content = Application.Current.Resources["NumbersCell"].ToString();

                CheckBox cb = new CheckBox();
                e.Editor = cb;
                cb.HorizontalAlignment = HorizontalAlignment.Center;
                cb.VerticalAlignment = VerticalAlignment.Center;
                // Seeded from the matrix, so the editor opens showing the cell's current state.
                cb.IsChecked = _influenceMatrix[e.RowIndex, e.ColumnIndex];
                cb.Content = content;

                // Tells the grid to read the edited value from IsChecked, and that boxed value
                // arrives in EditorValueChanged.
                e.EditorProperty = ToggleButton.IsCheckedProperty;
            }
            else
            {
                MessageBox.Show(this ,"矩阵数据错误" , "关联影响", MessageBoxButton.OK , MessageBoxImage.Hand);
                return;
            }
        }

        /// <summary>
        /// 矩阵网格的编辑值改变后被调用，刷新影响矩阵
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridInfluence_OnEditorValueChanged(object sender, CellValueEventArgs e)
        {
            if (null != _idOfNodes && _idOfNodes.Length >= 2 &&
                null != _influenceMatrix && (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(0) &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(1))
            {
                // IsChecked is a nullable bool, so a null (indeterminate) result fails this test
                // and the edit is ignored, leaving the matrix and Dirty unchanged.
                if (!(e.Value is bool))
                    return;

                bool value = (bool)e.Value;

                // Writes into the shared array first, then pushes the matching text, so the
                // visible cell agrees without waiting for a new CellValueNeeded request.
                _influenceMatrix[e.RowIndex, e.ColumnIndex] = value;

                GridInfluence.PushCellValue(e.RowIndex, e.ColumnIndex,
                    (value) ? Const.LinkString : Const.UnlinkString);

                // Marks unsaved changes, so OnClosing will ask before discarding them.
                if (null != DataContext)
                    ((WindowElementInfluenceOfNetworkViewModel) DataContext).Dirty = true;

            }
            else
            {
                MessageBox.Show(this, "矩阵数据错误", "关联影响", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }


        }

        /// <summary>
        /// 在矩阵网格的选择单元格改变前被调用，如果是设为新单元格，则更新视模型的当前连线信息文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridInfluence_OnSelectedCellsChanging(object sender, VirtualGridSelectedCellsChangingEventArgs e)
        {
            // Only a selection that adds exactly one cell updates the source and target texts, and
            // multi-cell or empty additions are ignored.
            if (null == e.AddedCells || e.AddedCells.Count != 1 || null == e.AddedCells[0])
                return;

            if (null != _idOfNodes && _idOfNodes.Length >= 2 && null != _influenceMatrix &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(0) &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(1))
            {
                // Guards against a selection reported outside the node range before indexing
                // _idOfNodes.
                if (e.AddedCells[0].ColumnIndex < _idOfNodes.Length &&
                    e.AddedCells[0].RowIndex < _idOfNodes.Length)
                {
                    if (null == DataContext)
                    {
                        MessageBox.Show(this, "内部错误", "关联影响", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }

                    WindowElementInfluenceOfNetworkViewModel vm = (WindowElementInfluenceOfNetworkViewModel) DataContext;

                    // The row gives the source node and the column gives the target node. For
                    // example, selecting row 0, column 2 shows node 0 as the source and node 2 as
                    // the target.
                    if (e.AddedCells[0].RowIndex != e.AddedCells[0].ColumnIndex)
                    {
                        vm.CurrentSourceNodeText = _idOfNodes[e.AddedCells[0].RowIndex].Text;

                        vm.CurrentTargetNodeText = _idOfNodes[e.AddedCells[0].ColumnIndex].Text;
                    }
                    else
                    {
                        // A diagonal cell is not a link between two nodes, so both texts are
                        // cleared.
                        vm.CurrentSourceNodeText = "";

                        vm.CurrentTargetNodeText = "";
                    }
                }
                else
                {
                    MessageBox.Show(this, "矩阵数据错误", "关联影响", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }
            else
            {
                MessageBox.Show(this, "矩阵数据错误", "关联影响", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }


        }
        #endregion

        #region -- 界面窗口按钮的点击事件处理, 每个按钮功能的具体实现 --

        /// <summary>
        /// 在窗口的导入按钮被点击时调用，用于导入影响矩阵
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonImportInfluence_OnClick(object sender, RoutedEventArgs e)//导入
        {
            // Any open cell editor is cancelled before the matrix can be replaced by imported
            // data.
            GridInfluence.CancelEdit();

            if (null != _idOfNodes && _idOfNodes.Length >= 2 && null != _influenceMatrix &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(0) &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(1))
            {
                Microsoft.Win32.OpenFileDialog openFile = new Microsoft.Win32.OpenFileDialog();
                openFile.Filter = "逗号分隔(.csv)|*.csv";
                openFile.Multiselect = false;
                openFile.Title = "导入影响矩阵";

                if (true == openFile.ShowDialog(this) && null != openFile.FileName)
                {
                    string strFile = (string)openFile.FileName;

                    try
                    {
                        // The expected layout is one header row of node names, then exactly one
                        // data row per name, each with as many comma-separated fields as the
                        // header. Diagonal fields are present but never parsed.
                        using (Stream stream = File.Open(strFile, FileMode.Open))
                        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                        {
                            string header = reader.ReadLine();
                            if (null != header && header.Trim().Length > 0)
                            {
                                string[] firstLine = header.Split(',');

                                List<string> texts = new List<string>();
                                List<string[]> lines = new List<string[]>();

                                // The header must name as many columns as there are nodes, so with
                                // 4 nodes it must split into exactly 4 fields.
                                if (null == firstLine || firstLine.Length <= 1 || firstLine.Length != _idOfNodes.Length)
                                {
                                    MessageBox.Show(this,
                                        Application.Current.Resources["TextDataSerializationError"].ToString(),
                                        Application.Current.Resources["MessageTextAppName"].ToString(),
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Hand);
                                    return;
                                }

                                // Reverses the substitutions that export applies to names, turning
                                // the comma marker back into real commas, so the names can match
                                // the unmodified node texts later.
                                for (int i = 0; i < firstLine.Length; i++)
                                {
                                    if (firstLine[i].Contains(Common.Consts.EnterNewLineChars)) //如果间接影响节点名称存在换行符
                                    {
                                        firstLine[i] = firstLine[i].Replace(Common.Consts.EnterNewLineChars, "");//去除换行符
                                    }

                                    if (firstLine[i].Contains(Common.Consts.CommaReplaceChars))//如果间接影响节点名称存在替代的逗号字符
                                    {
                                        firstLine[i] = firstLine[i].Replace(Common.Consts.CommaReplaceChars, ","); //用逗号接原
                                    }
                                }

                                // Every remaining line is taken as a data row, so an extra blank
                                // line at the end of the file makes the row count wrong.
                                string line = reader.ReadLine();
                                while (null != line)
                                {
                                    texts.Add(line);
                                    line = reader.ReadLine();
                                }

                                // A square matrix needs exactly as many data rows as header names.
                                if (texts.Count != firstLine.Length)
                                {
                                    MessageBox.Show(this,
                                            Application.Current.Resources["TextDataSerializationError"].ToString(),
                                            Application.Current.Resources["MessageTextAppName"].ToString(),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Hand);
                                    return;
                                }

                                for (int i = 0; i < texts.Count; i++)
                                {
                                    string[] iTexts = texts[i].Split(',');

                                    // Row numbers in this message are 1-based data rows that do
                                    // not count the header.
                                    if (iTexts.Length != firstLine.Length)
                                    {
                                        MessageBox.Show(this,
                                            Application.Current.Resources["TextDataSerializationErrorLine"].ToString() + (i+1).ToString(),
                                            Application.Current.Resources["MessageTextAppName"].ToString(),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Hand);
                                        return;
                                    }

                                    lines.Add(iTexts);
                                }

                                double[,] values = new double[firstLine.Length, firstLine.Length];

                                for (int i = 0; i < firstLine.Length; i++)
                                {
                                    for (int j = 0; j < firstLine.Length; j++)
                                    {
                                        if (i != j)
                                        {
                                            try
                                            {
                                                double value = Convert.ToDouble((string) lines[i][j].Trim());
                                                values[i, j] = value;
                                            }
                                            catch (Exception)
                                            {
                                                MessageBox.Show(this,
                                                    Application.Current.Resources["TextInfluenceDataSerializationError"]
                                                        .ToString() + (i+1).ToString() + "行，" + (j+1).ToString(),
                                                    Application.Current.Resources["MessageTextAppName"].ToString(),
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Hand);
                                                return;
                                            }

                                        }
                                    }
                                }


                                // The preview window receives the names and the numeric values,
                                // and if it is accepted, the booleans to apply are read from its
                                // BoolValues.
                                WindowImportInfluenceFromCsv wImport =
                                    new WindowImportInfluenceFromCsv(firstLine, values, _themeColor);
                                wImport.Owner = this;

                                if (true == wImport.ShowDialog())
                                {
                                    bool[,] bValues = wImport.BoolValues;

                                    // The result is applied only when the returned matrix has the
                                    // same bounds as the current one.
                                    if (null != bValues && bValues.GetUpperBound(0) == _influenceMatrix.GetUpperBound(0) &&
                                        bValues.GetUpperBound(1) == _influenceMatrix.GetUpperBound(1))
                                    {
                                        int posCount = 0;
                                        int negCount = 0;

                                        // Matching is by trimmed name, not by position, so the CSV
                                        // may list nodes in any order. For example, with nodes A,
                                        // B, C and header "B,A,C", i=0 (A) and j=2 (C) give
                                        // srcIndex=1 and tgtIndex=2, so _influenceMatrix[0,2]
                                        // takes bValues[1,2].
                                        for (int i = 0; i < _idOfNodes.Length; i++)
                                        {
                                            for (int j = 0; j < _idOfNodes.Length; j++)
                                            {
                                                if (i != j)
                                                {
                                                    string src = (string)_idOfNodes[i].Text; //依次取出行列节点的名称
                                                    string tgt = (string)_idOfNodes[j].Text;

                                                    int srcIndex = GetIndexByTextFromStringArray(src, firstLine);

                                                    int tgtIndex = GetIndexByTextFromStringArray(tgt, firstLine);

                                                    // A node whose name is not in the header keeps its
                                                    // current entries and is not counted.
                                                    if (srcIndex >= 0 && tgtIndex >= 0)
                                                    {

                                                        _influenceMatrix[i, j] = bValues[srcIndex, tgtIndex];

                                                        // posCount and negCount count only the entries
                                                        // actually copied, and they feed the summary alert.
                                                        if (_influenceMatrix[i, j])
                                                        {
                                                            posCount++;
                                                        }
                                                        else
                                                        {
                                                            negCount++;
                                                        }

                                                    }
                                                }
                                            }
                                        }

                                        // Cell (0,1) is off the diagonal and always exists,
                                        // because there are at least two nodes.
                                        GridInfluence.PushCellValue(0,
                                            1, Const.UnlinkString); //为了立刻刷新显示中的视图，将某个单元格的值刷新一遍

                                        // The summary text is assembled from resource strings
                                        // around the linked and unlinked counts.
                                        UiUtilities.UiUtilities.ShowDesktopAlert(Application.Current.Resources["TextImport"]
                                                .ToString(),
                                            Application.Current.Resources["TextDescOfImportInfluence"].ToString() +
                                            posCount.ToString() +
                                            Application.Current.Resources["TextDescOfImportInfluence2"].ToString() +
                                            negCount.ToString() +
                                            Application.Current.Resources["TextDescOfImportInfluence3"].ToString(),
                                            5000,
                                            strFile);
                                    }
                                    else
                                    {
                                        MessageBox.Show(this,
                                            Application.Current.Resources["TextDataSerializationError"].ToString(),
                                            Application.Current.Resources["MessageTextAppName"].ToString(),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Hand);
                                        return;
                                    }
                                }
                                else
                                {
                                    // Cancelling the preview returns before anything is written,
                                    // so the matrix and Dirty stay as they were.
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show(this,
                                    Application.Current.Resources["TextDataSerializationError"].ToString(),
                                    Application.Current.Resources["MessageTextAppName"].ToString(),
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                                return;
                            }

                        }

                    }
                    catch (Exception)
                    {
                        // The matrix is only written after parsing and the preview both succeed,
                        // so an exception while reading the file leaves it unchanged.
                        MessageBox.Show(this,
                            Application.Current.Resources["TextDataSerializationError"].ToString(),
                            Application.Current.Resources["MessageTextAppName"].ToString(),
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                        return;
                    }
                }

                if (null != DataContext)
                    ((WindowElementInfluenceOfNetworkViewModel) DataContext).Dirty = true;
            }
            else
            {
                MessageBox.Show(this, "矩阵数据错误", "关联影响", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// 在窗口的导出按钮被点击时调用，用于导出影响矩阵
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonExportInfluence_OnClick(object sender, RoutedEventArgs e)//导出
        {
            if (null != _idOfNodes && _idOfNodes.Length >= 2 && null != _influenceMatrix &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(0) &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(1))
            {
                // Names are copied into new pairs, so the substitutions below change only the
                // exported text and never the node list itself.
                IdTextPair[] texts = new IdTextPair[_idOfNodes.Length];

                for (int i = 0; i < _idOfNodes.Length; i++)
                {
                    string text = (string)_idOfNodes[i].Text;

                    if (text.Contains(""))
                    {
                        text = text.Replace("", Common.Consts.EnterNewLineChars);
                    }

                    // A comma inside a name would create an extra column, so it is replaced with
                    // the marker that import turns back into a comma.
                    if (text.Contains(","))
                    {
                        text = text.Replace(",", Common.Consts.CommaReplaceChars); //开始替换逗号
                    }

                    IdTextPair pair = new AnpLib.Common.IdTextPair((string)_idOfNodes[i].Id, text, (string)_idOfNodes[i].Prefix);
                    texts[i] = pair;
                }


                Microsoft.Win32.SaveFileDialog saveFile = new Microsoft.Win32.SaveFileDialog();
                saveFile.Filter = "逗号分隔(.csv)|*.csv";
                saveFile.Title = "导出影响矩阵";

                bool? b = saveFile.ShowDialog();
                if (b == true)
                {
                    string strFile = (string)saveFile.FileName;

                    try
                    {
                        // FileMode.Create overwrites any existing file of the same name.
                        using (Stream stream = File.Open(strFile, FileMode.Create))
                        using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                        {
                            StringBuilder header = new StringBuilder(); //用于拟定表头
                            // The header row holds one name per column, in the same order as the
                            // grid axes.
                            for (int i = 0; i < texts.Length; i++)
                            {
                                if (i != 0)
                                {
                                    header.Append(",");
                                }

                                header.Append((string) texts[i].Text); //加入第i个名称
                            }

                            writer.WriteLine(header.ToString()); //输出表头

                            StringBuilder line = new StringBuilder(); //用于拟定行数据
                            for (int i = 0; i < _idOfNodes.Length; i++)
                            {
                                line.Clear(); //用前先清空

                                for (int j = 0; j < _idOfNodes.Length; j++)
                                {
                                    if (0 != j)
                                    {
                                        line.Append(",");
                                    }

                                    // Cells are written as 1 or 0, and the diagonal is always
                                    // written as 1 whatever the matrix holds; import ignores
                                    // diagonal fields. For example, with nodes A, B and only A→B
                                    // set, the data rows are "1,1" and "0,1".
                                    if (_influenceMatrix[i, j]) //如果第i行第j列为true,说明i对j的影响位true
                                    {
                                        line.Append("1"); //加入1值
                                    }
                                    else
                                    {
                                        if (i == j)
                                        {
                                            line.Append("1");
                                        }
                                        else
                                        {
                                            line.Append("0"); //加入0值
                                        }
                                    }
                                }

                                writer.WriteLine(line.ToString());
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // On any write failure the method returns here, so the success alert is
                        // not shown.
                        MessageBox.Show(this, Application.Current.Resources["TextDataNoSerialization"].ToString(),
                                         Application.Current.Resources["MessageTextAppName"].ToString(),
                                         MessageBoxButton.OK,
                                         MessageBoxImage.Hand);
                        return;
                    }

                    string message = Application.Current.Resources["TextExportSucceedToHere"].ToString() + strFile;
                    UiUtilities.UiUtilities.ShowDesktopAlert(Application.Current.Resources["TextExport"].ToString(),
                        message, 5000, strFile);

                }
            }
            else
            {
                    MessageBox.Show(this, Application.Current.Resources["TextDataNoSerialization"].ToString(), 
                        Application.Current.Resources["MessageTextAppName"].ToString(), 
                        MessageBoxButton.OK, 
                        MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// 界面窗口中清空外链/间接影响按钮被点击时调用，用于清空选择元素上的外链/间接影响
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonCleanAllConn_OnClick(object sender, RoutedEventArgs e) //清除当前选中节点的所有外链/间接影响
        {
            string titleMessage = Application.Current.Resources["TextCleanNodeConnections"].ToString();
            string message = Application.Current.Resources["TextCleanNodeConnectionsWarn"].ToString();

            // Any answer other than Yes leaves the matrix unchanged.
            if (MessageBoxResult.Yes !=
                MessageBox.Show(this, message, titleMessage, MessageBoxButton.YesNo, MessageBoxImage.Question))
            {
                return;
            }

            if (null != _idOfNodes && _idOfNodes.Length >= 2 && null != _influenceMatrix &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(0) &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(1))
            {
                // Every cell of the whole matrix, diagonal included, is set to false, not just one
                // node's row.
                for (int i = 0; i < _idOfNodes.Length; i++) //如果是清空当前选中节点的所有外链
                {
                    for (int j = 0; j < _idOfNodes.Length; j++)
                    {
                        _influenceMatrix[i, j] = false; //设所有元素为无
                    }
                }

                GridInfluence.PushCellValue(0, 1,
                    Const.UnlinkString); //为了立刻刷新显示中的视图，将某个单元格的值刷新一遍

                if (DataContext != null)
                    ((WindowElementInfluenceOfNetworkViewModel) DataContext).Dirty = true;
            }
            else
            {
                MessageBox.Show(this, "矩阵数据错误", "关联影响", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// 界面窗口中设为所有影响按钮被点击时调用，用于将选择元素上的影响设置为间接影响
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonSetAllConn_OnClick(object sender, RoutedEventArgs e) //设置为所有外链
        {
            string titleMessage = Application.Current.Resources["TextSetNodeConnections"].ToString();
            string message = Application.Current.Resources["TextSetNodeConnectionsWarn"].ToString();

            if (MessageBoxResult.Yes !=
                MessageBox.Show(this, message, titleMessage, MessageBoxButton.YesNo, MessageBoxImage.Question))
            {
                return;
            }

            if (null != _idOfNodes && _idOfNodes.Length >= 2 && null != _influenceMatrix &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(0) &&
                (_idOfNodes.Length - 1) == _influenceMatrix.GetUpperBound(1))
            {
                // Every off-diagonal cell becomes true and every diagonal cell false, so n nodes
                // end up with n×(n−1) links, for example 6 links for 3 nodes.
                for (int i = 0; i < _idOfNodes.Length; i++) //如果是设置当前选中节点的所有外链
                {
                    for (int j = 0; j < _idOfNodes.Length; j++)
                    {
                        if (i != j)
                        {
                            _influenceMatrix[i, j] = true; //设当前选中节点两两都有影响
                        }
                        else
                        {
                            _influenceMatrix[i, j] = false; //自己对自己没有影响
                        }
                    }
                }

                GridInfluence.PushCellValue(0, 1,
                    Const.LinkString); //为了立刻刷新显示中的视图，将某个单元格的值刷新一遍

                if (DataContext != null)
                    ((WindowElementInfluenceOfNetworkViewModel) DataContext).Dirty = true;

            }
            else
            {
                MessageBox.Show(this, "矩阵数据错误", "关联影响", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// 在窗口的保存并退出按钮被点击时调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonSaveInfluenceAndExit_OnClick(object sender, RoutedEventArgs e)
        {
            // Set before closing so OnClosing sees it and returns without prompting or clearing
            // the arrays.
            _isSaveAndExit = true;

            // For a window shown with ShowDialog, this is the value ShowDialog returns to the
            // caller.
            this.DialogResult = true;

            Close();
        }
        #endregion

        /// <summary>
        /// 在窗口即将关闭时调用(不论是用户直接点击关闭按钮，还是程序内部的关闭), 向用户发出相应的提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WindowElementInfluenceOfNetwork_OnClosing(object sender, CancelEventArgs e)
        {
            // Save-and-exit bypasses the prompt and keeps the data for the caller.
            if (_isSaveAndExit)
                return;

            // Only unsaved edits trigger the confirmation, so a window with Dirty cleared closes
            // straight away.
            if (null != DataContext && ((WindowElementInfluenceOfNetworkViewModel) DataContext).Dirty)
            {
                string title = (string)Application.Current.Resources["TextConfirmToClose"];
                string contentText = (string)Application.Current.Resources["TextExitToClose"];
                MessageBoxResult returnValue = MessageBox.Show(this, contentText, title, MessageBoxButton.YesNo,
                    MessageBoxImage.Question);
                if (MessageBoxResult.Yes != returnValue)
                {
                    // Cancelling the close keeps the window open with its data intact.
                    e.Cancel = true;
                    return;
                }
            }


            // Clearing the fields makes IdOfNodes and InfluenceMatrix return null to the caller
            // after a discard, and DialogResult false makes ShowDialog report a cancel.
            _idOfNodes = null;
            _influenceMatrix = null;
            DialogResult = false;

        }

        /// <summary>
        /// 从文本字符串数组中找出文本的索引
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="textNodes">文本字符串数组</param>
        /// <returns>文本的索引</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetIndexByTextFromStringArray(string text, string[] textNodes)
        {
            // Both sides are trimmed, then compared with ordinal, case-sensitive string equality,
            // and the first match wins, so duplicate names always resolve to the lowest index. For
            // example, " B" against {"A", "B ", "B"} returns 1, and a name with no match or a null
            // array gives −1.
            int index = -1;

            string target = text.Trim();

            if (null != textNodes)
            {
                for (int i = 0; i < textNodes.Length; i++)
                {
                    string str = (string)textNodes[i].Trim();

                    if (str.Equals(target)) //如果两个文本内容相同
                    {
                        index = i;
                        break;
                    }
                }

            }

            return index;
        }
    }
}
