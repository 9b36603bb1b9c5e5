/*
 * Turns a square matrix of imported influence values into a grid of linked and unlinked node
 * pairs, which the user can adjust before accepting. The constructor checks that the node names
 * and the value matrix agree in size. RegenBoolValues then compares each value with the threshold
 * to build _boolValues, transposing the result when the inverse checkbox is checked. The grid's
 * virtual callbacks read node names for headers and _boolValues for cell text and background
 * colours. Changing the threshold or the checkbox rebuilds _boolValues, and the caller reads
 * BoolValues after the dialog closes with DialogResult true.
 */
using System.Windows;
using System.Windows.Media;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    public partial class WindowImportInfluenceFromCsv
    {
        /// <summary>
        /// Entry [r, c] is true when _values[r, c] exceeds the threshold, or when _values[c, r]
        /// does if the inverse checkbox is checked. The diagonal is always false, and the array
        /// stays null when the constructor rejected its input.
        /// </summary>
        public bool[,] BoolValues => _boolValues;

        private Color _themeColor;

        private string[] _textNodes;
        private double[,] _values;
        private bool[,] _boolValues;

        public WindowImportInfluenceFromCsv(string[] textNodes, double[,] values, Color themeColor)
        {
            InitializeComponent();

            _themeColor = themeColor;

            // GetUpperBound returns the length minus one, so only an n by n matrix with n =
            // textNodes.Length and n at least 2 passes; for example, 3 names need values of size
            // [3, 3]. On failure the fields stay null, which is why the handlers below check for
            // null.
            if (textNodes == null || textNodes.Length <= 1 || textNodes.Length - 1 != values.GetUpperBound(0) || textNodes.Length - 1 != values.GetUpperBound(1))
            {
                MessageBox.Show(this, "Can't import this file.", "File Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // One row and one column per node, so the grid mirrors the matrix.
            GridInfluence.InitialColumnCount = textNodes.Length;
            GridInfluence.InitialRowCount = textNodes.Length;

            _textNodes = textNodes;
            _values = values;

            RegenBoolValues();
        }

        private void GridInfluence_OnCellValueNeeded(object sender, Telerik.Windows.Controls.VirtualGrid.CellValueEventArgs e)
        {
            try
            {
                // Out-of-range indices or a null _boolValues throw here, and the catch below shows
                // those cells as unlinked.
                if (_boolValues[e.RowIndex, e.ColumnIndex])
                {
                    e.Value = Const.LinkString;
                }
                else
                {
                    e.Value = Const.UnlinkString;
                }
            }
            catch (System.Exception)
            {
                e.Value = Const.UnlinkString;
            }
        }

        private void GridInfluence_OnHeaderValueNeeded(object sender, Telerik.Windows.Controls.VirtualGrid.HeaderValueEventArgs e)
        {
            // The same names label both rows and columns, since the matrix is square over one node
            // list.
            if (_textNodes != null && e.Index < _textNodes.Length)
            {
                e.Value = _textNodes[e.Index];
            }
        }

        private void GridInfluence_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void GridInfluence_OnOverlayBrushesNeeded(object sender, Telerik.Windows.Controls.VirtualGrid.OverlayBrushesEventArgs e)
        {
            // Registers the three brushes that OnCellDecorationsNeeded assigns as cell
            // backgrounds.
            e.Brushes.Add(Brushes.White);
            e.Brushes.Add(Brushes.LightSkyBlue);
            e.Brushes.Add(Brushes.DarkGray);
        }

        private void GridInfluence_OnCellDecorationsNeeded(object sender, Telerik.Windows.Controls.VirtualGrid.CellDecorationEventArgs e)
        {
            // Applies the constructor's size rule to _boolValues, so the indexing below cannot go
            // out of range.
            if (_textNodes == null || _boolValues == null || _textNodes.Length < 2 || _textNodes.Length - 1 != _boolValues.GetUpperBound(0) ||
                _textNodes.Length - 1 != _boolValues.GetUpperBound(1))
            {
                e.Background = Brushes.White;
                return;
            }
            // Diagonal cells are grey because RegenBoolValues never links a node to itself.
            if (e.RowIndex == e.ColumnIndex)
            {
                e.Background = Brushes.DarkGray;
            }
            else if (_boolValues[e.RowIndex, e.ColumnIndex])
            {
                e.Background = Brushes.LightSkyBlue;
            }
            else
            {
                e.Background = Brushes.White;
            }
        }
        
        private void ButtonImport_OnClick(object sender, RoutedEventArgs e)
        {
            // A true result tells the caller to read BoolValues.
            DialogResult = true;
            Close();
        }

        private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void WindowImportInfluenceFromCsv_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Casts the DataContext to WindowImportInfluenceFromCsvViewModel. The same assignment
            // runs on DataContext changes, so a view model set later also receives the colour.
            if (DataContext != null) ((WindowImportInfluenceFromCsvViewModel) DataContext).ThemeColor = _themeColor;
        }

        private void WindowImportInfluenceFromCsv_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext != null) ((WindowImportInfluenceFromCsvViewModel)DataContext).ThemeColor = _themeColor;
        }

        private void NumericThreshold_OnValueChanged(object sender, Telerik.Windows.Controls.RadRangeBaseValueChangedEventArgs e)
        {
            // Skips the rebuild when the constructor rejected its input or has not stored it yet,
            // since RegenBoolValues indexes both _textNodes and _values.
            if (_textNodes == null || _textNodes.Length <= 1 || _textNodes.Length - 1 != _values.GetUpperBound(0) || _textNodes.Length - 1 != _values.GetUpperBound(1))
            {
                return;
            }
            RegenBoolValues();
            if (_boolValues != null)
            {
                // Pushes only cell (0, 1), which always exists because n is at least 2.
                GridInfluence.PushCellValue(0, 1, _boolValues[0, 1] ? Const.LinkString : Const.UnlinkString);
            }
        }

        private void CheckBoxInverseLinkDirection_OnChecked(object sender, RoutedEventArgs e)
        {
            if (_textNodes == null || _textNodes.Length <= 1 || _textNodes.Length - 1 != _values.GetUpperBound(0) || _textNodes.Length - 1 != _values.GetUpperBound(1))
            {
                return;
            }
            RegenBoolValues();
            if (_boolValues != null)
            {
                GridInfluence.PushCellValue(0, 1, _boolValues[0, 1] ? Const.LinkString : Const.UnlinkString);
            }
        }

        private void RegenBoolValues()
        {
            // A null threshold makes every comparison below false, so every cell becomes unlinked.
            double? threshold = NumericThreshold.Value;

            _boolValues = new bool[_textNodes.Length, _textNodes.Length];

            for (int r = 0; r < _textNodes.Length; r++)
            {
                for (int c = 0; c < _textNodes.Length; c++)
                {
                    if (r == c)
                    {
                        _boolValues[r, c] = false;
                        continue;
                    }
                    // The comparison is strictly greater: with a threshold of 0.5, a value of 0.7
                    // links and 0.5 does not.
                    if (_values[r, c] > threshold)
                    {
                        _boolValues[r, c] = true;
                        continue;
                    }
                    _boolValues[r, c] = false;
                }
            }

            bool inverse = CheckBoxInverseLinkDirection.IsChecked == true;
            if (!inverse)
            {
                return;
            }

            // The transpose goes through a copy because writing [r, c] from [c, r] in place would
            // overwrite [r, c] before its mirror is read. For example, [0, 2] true and [2, 0]
            // false would both end up false instead of swapping.
            var tempBool = new bool[_textNodes.Length, _textNodes.Length];

            for (int r = 0; r < _textNodes.Length; r++)
            {
                for (int c = 0; c < _textNodes.Length; c++)
                {
                    if (r == c)
                    {
                        tempBool[r, c] = false;
                    }
                    else
                    {
                        tempBool[r, c] = _boolValues[c, r];
                    }
                }
            }

            // Copies the transposed values back into _boolValues, keeping the diagonal false.
            for(int r = 0; r < _textNodes.Length; r++)
                for (int c = 0; c < _textNodes.Length; c++)
                {
                    if (r == c)
                    {
                        _boolValues[r, c] = false;
                    }
                    else
                    {
                        _boolValues[r, c] = tempBool[r, c];
                    }
                }
        }
    }
}
