/*
 * A WPF user control that draws a square comparison matrix over a Grid and lets the user select
 * its editable cells. The editable cells are the ones above the diagonal. The control rebuilds the
 * grid whenever the element texts and the matrix data have both been assigned through their
 * property setters. The editable cells are kept in _matrixCells, each tagged with its RowColumn,
 * and every selection, value and level method finds its cell by matching that tag. Each cell has
 * an upper and a lower background: the upper one shows selection, and the lower one shows either
 * selection or one of three level colours. Setting a level colour survives later selection changes
 * until it is reset. Selecting a cell raises SelectedCellChanged with a MatrixCellData, then
 * stores the selection and the cell's parsed value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using AnpLib.Utilities;
using yaanp.DataStructures;

namespace yaanp.Controls
{
    /// <summary>
    /// Interaction logic for ZNormalMatrixInput.xaml
    /// </summary>
    public partial class ZNormalMatrixInput : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Fixes the palette before InitializeComponent so that any grid built later uses these
        /// colours. Header colours come from Const, and the three lower colours mark levels 1 to 3.
        /// </summary>
        public ZNormalMatrixInput()
        {
            this._disableColor = Color.FromRgb(139, 139, 139);
            this._rowTitleColor = Const.PairwiseRightColor;
            this._columnTitleColor = Const.PairwiseLeftColor;
            this._titleTextColor = Colors.White;
            this._normalTextColor = Colors.Black;
            this._spliterColor = Colors.Black;
            this._normalBkgColor = Colors.White;
            this._selectedBkgColor = Color.FromRgb(91, 155, 213);
            this._lowerColorNormal = Colors.White;
            this._lowerColor1 = Color.FromRgb(255, 97, 0);
            this._lowerColor2 = Color.FromRgb(255, 162, 105);
            this._lowerColor3 = Color.FromRgb(255, 224, 205);

            // Sentinel value reported by SelectedCellValue until a cell has been selected. Parse
            // failures later report -1 instead.
            this._selectedCellValue = -99999d;
            this._matrixCells = new List<MatrixCellCtrl>();
            InitializeComponent();
        }

        /// <summary>
        /// Element captions shown in both the header row and the header column. The count of
        /// captions sets the matrix size n and must equal MatrixData.Length for the grid to be
        /// built.
        /// </summary>
        [Category( "Judgement Matrix Properties" )]
        [Description( "Get or set the text of lower elements." )]
        public List<string> LowerElementTexts
        {
            get => (List<string>)GetValue( LowerElementTextsProperty );
            set
            {
                SetValue( LowerElementTextsProperty, value );
                // The flag is only raised by this CLR setter. A value applied by a binding or
                // style goes straight to the dependency property system, skips this code and does
                // not trigger a rebuild.
                _isLowerElementTextsSet = true;
                // Rebuilds once matrix data has also been assigned. Because the setter always
                // runs, assigning the same list instance again still rebuilds the grid, even
                // though the changed callback does not fire when the value is unchanged.
                if (_isMatrixDataSet && _isLowerElementTextsSet)
                    InitCtrlByElementTextAndMatrixData();
            }
        }

        /// <summary>
        /// Readiness flags that gate the rebuild. ResetDataFlag clears the text and matrix flags
        /// but leaves the id flag untouched.
        /// </summary>
        private bool _isLowerElementTextsSet = false;
        private bool _isLowerElementIdsSet = false;
        private bool _isMatrixDataSet = false;

        /// LowerElementTextsProperty Property
        public static readonly DependencyProperty LowerElementTextsProperty = DependencyProperty.Register(
                "LowerElementTexts", typeof( List<String> ), typeof( ZNormalMatrixInput ),
                new FrameworkPropertyMetadata(new List<String>(), new PropertyChangedCallback(LowerElementTextsPropertyChangedCallback)));

        /// <summary>
        /// Forwards dependency property changes to a bubbling routed event carrying the old and new
        /// lists.
        /// </summary>
        private static void LowerElementTextsPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg )
        {
            // Raise the updated event
            if( sender != null && sender is ZNormalMatrixInput )
                ( sender as ZNormalMatrixInput ).OnLowerElementTextsUpdated( (List<string>)arg.OldValue, (List<string>)arg.NewValue );
        }
        /// LowerElementTextsProperty Event
        public static readonly RoutedEvent LowerElementTextsUpdatedEvent =
            EventManager.RegisterRoutedEvent( "LowerElementTextsUpdated", RoutingStrategy.Bubble, typeof( RoutedPropertyChangedEventHandler<List<string>> ), typeof( ZNormalMatrixInput ) );
        /// <summary>
        /// Occurs after the text of lower elements propertie updated!
        /// </summary>
        [Description( "Occurs after the text of lower elements propertie updated!" )]
        public event RoutedPropertyChangedEventHandler<List<string>> LowerElementTextsUpdated { add { AddHandler( LowerElementTextsUpdatedEvent, value ); } remove { RemoveHandler( LowerElementTextsUpdatedEvent, value ); } }
        protected virtual void OnLowerElementTextsUpdated( List<string> oldValue, List<string> newValue )
        {
            RoutedPropertyChangedEventArgs<List<string>> propertyChangedEvent = new RoutedPropertyChangedEventArgs<List<string>>
                ( oldValue, newValue, LowerElementTextsUpdatedEvent );
            RaiseEvent( propertyChangedEvent );
        }

        /// <summary>
        /// Element ids in the same order as LowerElementTexts. SelectCellByElementsId maps an id to
        /// its row or column index through this list.
        /// </summary>
        [Description( "Get or set the id of lower elements." )]
        [Category( "Judgement Matrix Properties" )]
        public List<string> LowerElementIds
        {
            get => (List<string>)GetValue( LowerElementIdsProperty );
            set
            {
                SetValue( LowerElementIdsProperty, value );
                _isLowerElementIdsSet = true;
                // The rebuild here is gated on matrix data and ids, but the rebuild itself reads
                // LowerElementTexts and returns early if the captions do not fit the data.
                if (_isMatrixDataSet && _isLowerElementIdsSet)
                    InitCtrlByElementTextAndMatrixData();
            }
        }
        /// LowerElementIdsProperty Property
        public static readonly DependencyProperty LowerElementIdsProperty = DependencyProperty.Register(
                "LowerElementIds", typeof( List<String> ), typeof( ZNormalMatrixInput ),
                new FrameworkPropertyMetadata(new List<String>(), new PropertyChangedCallback(LowerElementIdsPropertyChangedCallback)));
        private static void LowerElementIdsPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg )
        {
            // Raise the updated event
            if( sender != null && sender is ZNormalMatrixInput )
                ( sender as ZNormalMatrixInput ).OnLowerElementIdsUpdated( (List<string>)arg.OldValue, (List<string>)arg.NewValue );
        }
        /// LowerElementIdsProperty Event
        public static readonly RoutedEvent LowerElementIdsUpdatedEvent =
            EventManager.RegisterRoutedEvent( "LowerElementIdsUpdated", RoutingStrategy.Bubble, typeof( RoutedPropertyChangedEventHandler<List<string>> ), typeof( ZNormalMatrixInput ) );
        /// <summary>
        /// Occurs after the ids of lower elements propertie updated!
        /// </summary>
        [Description( "Occurs after the ids of lower elements propertie updated!" )]
        public event RoutedPropertyChangedEventHandler<List<string>> LowerElementIdsUpdated { add { AddHandler( LowerElementIdsUpdatedEvent, value ); } remove { RemoveHandler( LowerElementIdsUpdatedEvent, value ); } }
        protected virtual void OnLowerElementIdsUpdated( List<string> oldValue, List<string> newValue )
        {
            RoutedPropertyChangedEventArgs<List<string>> propertyChangedEvent = new RoutedPropertyChangedEventArgs<List<string>>
                ( oldValue, newValue, LowerElementIdsUpdatedEvent );
            RaiseEvent( propertyChangedEvent );
        }

        /// <summary>
        /// Jagged n×n array of comparison values. Only entries above the diagonal ([i][j] with i
        /// &lt; j) are displayed, and the diagonal and lower triangle are never read.
        /// </summary>
        [Description( "Get or set the matrix data." )]
        [Category( "Judgement Matrix Properties" )]
        public double[][] MatrixData
        {
            get => (double[][])this.GetValue( MatrixDataProperty );
            set
            {
                this.SetValue( MatrixDataProperty, value );
                _isMatrixDataSet = true;
                // Rebuilds only when the captions were already set through their setter. Setting
                // data and texts in either order produces one rebuild at the second assignment.
                if( _isLowerElementTextsSet && _isMatrixDataSet )
                    InitCtrlByElementTextAndMatrixData();
            }
        }
        /// MatrixDataProperty Property
        public static readonly DependencyProperty MatrixDataProperty = DependencyProperty.Register(
                "MatrixData", typeof( double[][] ), typeof( ZNormalMatrixInput ),
                new FrameworkPropertyMetadata((double[][])null, new PropertyChangedCallback(MatrixDataPropertyChangedCallback)));
        private static void MatrixDataPropertyChangedCallback( object sender, DependencyPropertyChangedEventArgs arg )
        {
            // Raise the updated event
            if( sender != null && sender is ZNormalMatrixInput )
                ( sender as ZNormalMatrixInput ).OnMatrixDataUpdated( (double[][])arg.OldValue, (double[][])arg.NewValue );
        }
        /// MatrixDataProperty Event
        public static readonly RoutedEvent MatrixDataUpdatedEvent =
            EventManager.RegisterRoutedEvent( "MatrixDataUpdated", RoutingStrategy.Bubble, typeof( RoutedPropertyChangedEventHandler<double[][]> ), typeof( ZNormalMatrixInput ) );
        /// <summary>
        /// Occurs after the matrix data propertie updated!
        /// </summary>
        [Description( "Occurs after the matrix data propertie updated!" )]
        public event RoutedPropertyChangedEventHandler<double[][]> MatrixDataUpdated { add { AddHandler( MatrixDataUpdatedEvent, value ); } remove { RemoveHandler( MatrixDataUpdatedEvent, value ); } }
        /// <summary>
        /// Raises MatrixDataUpdated with the previous and new array references. A change to the
        /// contents of the array itself does not pass through here.
        /// </summary>
        protected virtual void OnMatrixDataUpdated( double[][] oldValue, double[][] newValue )
        {
            RoutedPropertyChangedEventArgs<double[][]> propertyChangedEvent = new RoutedPropertyChangedEventArgs<double[][]>
                     ( oldValue, newValue, ZNormalMatrixInput.MatrixDataUpdatedEvent );
            this.RaiseEvent( propertyChangedEvent );
        }

        /// <summary>
        /// Bubbling event raised by Mcc_CellClicked and SelectCell. Both old and new values are the
        /// same MatrixCellData for the newly selected cell.
        /// </summary>
        public static readonly RoutedEvent SelectedCellChangedEvent =
            EventManager.RegisterRoutedEvent( "SelectedCellChanged", RoutingStrategy.Bubble, typeof( RoutedPropertyChangedEventHandler<object> ), typeof( ZNormalMatrixInput ) );
        public event RoutedPropertyChangedEventHandler<object> SelectedCellChanged { add { AddHandler( SelectedCellChangedEvent, value ); } remove { RemoveHandler( SelectedCellChangedEvent, value ); } }
        public void OnSelectedCellChanged( object oldValue, object newValue )
        {
            RoutedPropertyChangedEventArgs<object> propertyChangedEvent = new RoutedPropertyChangedEventArgs<object>
                 ( oldValue, newValue, ZNormalMatrixInput.SelectedCellChangedEvent );
            this.RaiseEvent( propertyChangedEvent );
        }

        /// <summary>
        /// Null until the first selection. ResetCellLowerLevel and SetCellLowerLevel leave colours
        /// untouched while it is null.
        /// </summary>
        RowColumn _selectedRowColumn;
        public RowColumn SelectedRowColumn => _selectedRowColumn;
        /// <summary>
        /// Value parsed from the selected cell's text, or -1 when parsing threw. SetCellValue keeps
        /// it in step when the selected cell's value is rewritten.
        /// </summary>
        private Double _selectedCellValue;
        public Double SelectedCellValue => _selectedCellValue;

        #region Utilities
        /// <summary>
        /// Rebuilds the whole grid: one header row and one header column, plus n×n body cells. Only
        /// the upper triangle becomes clickable MatrixCellCtrl instances stored in _matrixCells.
        /// For n = 3, the grid has 4 rows and 4 columns, and the data cells are (0,1), (0,2) and
        /// (1,2), that is n(n-1)/2 = 3 cells.
        /// </summary>
        private void InitCtrlByElementTextAndMatrixData()
        {
            // Any mismatch returns silently and leaves the previously built grid and _matrixCells
            // as they were.
            if (this.LowerElementTexts == null) return;
            if (this.MatrixData == null) return;
            // The matrix must be square and match the caption count. For example, 3 captions with
            // a 3×2 array return at the inner row-length check below.
            if (this.LowerElementTexts.Count != this.MatrixData.Length) return;
            for (int i = 0; i < MatrixData.Length; i++)
            {
                if (MatrixData[i] == null) return;
                if (MatrixData[i].Length != LowerElementTexts.Count) return;
            }

            // Pixel sizes. Title and cell columns size to their content but are clamped to these
            // minimums and maximums.
            const int HeaderRowHeight = 26;
            const int RowHeight = 26;
            const int TitleColumnMinWidth = 139;
            const int TitleColumnMaxWidth = 300;
            const int CellColumnMinWidth = 66;
            const int CellColumnMaxWidth = 96;
            const int TitleBorderSize = 3;

            // Clears everything first, because the cells and borders are added as new children on
            // each rebuild. The old MatrixCellCtrl instances lose their place in _matrixCells, so
            // any earlier selection highlight is gone and must be reapplied, for example with
            // ReSelectCurrentCell.
            GridMain.RowDefinitions.Clear();
            GridMain.ColumnDefinitions.Clear();
            GridMain.Children.Clear();
            _matrixCells.Clear();

            // header row height
            RowDefinition headerRowDef = new System.Windows.Controls.RowDefinition();
            // Grid row 0 holds the column headers, so element i occupies grid row i + 1. Columns
            // are offset the same way.
            headerRowDef.Height = new GridLength(HeaderRowHeight);
            this.GridMain.RowDefinitions.Add(headerRowDef);

            // element row height
            for (int i = 0; i < LowerElementTexts.Count; i++)
            {
                RowDefinition rowDef = new System.Windows.Controls.RowDefinition();
                rowDef.Height = new GridLength(RowHeight);
                this.GridMain.RowDefinitions.Add(rowDef);
            }

            // left title column width
            ColumnDefinition leftColDef = new System.Windows.Controls.ColumnDefinition();
            // Column 0 holds the row captions, sized to the widest caption within 139–300 px.
            leftColDef.Width = new GridLength(2, System.Windows.GridUnitType.Auto);
            leftColDef.MinWidth = TitleColumnMinWidth;
            leftColDef.MaxWidth = TitleColumnMaxWidth;
            this.GridMain.ColumnDefinitions.Add(leftColDef);

            // matrix compare cell column size
            for (int i = 0; i < LowerElementTexts.Count; i++)
            {
                ColumnDefinition colDef = new System.Windows.Controls.ColumnDefinition();
                colDef.Width = new GridLength(1, System.Windows.GridUnitType.Auto);
                colDef.MinWidth = CellColumnMinWidth;
                colDef.MaxWidth = CellColumnMaxWidth;
                this.GridMain.ColumnDefinitions.Add(colDef);
            }

            // top left cell
            Rectangle rec1 = new Rectangle();
            // The top-left corner holds a transparent filler, a right and bottom border, and a 3
            // px GridSplitter in column 0. Each caption row adds the same kind of splitter, so the
            // caption column has a splitter bar in every row.
            rec1.Fill = new SolidColorBrush( Colors.Transparent );
            Border topLeftBorder = new Border();
            topLeftBorder.BorderThickness = new Thickness(0, 0, 1, 1);
            topLeftBorder.BorderBrush = new SolidColorBrush(Colors.Black);
            GridSplitter topLeftSplitter = new GridSplitter();
            topLeftSplitter.Width = TitleBorderSize;
            topLeftSplitter.Background = new SolidColorBrush(_spliterColor);
            GridMain.Children.Add(rec1);
            Grid.SetRow(rec1, 0);
            Grid.SetColumn(rec1, 0);
            GridMain.Children.Add(topLeftBorder);
            Grid.SetRow(topLeftBorder, 0);
            Grid.SetColumn(topLeftBorder, 0);
            GridMain.Children.Add(topLeftSplitter);
            Grid.SetRow(topLeftSplitter, 0);
            Grid.SetColumn(topLeftSplitter, 0);

            // column header cells
            for (int i = 0; i < LowerElementTexts.Count; i++)
            {
                // The column header cells take _rowTitleColor and the row header cells take
                // _columnTitleColor. Each header cell is placed in grid column i + 1.
                MatrixCellCtrl mcc = new MatrixCellCtrl();
                mcc.UpperBackgroundColor = _rowTitleColor;
                mcc.LowerBackgroundColor = _rowTitleColor;
                mcc.Text = LowerElementTexts[i];
                mcc.TextColor = _titleTextColor;
                // A null Tag marks header cells. These cells are not added to _matrixCells, and
                // every tag lookup skips null.
                mcc.Tag = null;
                Border b = new Border();
                b.BorderThickness = new Thickness(0, 1, 1, 1);
                b.BorderBrush = new SolidColorBrush(Colors.Black);
                GridMain.Children.Add(mcc);
                Grid.SetRow(mcc, 0);
                Grid.SetColumn(mcc, i + 1);
                GridMain.Children.Add(b);
                Grid.SetRow(b, 0);
                Grid.SetColumn(b, i + 1);
            }

            // row header cells
            for (int i = 0; i < LowerElementTexts.Count; i++)
            {
                MatrixCellCtrl mcc = new MatrixCellCtrl();
                // The row header for element i goes in grid row i + 1 of column 0, and its border
                // draws left, right and bottom edges.
                mcc.UpperBackgroundColor = _columnTitleColor;
                mcc.LowerBackgroundColor = _columnTitleColor;
                mcc.Text = LowerElementTexts[i];
                mcc.TextColor = _titleTextColor;
                mcc.Tag = null;
                Border b = new Border();
                b.BorderThickness = new Thickness(1, 0, 1, 1);
                b.BorderBrush = new SolidColorBrush(Colors.Black);
                GridMain.Children.Add(mcc);
                Grid.SetRow(mcc, i + 1);
                Grid.SetColumn(mcc, 0);
                GridMain.Children.Add(b);
                Grid.SetRow(b, i + 1);
                Grid.SetColumn(b, 0);

                GridSplitter sp = new GridSplitter();
                sp.Width = TitleBorderSize;
                sp.Background = new SolidColorBrush(_spliterColor);
                GridMain.Children.Add(sp);
                Grid.SetRow(sp, i + 1);
                Grid.SetColumn(sp, 0);
            }

            // matrix data cells
            for (int i = 0; i < LowerElementTexts.Count; i++)
            {
                for (int j = 0; j < LowerElementTexts.Count; j++)
                {
                    // Only i < j gets an interactive cell. Each comparison is entered once, above
                    // the diagonal.
                    if (i < j)
                    {
                        MatrixCellCtrl mcc = new MatrixCellCtrl();
                        mcc.UpperBackgroundColor = _normalBkgColor;
                        mcc.LowerBackgroundColor = _normalBkgColor;
                        // The displayed text is the Fraction rendering of the stored double.
                        // Clicks later parse this text back with NumberConvertor rather than
                        // reading MatrixData.
                        Fraction frac = new Fraction(MatrixData[i][j], "1/9", true);
                        mcc.Text = frac.ToString();
                        mcc.TextColor = _normalTextColor;
                        RowColumn rc = new RowColumn(i, j);
                        mcc.Tag = rc;
                        // Each data cell gets its own click subscription. The RowColumn tag is how
                        // the handler and every other method identify the cell.
                        mcc.CellClicked += new RoutedPropertyChangedEventHandler<object>(Mcc_CellClicked);
                        _matrixCells.Add(mcc);
                        Border b = new Border();
                        b.BorderThickness = new Thickness(0, 0, 1, 1);
                        b.BorderBrush = new SolidColorBrush(Colors.Black);
                        GridMain.Children.Add(mcc);
                        Grid.SetRow(mcc, i + 1);
                        Grid.SetColumn(mcc, j + 1);
                        GridMain.Children.Add(b);
                        Grid.SetRow(b, i + 1);
                        Grid.SetColumn(b, j + 1);
                    }
                    else
                    {
                        // diagonal and lower triangle
                        Rectangle rec = new System.Windows.Shapes.Rectangle();
                        // The diagonal and lower triangle are filled with the disabled grey and
                        // get no control, so they can never be selected.
                        rec.Fill = new SolidColorBrush(_disableColor);
                        GridMain.Children.Add(rec);
                        Grid.SetRow(rec, i + 1);
                        Grid.SetColumn(rec, j + 1);

                        // Border pieces here close the grid's edges. Diagonal cells get a right
                        // edge, and the last row also adds a bottom edge. Below-diagonal cells in
                        // the last row get only a bottom edge.
                        if (i == j)
                        {
                            Border b = new Border();
                            if (i == LowerElementTexts.Count - 1)
                                b.BorderThickness = new Thickness(0, 0, 1, 1);
                            else
                                b.BorderThickness = new Thickness(0, 0, 1, 0);
                            b.BorderBrush = new SolidColorBrush(Colors.Black);
                            GridMain.Children.Add(b);
                            Grid.SetRow(b, i + 1);
                            Grid.SetColumn(b, j + 1);
                        }
                        else if (i == LowerElementTexts.Count - 1)
                        {
                            Border b = new Border();
                            b.BorderThickness = new Thickness(0, 0, 0, 1);
                            b.BorderBrush = new SolidColorBrush(Colors.Black);
                            GridMain.Children.Add(b);
                            Grid.SetRow(b, i + 1);
                            Grid.SetColumn(b, j + 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Click handler for data cells. It highlights the clicked cell, unhighlights all others,
        /// parses the clicked cell's text, raises SelectedCellChanged, and only then stores the
        /// selection.
        /// </summary>
        private void Mcc_CellClicked(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (sender is MatrixCellCtrl)
            {
                MatrixCellCtrl mcc = (MatrixCellCtrl)sender;
                // Only data cells are subscribed, so the tag here is a RowColumn.
                RowColumn rowCol = (RowColumn)mcc.Tag;

                // The lower background takes the selection colour only if it is not showing a
                // level colour, so a level marking stays visible while its cell is selected.
                mcc.UpperBackgroundColor = _selectedBkgColor;
                if (mcc.LowerBackgroundColor != _lowerColor1 &&
                    mcc.LowerBackgroundColor != _lowerColor2 &&
                    mcc.LowerBackgroundColor != _lowerColor3
                    )
                    mcc.LowerBackgroundColor = _selectedBkgColor;

                // Every other data cell returns to the normal background, with the same exception
                // for level colours in its lower half.
                foreach (MatrixCellCtrl m in _matrixCells) // reset all backgrounds
                {
                    if (m.Tag == null) continue;
                    RowColumn rcoll = (RowColumn)m.Tag;
                    if (rcoll.Row != rowCol.Row || rcoll.Column != rowCol.Column)
                    {
                        m.UpperBackgroundColor = _normalBkgColor;
                        if (m.LowerBackgroundColor != _lowerColor1 &&
                            m.LowerBackgroundColor != _lowerColor2 &&
                            m.LowerBackgroundColor != _lowerColor3
                            )
                            m.LowerBackgroundColor = _normalBkgColor;
                    }
                }
                RowColumn selected = new RowColumn(rowCol.Row, rowCol.Column);
                double v = -1d;
                // Text that NumberConvertor cannot convert, such as the "?" written by
                // SetCellValue for negative values, makes the reported value -1.
                try
                {
                    v = NumberConvertor.ToDouble(mcc.Text);
                }
                catch (Exception)
                {
                    v = -1d;
                }
                MatrixCellData mcd = new MatrixCellData(selected, v );
                // The event fires before _selectedRowColumn and _selectedCellValue are updated.
                // Handlers reading SelectedRowColumn or SelectedCellValue during the event still
                // see the previous selection. The new one is in the MatrixCellData argument.
                OnSelectedCellChanged(mcd,mcd);
                _selectedRowColumn = selected;
                _selectedCellValue = v;
            }
        }

        /// <summary>
        /// Removes all level colours. The selected cell's lower half returns to the selection
        /// colour, and every other cell's to normal. With no selection yet, each cell hits the null
        /// check and nothing changes.
        /// </summary>
        public void ResetCellLowerLevel()
        {
            if (_matrixCells == null) return;
            if (_matrixCells.Count < 1) return;

            foreach (MatrixCellCtrl mcc in _matrixCells)
            {
                RowColumn rowCol = (RowColumn)mcc.Tag;
                if (rowCol == null) continue;
                if (_selectedRowColumn == null) continue;
                if (_selectedRowColumn.Row == rowCol.Row &&
                    _selectedRowColumn.Column == rowCol.Column)
                {
                    mcc.LowerBackgroundColor = _selectedBkgColor;
                }
                else
                {
                    mcc.LowerBackgroundColor = _normalBkgColor;
                }
            }
        }
        /// <summary>
        /// Paints the lower half of the cell at rowCol. Levels 1, 2 and 3 pick the matching colour.
        /// Any other level restores the selected or normal colour, except that nothing is painted
        /// while no cell has been selected. The loop ends at the first matching cell.
        /// </summary>
        public void SetCellLowerLevel(RowColumn rowCol, int level)
        {
            if (_matrixCells == null) return;
            if (_matrixCells.Count < 1) return;

            foreach (MatrixCellCtrl mcc in _matrixCells)
            {
                RowColumn rc = (RowColumn)mcc.Tag;
                if (rc == null) continue;
                if (rowCol.Row != rc.Row || rowCol.Column != rc.Column) continue;

                if (level == 1)
                {
                    mcc.LowerBackgroundColor = _lowerColor1;
                    return;
                }
                else if (level == 3)
                {
                    mcc.LowerBackgroundColor = _lowerColor3;
                    return;
                }
                else if (level == 2)
                {
                    mcc.LowerBackgroundColor = _lowerColor2;
                    return;
                }

                // This branch is reached only for a level outside 1–3. It leaves the cell as it is
                // when no selection exists.
                if (_selectedRowColumn == null) return;

                if (_selectedRowColumn.Row == rc.Row && _selectedRowColumn.Column == rc.Column)
                {
                    mcc.LowerBackgroundColor = _selectedBkgColor;
                }
                else
                {
                    mcc.LowerBackgroundColor = _normalBkgColor;
                }
                return;
            }
        }

        /// <summary>
        /// Rewrites the text of one data cell. A negative value shows "?", and any other value
        /// shows its Fraction text. MatrixData itself is not changed.
        /// </summary>
        public void SetCellValue ( RowColumn rowCol, double val )
        {
            if( _matrixCells == null ) return;
            if( _matrixCells.Count < 1 ) return;

            foreach( MatrixCellCtrl mcc in _matrixCells )
            {
                RowColumn rc = (RowColumn)mcc.Tag;
                if( rc == null ) continue;
                if( rc.Row != rowCol.Row || rc.Column != rowCol.Column ) continue;

                string v;
                if ( val < 0 )
                    v = "?";
                else
                    v = new Fraction(val, "1/9", true).ToString();
                mcc.Text = v;

                // Keeps SelectedCellValue consistent when the cell being edited is the selected
                // one. The raw val is stored, so a negative input is stored as is rather than as
                // -1.
                if( _selectedRowColumn != null &&
                    rowCol.Row == _selectedRowColumn.Row &&
                    rowCol.Column == _selectedRowColumn.Column )
                    _selectedCellValue = val;
                return;
            }
        }
        /// <summary>
        /// After this call, the next rebuild waits until both LowerElementTexts and MatrixData are
        /// assigned again through their setters.
        /// </summary>
        public void ResetDataFlag()
        {
            _isLowerElementTextsSet = false;
            _isMatrixDataSet = false;
        }

        /// <summary>
        /// Runs SelectCell again on the stored position. This restores the highlight on newly built
        /// cells and raises SelectedCellChanged again with the re-parsed value.
        /// </summary>
        public void ReSelectCurrentCell()
        {
            if (_selectedRowColumn != null)
                SelectCell(_selectedRowColumn.Row, _selectedRowColumn.Column);
        }

        /// <summary>
        /// Programmatic selection mirroring Mcc_CellClicked, with one difference: the raised event
        /// and the stored selection are used even when no cell with that tag exists.
        /// </summary>
        public void SelectCell( int row, int column )
        {
            // Matrices with fewer than two elements have no data cell, so selection is ignored.
            if( LowerElementTexts.Count <= 1 ) return;
            if( MatrixData.Length <= 1 ) return;

            RowColumn rowCol = new RowColumn(row, column);
            // Only positions above the diagonal are selectable. For example, (1,1) or (2,0)
            // returns without changing highlight or state.
            if( rowCol.Column <= rowCol.Row ) return;

            MatrixCellCtrl mcc = null;

            // One pass highlights the matching cell and resets all others. Cells showing a level
            // colour keep it in their lower half.
            foreach ( MatrixCellCtrl mat in _matrixCells)
            {
                RowColumn r = (RowColumn)mat.Tag;
                if (r == null) continue;
                if (r.Row == rowCol.Row && r.Column == rowCol.Column)
                {
                    mcc = mat;
                    mat.UpperBackgroundColor = _selectedBkgColor;
                    if (mat.LowerBackgroundColor != _lowerColor1 &&
                        mat.LowerBackgroundColor != _lowerColor2 &&
                        mat.LowerBackgroundColor != _lowerColor3)
                        mat.LowerBackgroundColor = _selectedBkgColor;
                }
                else
                {
                    mat.UpperBackgroundColor = _normalBkgColor;
                    if (mat.LowerBackgroundColor != _lowerColor1 &&
                        mat.LowerBackgroundColor != _lowerColor2 &&
                        mat.LowerBackgroundColor != _lowerColor3)
                        mat.LowerBackgroundColor = _normalBkgColor;
                }
            }

            RowColumn selected = new RowColumn(rowCol.Row, rowCol.Column);
            double v = -1d;
            // If no cell matched, for example a row beyond n - 1, v stays -1. The event is still
            // raised and that position is still stored.
            if (mcc != null)
            {
                try
                {
                    v = NumberConvertor.ToDouble(mcc.Text);
                }
                catch (Exception)
                {
                    v = -1d;
                }
            }

            // As with a click, the event is raised before the fields are updated.
            MatrixCellData mcd = new MatrixCellData(selected, v);
            OnSelectedCellChanged(mcd, mcd);
            _selectedRowColumn = selected;
            _selectedCellValue = v;
        }

        /// <summary>
        /// Looks up id1 as the row and id2 as the column in LowerElementIds. With ids [a, b, c],
        /// ("a", "c") selects (0, 2). Reversing the order gives (2, 0), which SelectCell ignores.
        /// If either id is missing, nothing happens.
        /// </summary>
        public void SelectCellByElementsId (string id1, string id2 )
        {
            int lowerId = -1, upperId = -1;
            for(int i = 0; i < LowerElementIds.Count; i++ )
            {
                if( LowerElementIds[i].Equals( id1 ) )
                {
                    // A later duplicate of id1 can overwrite this index only until both ids have
                    // been found. After that the loop breaks.
                    upperId = i;
                }
                if( LowerElementIds[i].Equals( id2 ) )
                {
                    lowerId = i;
                }
                if( upperId >= 0 && lowerId >= 0 )
                    break;
            }
            if( upperId >= 0 && lowerId >= 0 )
            {
                SelectCell( upperId, lowerId );
            }
        }

        /// <summary>
        /// Selects (0,1), the first data cell of the top row. It is ignored when there are fewer
        /// than two elements.
        /// </summary>
        public void SelectFirstCell()
        {
            SelectCell(0, 1);
        }

        /// <summary>
        /// Empties the grid and the cell list, but the data flags, SelectedRowColumn and
        /// SelectedCellValue keep their values.
        /// </summary>
        public void ClearMatrix()
        {
            GridMain.Children.Clear();
            _matrixCells.Clear();
            GridMain.RowDefinitions.Clear();
            GridMain.ColumnDefinitions.Clear();
        }

        #endregion
        #region Hidden Properties

        /// <summary>
        /// The names are crossed with their use: _rowTitleColor paints the column headers, and
        /// _columnTitleColor paints the row headers.
        /// </summary>
        private Color _rowTitleColor;
        private Color _columnTitleColor;
        private Color _titleTextColor;
        private Color _normalTextColor;
        private Color _disableColor;

        private Color _spliterColor;

        /// <summary>
        /// Upper-half colours for unselected and selected data cells. The lower half also uses
        /// these when no level colour is set.
        /// </summary>
        private Color _normalBkgColor;
        private Color _selectedBkgColor;
        private Color _lowerColorNormal;
        /// <summary>
        /// Level colours for SetCellLowerLevel levels 1 to 3. Selection code compares lower
        /// backgrounds against these three to decide which cells it may recolour.
        /// </summary>
        private Color _lowerColor1;
        private Color _lowerColor2;
        private Color _lowerColor3;

        /// <summary>
        /// Holds only the upper-triangle data cells of the current grid, in row-major order. It is
        /// cleared by each rebuild and by ClearMatrix.
        /// </summary>
        private List<MatrixCellCtrl> _matrixCells;

        #endregion

        #region Unused or Obsolete

        /// <summary>
        /// Don't perform event subscription in this method, please use OnApplyTemplate instead
        /// </summary>
        private void GridMain_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Don't perform event the subscription or will initialize more than once in xaml window
        /// </summary>
        private void GridMain_Initialized(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
