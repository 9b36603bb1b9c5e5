/*
 * Builds and drives a grid for entering pairwise comparisons. Each PairwiseValue becomes one row:
 * a not-applicable button, the left item text, a left overflow block, a strip of clickable scale
 * cells, a right overflow block and the right item text. Once both the MatrixScale and the
 * PairwiseValues setters have run, InitCtrlByScaleAndItems rebuilds the whole grid and keeps
 * per-row lists of the scale cells and overflow blocks, which SetPsiBkg later repaints by row
 * index. Clicking a scale cell turns its position into a signed value, writes it into that row's
 * PairwiseValue and repaints the row, while the NA button and SetValues only repaint. Hovering
 * highlights a cell and restores it from one shared saved color, and choices are reported through
 * the bubbling ScaleChanged event carrying a RowColumn.
 */
using AnpLib.JudgementMatrix;
using Common.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using yaanp.DataStructures;

namespace yaanp.Controls
{
    /// <summary>
    /// 用于矩阵输入的用户控件
    /// </summary>
    public partial class ZQuestionnaireMatrixInput : UserControl
    {
        /// <summary>
        /// 记录MatrixScale是否已经设置
        /// </summary>
        private bool _isMatrixScaleSet = false;

        /// <summary>
        /// 记录PairwiseValues是否已经设置
        /// </summary>
        private bool _isPairwiseValuesSet = false;

        /// <summary>
        /// The outer index is the row, in the same order as PairwiseValues. Each inner list holds
        /// that row's scale cells from left to right, so an inner index equals the Column stored in
        /// the cell's RowColumn tag.
        /// </summary>
        private List<List<PairwiseScaleItemCtrl>> _pairwiseCtrls; //二维markItem控件

        /// <summary>
        /// One rectangle per row, indexed like the outer list of _pairwiseCtrls. SetPsiBkg fills it
        /// with the left color when a choice is at or below Const.MinColumnNumber.
        /// </summary>
        private List<Rectangle> _leftLargeThan9Ctrls; //左侧大于9的标度块

        /// <summary>
        /// The right-hand counterpart of the left list, filled by SetPsiBkg when a choice is at or
        /// above Const.MaxColumnNumber.
        /// </summary>
        private List<Rectangle> _rightLargeThan9Ctrls; //右侧大于9的标度块

        /// <summary>
        /// 依赖属性，对应Pairwise的标度
        /// </summary>
        public static readonly DependencyProperty MatrixScaleProperty = DependencyProperty.Register("MatrixScale",
            typeof(PairwiseScale), typeof(ZQuestionnaireMatrixInput),
            new FrameworkPropertyMetadata(new PairwiseScale(), MatrixScalePropertyChangedCallback));

        /// <summary>
        /// 描述标度
        /// </summary>
        [Description("Get or set the pairwise scale.")]
        [Category("Judgement Matrix Properties")]
        public PairwiseScale MatrixScale
        {
            get { return (PairwiseScale)this.GetValue(MatrixScaleProperty); }
            set
            {
                // SetValue runs the change callback synchronously, so MatrixScaleUpdated handlers
                // see the new scale before the grid is rebuilt below. WPF calls that callback only
                // when the value really differs, but the flag and the rebuild check run on every
                // call of this setter.
                this.SetValue(MatrixScaleProperty, value);
                _isMatrixScaleSet = true;
                // The rebuild waits until both CLR setters have each run at least once; a value
                // that arrives only through SetValue or a binding sets neither flag. After that,
                // every later set of either property rebuilds the whole grid again.
                if (_isMatrixScaleSet && _isPairwiseValuesSet)
                {
                    this.InitCtrlByScaleAndItems();
                }
            }
        }

        /// <summary>
        /// 标度更新后执行此函数
        /// </summary>
        private static void MatrixScalePropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            // Only this control type is forwarded. The casts of the old and new values rely on the
            // property being registered with type PairwiseScale.
            if (sender is ZQuestionnaireMatrixInput)
            {
                ((ZQuestionnaireMatrixInput)sender).OnMatrixScaleUpdated(
                    (PairwiseScale)arg.OldValue, (PairwiseScale)arg.NewValue);
            }
        }

        /// <summary>
        /// 路由事件
        /// </summary>
        public static readonly RoutedEvent PairwiseScaleUpdatedEvent = EventManager.RegisterRoutedEvent("MatrixScaleUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<PairwiseScale>), typeof(ZQuestionnaireMatrixInput));

        /// <summary>
        /// 当MatrixScale属性修改后，会呼叫这个事件
        /// </summary>
        [Description("Occurs after the matrix scale propertie updated!")]
        public event RoutedPropertyChangedEventHandler<PairwiseScale> MatrixScaleUpdated
        {
            add { AddHandler(PairwiseScaleUpdatedEvent, value); }
            remove { RemoveHandler(PairwiseScaleUpdatedEvent, value); }
        }

        /// <summary>
        /// 当标度更新后执行此函数
        /// </summary>
        protected virtual void OnMatrixScaleUpdated(PairwiseScale oldValue, PairwiseScale newValue)
        {
            //标度更新后触发事件
            RoutedPropertyChangedEventArgs<PairwiseScale> args =
                new RoutedPropertyChangedEventArgs<PairwiseScale>(oldValue, newValue, PairwiseScaleUpdatedEvent);
            // The event bubbles up the element tree under the registered name MatrixScaleUpdated,
            // so an ancestor can handle it without holding a reference to this control.
            this.RaiseEvent(args);
        }

        /// <summary>
        /// 依赖属性，成对比较的值
        /// </summary>
        public static readonly DependencyProperty PairwiseValuesProperty = DependencyProperty.Register("PairwiseValues",
            typeof(List<PairwiseValue>), typeof(ZQuestionnaireMatrixInput),
            new FrameworkPropertyMetadata(new List<PairwiseValue>(), PairwiseValuesPropertyChangedCallback));

        /// <summary>
        /// 描述成对比较的值
        /// </summary>
        [Description("Get or set the pairwise values.")]
        [Category("Judgement Matrix Properties")]
        public List<PairwiseValue> PairwiseValues
        {
            // The metadata default is a single empty list shared by every instance that has not
            // been given its own, so items added to the returned list before a set would land in
            // that shared object.
            get { return (List<PairwiseValue>)this.GetValue(PairwiseValuesProperty); }
            set
            {
                // The order matches MatrixScale: the callback and PairwiseValuesUpdated run first,
                // then the flag and a possible rebuild. Only replacing the list triggers the
                // callback. Changing an item's Value in place, as PsiCtrl_ScaleClicked does,
                // raises nothing.
                this.SetValue(PairwiseValuesProperty, value);
                _isPairwiseValuesSet = true;
                if (_isMatrixScaleSet && _isPairwiseValuesSet)
                {
                    this.InitCtrlByScaleAndItems();
                }
            }
        }

        /// <summary>
        /// 成对比较的值更新后执行此函数
        /// </summary>
        private static void PairwiseValuesPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            // Same forwarding as for MatrixScale; the casts rely on the registered type
            // List<PairwiseValue>.
            if (sender is ZQuestionnaireMatrixInput)
            {
                ((ZQuestionnaireMatrixInput)sender).OnPairwiseValuesUpdated(
                    (List<PairwiseValue>)arg.OldValue, (List<PairwiseValue>)arg.NewValue);
            }
        }

        /// <summary>
        /// 路由事件
        /// </summary>
        public static readonly RoutedEvent PairwiseValuesUpdatedEvent = EventManager.RegisterRoutedEvent("PairwiseValuesUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<List<PairwiseValue>>), typeof(ZQuestionnaireMatrixInput));

        /// <summary>
        /// 当PairwiseValues属性修改后，会呼叫这个事件
        /// </summary>
        [Description("Occurs after the pairwise values propertie updated!")]
        public event RoutedPropertyChangedEventHandler<List<PairwiseValue>> PairwiseValuesUpdated
        {
            add { AddHandler(PairwiseValuesUpdatedEvent, value); }
            remove { RemoveHandler(PairwiseValuesUpdatedEvent, value); }
        }

        /// <summary>
        /// 当pairwise值更新后执行此函数
        /// </summary>
        protected virtual void OnPairwiseValuesUpdated(List<PairwiseValue> oldValue, List<PairwiseValue> newValue)
        {
            //pairwise值更新后触发事件
            RoutedPropertyChangedEventArgs<List<PairwiseValue>> args =
                new RoutedPropertyChangedEventArgs<List<PairwiseValue>>(oldValue, newValue, PairwiseValuesUpdatedEvent);
            // Raised on every replacement of the list, before InitCtrlByScaleAndItems rebuilds the
            // rows for it.
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Raised through OnScaleChanged by the NA button and the scale-cell click handlers. Both
        /// pass null as the old value and a RowColumn as the new one.
        /// </summary>
        public static readonly RoutedEvent ScaleChangedEvent = EventManager.RegisterRoutedEvent("ScaleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ZQuestionnaireMatrixInput));

        /// <summary>
        /// Occurs when [scale changed].
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> ScaleChanged
        {
            add { AddHandler(ScaleChangedEvent, value); }
            remove { RemoveHandler(ScaleChangedEvent, value); }
        }

        /// <summary>
        /// Called when [scale changed].
        /// </summary>
        public void OnScaleChanged(object oldValue, object newValue)
        {
            // The value types are object, so handlers must cast NewValue. The calls inside this
            // control pass a RowColumn whose Column is a zero-based scale-cell index, or -1 for
            // not applicable.
            RoutedPropertyChangedEventArgs<object> args = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, ScaleChangedEvent);
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Inits the CTRL by scale and items.
        /// </summary>
        private void InitCtrlByScaleAndItems()
        {
            // If either property is null, the method returns before anything is cleared, so the
            // previous grid and lists stay as they were.
            if (this.MatrixScale == null || this.PairwiseValues == null)
            {
                return;
            }
            //初始化矩阵
            this.GridMain.RowDefinitions.Clear(); //先清空原有行
            // The grid is rebuilt from scratch. The three lists must be cleared together with it
            // so that their row indexes stay in step with the new rows.
            this.GridMain.ColumnDefinitions.Clear(); //先清空原有列
            this.GridMain.Children.Clear();
            //清除所有part-wise控件信息
            this._pairwiseCtrls.Clear();
            this._leftLargeThan9Ctrls.Clear();
            this._rightLargeThan9Ctrls.Clear();
            //标题行
            RowDefinition rowDef = new RowDefinition();
            // Row 0 is the 26-pixel title row, and each PairwiseValue then gets a 36-pixel row, so
            // item k sits in grid row k+1. An empty list yields only the title row.
            rowDef.Height = new GridLength(26);
            this.GridMain.RowDefinitions.Add(rowDef);
            foreach (PairwiseValue item in this.PairwiseValues)
            {
                rowDef = new RowDefinition();
                rowDef.Height = new GridLength(36);
                this.GridMain.RowDefinitions.Add(rowDef);
            }
            //NA按钮列
            ColumnDefinition colDef = new ColumnDefinition();
            // Column layout from left to right: 0 is the NA button, 1 the left text, 2 the left
            // overflow block, 3 to rowSpan+2 the scale cells, rowSpan+3 the right overflow block
            // and rowSpan+4 the right text. That makes rowSpan+5 columns in total.
            colDef.Width = new GridLength(55);
            this.GridMain.ColumnDefinitions.Add(colDef);
            //左侧文本列
            colDef = new ColumnDefinition();
            // A star width lets the two text columns share the leftover space, clamped between 96
            // and 106 pixels. The upper bound equals the width above which the item texts are
            // truncated.
            colDef.Width = new GridLength(1, GridUnitType.Star);
            colDef.MinWidth = 96;
            colDef.MaxWidth = 106;
            this.GridMain.ColumnDefinitions.Add(colDef);
            //左侧大于9的列
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(36);
            colDef.MinWidth = 36;
            colDef.MaxWidth = 36;
            this.GridMain.ColumnDefinitions.Add(colDef);
            // There is one cell per level on each side, with the shared middle cell counted once.
            // With 9 levels this gives 9*2-1 = 17 scale columns.
            int rowSpan = this.MatrixScale.NumberOfScaleLevel() * 2 - 1; //标度占用的列数
            for (int i = 0; i < rowSpan; i++)
            {
                // Width, minimum and maximum are all 26, so the scale strip never stretches with
                // the control.
                colDef = new ColumnDefinition();
                colDef.Width = new GridLength(26);
                colDef.MaxWidth = 26;
                colDef.MinWidth = 26;
                this.GridMain.ColumnDefinitions.Add(colDef);
            }
            //右侧大于9的列
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(36);
            colDef.MinWidth = 36;
            colDef.MaxWidth = 36;
            this.GridMain.ColumnDefinitions.Add(colDef);
            //右侧文本列
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(1, GridUnitType.Star);
            colDef.MinWidth = 96;
            colDef.MaxWidth = 106;
            this.GridMain.ColumnDefinitions.Add(colDef);

            //标题行左侧
            Border border = new Border();
            // Each cell stacks a rectangle, a border and a text block, added in that order. Later
            // children draw over earlier ones, so the fill lies underneath and the text on top.
            // This first title cell has all four border edges, and the cells after it drop the
            // left edge so that neighbouring lines are not doubled.
            border.BorderThickness = new Thickness(1, 1, 1, 1);
            border.BorderBrush = new SolidColorBrush(Colors.White);
            Rectangle rect = new Rectangle();
            rect.Fill = new SolidColorBrush(Const.PairwiseTitleColor);
            TextBlock textBlock = new TextBlock();
            textBlock.Text = "A";
            textBlock.FontSize = 12;
            textBlock.Foreground = new SolidColorBrush(Colors.Black);
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            this.GridMain.Children.Add(rect);
            Grid.SetRow(rect, 0);
            Grid.SetColumn(rect, 1);
            this.GridMain.Children.Add(border);
            Grid.SetRow(border, 0);
            Grid.SetColumn(border, 1);
            this.GridMain.Children.Add(textBlock);
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 1);

            //标题行中间标度
            border = new Border();
            border.BorderThickness = new Thickness(0, 1, 1, 1);
            border.BorderBrush = new SolidColorBrush(Colors.White);
            rect = new Rectangle();
            rect.Fill = new SolidColorBrush(Const.PairwiseTitleColor);
            textBlock = new TextBlock();
            // The key must exist in the application resources. The resource indexer returns null
            // for a missing key, and ToString would then throw. The same holds for the two NA keys
            // read in the row loop.
            string str = Application.Current.Resources["QuestionnaireMatrixScaleTitle"].ToString();
            textBlock.Text = str;
            textBlock.FontSize = 12;
            textBlock.Foreground = new SolidColorBrush(Colors.Black);
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            this.GridMain.Children.Add(rect);
            Grid.SetRow(rect, 0);
            Grid.SetColumn(rect, 2);
            // Spanning rowSpan+2 columns from column 2 covers the left overflow block, all scale
            // cells and the right overflow block. With 17 scale cells that is columns 2 through
            // 20.
            Grid.SetColumnSpan(rect, rowSpan + 2);
            this.GridMain.Children.Add(border);
            Grid.SetRow(border, 0);
            Grid.SetColumn(border, 2);
            Grid.SetColumnSpan(border, rowSpan + 2);
            this.GridMain.Children.Add(textBlock);
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, 2);
            Grid.SetColumnSpan(textBlock, rowSpan + 2);

            //标题行右侧
            border = new Border();
            border.BorderThickness = new Thickness(0, 1, 1, 1);
            border.BorderBrush = new SolidColorBrush(Colors.White);
            rect = new Rectangle();
            rect.Fill = new SolidColorBrush(Const.PairwiseTitleColor);
            textBlock = new TextBlock();
            textBlock.Text = "B";
            textBlock.FontSize = 12;
            textBlock.Foreground = new SolidColorBrush(Colors.Black);
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            this.GridMain.Children.Add(rect);
            Grid.SetRow(rect, 0);
            // rowSpan+4 is the last column, the right text column, which is column 21 with 17
            // scale cells.
            Grid.SetColumn(rect, rowSpan + 4);
            this.GridMain.Children.Add(border);
            Grid.SetRow(border, 0);
            Grid.SetColumn(border, rowSpan + 4);
            this.GridMain.Children.Add(textBlock);
            Grid.SetRow(textBlock, 0);
            Grid.SetColumn(textBlock, rowSpan + 4);

            // itemCounter is the zero-based row of the current item. It goes into the NA button's
            // tag and the RowColumn tags, and with one added for the title row it gives the grid
            // row.
            int itemCounter = 0;
            Size size;
            double fill; //计算显示所需比例
            int strLen;
            foreach (PairwiseValue item in this.PairwiseValues)
            {
                List<PairwiseScaleItemCtrl> midObjs = new List<PairwiseScaleItemCtrl>();
                //NA按钮
                Button btn = new Button();
                btn.Margin = new Thickness(1);
                string naContent = Application.Current.Resources["QuestionnaireMatrixNaContent"].ToString();
                string naToolTip = Application.Current.Resources["QuestionnaireMatrixNaToolTip"].ToString();
                btn.Content = naContent;
                btn.FontSize = 9;
                btn.ToolTip = naToolTip;
                // The row index travels in Tag and is unboxed as int in ButtonNa_Click.
                btn.Tag = itemCounter;
                btn.Click += ButtonNa_Click;
                this.GridMain.Children.Add(btn);
                Grid.SetRow(btn, itemCounter + 1);
                Grid.SetColumn(btn, 0);

                //左侧文本
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 1, 1);
                border.BorderBrush = new SolidColorBrush(Colors.White);
                rect = new Rectangle();
                rect.Fill = new SolidColorBrush(Const.PairwiseLeftColor);
                rect.ToolTip = item.LeftItemText;
                textBlock = new TextBlock();
                // The text is trimmed and measured. If it is wider than 106 pixels, it keeps the
                // fraction 83/width of its characters and gets "..." appended. Example: 40
                // characters measuring 166 pixels give fill 0.5, so 20 characters plus "..."
                // remain. Both tooltips keep the full text.
                str = item.LeftItemText.Trim();
                size = TextUtilities.MeasureString(str, textBlock);
                if (size.Width > 106)
                {
                    fill = 83 / size.Width;
                    strLen = (int)(str.Length * fill);
                    str = str.Substring(0, strLen);
                    str = str + "...";
                }
                else
                {
                    str = item.LeftItemText.Trim();
                }
                textBlock.Text = str;
                textBlock.ToolTip = item.LeftItemText;
                textBlock.FontSize = 12;
                textBlock.Foreground = new SolidColorBrush(Colors.White);
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                this.GridMain.Children.Add(rect);
                Grid.SetRow(rect, itemCounter + 1);
                Grid.SetColumn(rect, 1);
                this.GridMain.Children.Add(border);
                Grid.SetRow(border, itemCounter + 1);
                Grid.SetColumn(border, 1);
                this.GridMain.Children.Add(textBlock);
                Grid.SetRow(textBlock, itemCounter + 1);
                Grid.SetColumn(textBlock, 1);

                //左侧大于9
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 1, 1);
                border.BorderBrush = new SolidColorBrush(Colors.White);
                rect = new Rectangle();
                // The left overflow block starts highlighted only for stored values below -9.
                if (item.Value < -9)
                {
                    rect.Fill = new SolidColorBrush(Const.PairwiseLeftColor);
                }
                else
                {
                    rect.Fill = new SolidColorBrush(Const.PairwiseNormalColor);
                }
                // Blocks are added in row order, so index itemCounter of this list is this row's
                // block, as SetPsiBkg expects.
                this._leftLargeThan9Ctrls.Add(rect);
                textBlock = new TextBlock();
                // The label is the level count followed by "+", for example "9+" for nine levels.
                textBlock.Text = this.MatrixScale.NumberOfScaleLevel().ToString() + "+";
                textBlock.FontSize = 20;
                textBlock.Foreground = new SolidColorBrush(Colors.White);
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                this.GridMain.Children.Add(rect);
                Grid.SetRow(rect, itemCounter + 1);
                Grid.SetColumn(rect, 2);
                this.GridMain.Children.Add(border);
                Grid.SetRow(border, itemCounter + 1);
                Grid.SetColumn(border, 2);
                this.GridMain.Children.Add(textBlock);
                Grid.SetRow(textBlock, itemCounter + 1);
                Grid.SetColumn(textBlock, 2);

                //中间标度
                int midIndex = rowSpan / 2; //中间列
                // midIndex = N-1 is the zero-based middle cell and leftStart = N, where N is the
                // number of levels. With 9 levels, midIndex is 8 and leftStart is 9.
                int leftStart = rowSpan / 2 + 1;
                PairwiseScaleItemCtrl scaleItemCtrl = null;
                for (int column = 0; column < rowSpan; column++)
                {
                    int scale = 1;
                    scaleItemCtrl = new PairwiseScaleItemCtrl();
                    // The tag's Column is the index among the scale cells, not the grid column,
                    // which is column + 3.
                    scaleItemCtrl.Tag = new RowColumn(itemCounter, column);
                    scaleItemCtrl.MouseEnter += PsiCtrl_MouseEnter;
                    scaleItemCtrl.MouseLeave += PsiCtrl_MouseLeave;
                    scaleItemCtrl.ScaleClicked += PsiCtrl_ScaleClicked;
                    // Labels fall toward the middle and rise after it. Left cells get leftStart -
                    // column (column 0 gives 9, column 7 gives 2), the middle gets 1, and right
                    // cells get column - leftStart + 2 (column 9 gives 2, column 16 gives 9).
                    if (column < midIndex)
                    {
                        scale = leftStart - column;
                    }
                    else if (column == midIndex)
                    {
                        scale = 1;
                    }
                    else
                    {
                        scale = column - leftStart + 2;
                    }
                    // The NA check comes first, so a row holding NaValue shows no highlighted
                    // cell, whatever NaValue is.
                    if (item.Value == PairwiseScale.NaValue)
                    {
                        scaleItemCtrl.BackgroundColor = Const.PairwiseNormalColor;
                    }
                    else if (item.Value == 1)
                    {
                        // A value of exactly 1 highlights only the middle cell, in the equal
                        // color.
                        if (column == midIndex)
                        {
                            scaleItemCtrl.BackgroundColor = Const.PairwiseEqualsColor;
                        }
                        else
                        {
                            scaleItemCtrl.BackgroundColor = Const.PairwiseNormalColor;
                        }
                    }
                    else if (item.Value < 0)
                    {
                        //左侧越大越好
                        if (column > midIndex)
                        {
                            scaleItemCtrl.BackgroundColor = Const.PairwiseNormalColor;
                        }
                        else if (scale <= item.Value * -1)
                        {
                            // A negative value fills from the middle out to its level on the left,
                            // and the middle cell with label 1 is included. Example with 9 levels:
                            // Value -3 colors the cells labelled 3, 2 and 1, which are columns 6,
                            // 7 and 8.
                            scaleItemCtrl.BackgroundColor = Const.PairwiseLeftColor;
                        }
                        else
                        {
                            scaleItemCtrl.BackgroundColor = Const.PairwiseNormalColor;
                        }
                    }
                    else if (item.Value > 0)
                    {
                        //右侧越大越好
                        if (column < midIndex)
                        {
                            scaleItemCtrl.BackgroundColor = Const.PairwiseNormalColor;
                        }
                        else if (item.Value >= scale)
                        {
                            // A positive value mirrors this on the right. With 9 levels, Value 4
                            // colors columns 8 to 11, labelled 1 to 4.
                            scaleItemCtrl.BackgroundColor = Const.PairwiseRightColor;
                        }
                        else
                        {
                            scaleItemCtrl.BackgroundColor = Const.PairwiseNormalColor;
                        }
                    }
                    scaleItemCtrl.Text = scale.ToString();
                    // The font grows with the label, from 12 for the middle cell up to 20 for
                    // label 9.
                    scaleItemCtrl.FontSize = 11 + scale;
                    Border psiBorder = new Border();
                    psiBorder.BorderThickness = new Thickness(0, 0, 1, 1);
                    psiBorder.BorderBrush = new SolidColorBrush(Colors.White);
                    this.GridMain.Children.Add(scaleItemCtrl);
                    Grid.SetRow(scaleItemCtrl, itemCounter + 1);
                    // The offset of 3 skips the NA column, the left text column and the left
                    // overflow column.
                    Grid.SetColumn(scaleItemCtrl, column + 3);
                    this.GridMain.Children.Add(psiBorder);
                    Grid.SetRow(psiBorder, itemCounter + 1);
                    Grid.SetColumn(psiBorder, column + 3);
                    // midObjs receives exactly rowSpan cells in column order. SetPsiBkg relies on
                    // this when it loops over scaleCount and indexes by column.
                    midObjs.Add(scaleItemCtrl);
                }

                //右侧大于9
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 1, 1);
                border.BorderBrush = new SolidColorBrush(Colors.White);
                rect = new Rectangle();
                // Mirrors the left block: highlighted only for stored values above 9.
                if (item.Value > 9)
                {
                    rect.Fill = new SolidColorBrush(Const.PairwiseRightColor);
                }
                else
                {
                    rect.Fill = new SolidColorBrush(Const.PairwiseNormalColor);
                }
                // Kept in row order like the left list, so SetPsiBkg can reach a row's block by
                // the same index.
                this._rightLargeThan9Ctrls.Add(rect);
                textBlock = new TextBlock();
                textBlock.Text = this.MatrixScale.NumberOfScaleLevel().ToString() + "+";
                textBlock.FontSize = 20;
                textBlock.Foreground = new SolidColorBrush(Colors.White);
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                this.GridMain.Children.Add(rect);
                Grid.SetRow(rect, itemCounter + 1);
                // rowSpan+3 is the column directly after the last scale cell, which is column 20
                // with 17 scale cells.
                Grid.SetColumn(rect, 3 + rowSpan);
                this.GridMain.Children.Add(border);
                Grid.SetRow(border, itemCounter + 1);
                Grid.SetColumn(border, 3 + rowSpan);
                this.GridMain.Children.Add(textBlock);
                Grid.SetRow(textBlock, itemCounter + 1);
                Grid.SetColumn(textBlock, 3 + rowSpan);

                //显示右边文本
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 1, 1);
                border.BorderBrush = new SolidColorBrush(Colors.White);
                rect = new Rectangle();
                rect.Fill = new SolidColorBrush(Const.PairwiseRightColor);
                rect.ToolTip = item.RightItemText;
                textBlock = new TextBlock();
                str = item.RightItemText.Trim();
                size = TextUtilities.MeasureString(str, textBlock);
                // Same truncation rule as the left text: cut to the fraction 83/width and append
                // "...".
                if (size.Width > 106)
                {
                    fill = 83 / size.Width;
                    strLen = (int)(str.Length * fill);
                    str = str.Substring(0, strLen);
                    str = str + "...";
                }
                else
                {
                    str = item.RightItemText.Trim();
                }
                textBlock.Text = str;
                textBlock.ToolTip = item.RightItemText;
                textBlock.FontSize = 12;
                textBlock.Foreground = new SolidColorBrush(Colors.White);
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                this.GridMain.Children.Add(rect);
                Grid.SetRow(rect, itemCounter + 1);
                Grid.SetColumn(rect, 4 + rowSpan);
                this.GridMain.Children.Add(border);
                Grid.SetRow(border, itemCounter + 1);
                Grid.SetColumn(border, 4 + rowSpan);
                this.GridMain.Children.Add(textBlock);
                Grid.SetRow(textBlock, itemCounter + 1);
                Grid.SetColumn(textBlock, 4 + rowSpan);

                // The row's cells are added only after the whole row is built, which keeps
                // _pairwiseCtrls in step with the two overflow lists.
                this._pairwiseCtrls.Add(midObjs);
                itemCounter++;
            }
        }

        /// <summary>
        /// 刷新各个控件显示结果
        /// </summary>
        private void RefreshUiByRowAndColumn(RowColumn rowColumn)
        {
            //设置背景色
            int midLevle = (this.MatrixScale.NumberOfScaleLevel() * 2 - 1) / 2;
            // Picks the color by the column's side. Among negative columns, only exactly
            // Const.MinColumnNumber gets the left color, and every other negative column gets the
            // normal color. Non-negative columns right of the middle get the right color, the
            // middle gets the equal color, and left of the middle gets the left color. With 9
            // levels the middle is 8.
            Color color = Const.PairwiseLeftColor;
            if (rowColumn.Column < 0 && rowColumn.Column == Const.MinColumnNumber)
            {
                color = Const.PairwiseLeftColor;
            }
            else if (rowColumn.Column < 0)
            {
                color = Const.PairwiseNormalColor;
            }
            else
            {
                if (rowColumn.Column > midLevle)
                {
                    color = Const.PairwiseRightColor;
                }
                else if (rowColumn.Column == midLevle)
                {
                    color = Const.PairwiseEqualsColor;
                }
                else
                {
                    color = Const.PairwiseLeftColor;
                }
            }
            // SetPsiBkg then paints the stretch between this column and the middle in the chosen
            // color.
            this.SetPsiBkg(rowColumn.Row, rowColumn.Column, color);
        }

        /// <summary>
        /// 对应矩阵行和列绘制对应的颜色
        /// </summary>
        /// <param name="row">行</param>
        /// <param name="column">列.</param>
        /// <param name="color">对应的颜色</param>
        private void SetPsiBkg(int row, int column, Color color)
        {
            // Every call first resets the whole row, both overflow blocks and all scale cells, to
            // the normal color. It then paints only the stretch between the chosen column and the
            // middle, so each row shows one choice at a time. row must index all three lists,
            // which holds only after InitCtrlByScaleAndItems has built them.
            int scaleCount = this.MatrixScale.NumberOfScaleLevel() * 2 - 1;
            int midLevle = scaleCount / 2;
            //先恢复默认背景色
            this._leftLargeThan9Ctrls[row].Fill = new SolidColorBrush(Const.PairwiseNormalColor);
            this._rightLargeThan9Ctrls[row].Fill = new SolidColorBrush(Const.PairwiseNormalColor);
            for (int i = 0; i < scaleCount; i++)
            {
                this._pairwiseCtrls[row][i].BackgroundColor = Const.PairwiseNormalColor;
            }
            // A negative column paints something only when it is at or below
            // Const.MinColumnNumber. In every negative case the method returns here.
            if (column < 0)
            {
                if (column <= Const.MinColumnNumber)
                {
                    this._leftLargeThan9Ctrls[row].Fill = new SolidColorBrush(Const.PairwiseLeftColor);
                    // A left overflow choice lights the left block and every cell from the far
                    // left through the middle.
                    for (int leftCenter = 0; leftCenter <= midLevle; leftCenter++)
                    {
                        this._pairwiseCtrls[row][leftCenter].BackgroundColor = color;
                        // Storing the painted color makes PsiCtrl_MouseLeave restore this color
                        // rather than the one saved on enter, because the pointer is still over
                        // the clicked cell.
                        this._previousPsiColor = color;
                    }
                }
                return;
            }
            // Columns at or beyond Const.MaxColumnNumber are treated as a right overflow choice.
            if (column >= Const.MaxColumnNumber)
            {
                this._rightLargeThan9Ctrls[row].Fill = new SolidColorBrush(Const.PairwiseRightColor);
                // This lights the right block and every cell from the far right back to the
                // middle.
                for (int rightCenter = scaleCount - 1; rightCenter >= midLevle; rightCenter--)
                {
                    this._pairwiseCtrls[row][rightCenter].BackgroundColor = color;
                    this._previousPsiColor = color;
                }
                return;
            }
            // A regular column paints the cells between it and the middle, both included. With 9
            // levels, column 5 paints cells 5 to 8, column 12 paints cells 8 to 12, and the middle
            // alone paints only cell 8.
            if (column == midLevle)
            {
                this._pairwiseCtrls[row][column].BackgroundColor = color;
                this._previousPsiColor = color;
            }
            else if (column < midLevle)
            {
                for (int leftCenter = column; leftCenter <= midLevle; leftCenter++)
                {
                    this._pairwiseCtrls[row][leftCenter].BackgroundColor = color;
                    this._previousPsiColor = color;
                }
            }
            else
            {
                for (int rightCenter = column; rightCenter >= midLevle; rightCenter--)
                {
                    this._pairwiseCtrls[row][rightCenter].BackgroundColor = color;
                    this._previousPsiColor = color;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the ButtonNa control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void ButtonNa_Click(object sender, RoutedEventArgs e)
        {
            // Only Button senders are handled, and only when a tag was set, as
            // InitCtrlByScaleAndItems does for every NA button.
            if (sender is Button)
            {
                Button btn = (Button)sender;
                if (btn.Tag != null)
                {
                    // Tag holds the boxed row index stored when the button was created.
                    int row = (int)btn.Tag;
                    // Column -1 takes SetPsiBkg's negative-column path with the normal color. The
                    // row's PairwiseValue is not changed here; listeners learn of the choice only
                    // from the RowColumn with column -1 sent through ScaleChanged.
                    this.SetPsiBkg(row, -1, Const.PairwiseNormalColor);
                    RowColumn na = new RowColumn(row, -1);
                    //触发Changed事件
                    this.OnScaleChanged(null, na);
                }
            }
        }

        /// <summary>
        /// Handles the ScaleClicked event of the PsiCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}" /> instance containing the event data.</param>
        private void PsiCtrl_ScaleClicked(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Only cells built by InitCtrlByScaleAndItems subscribe to this handler, and each of
            // them carries a RowColumn tag.
            if (sender is PairwiseScaleItemCtrl)
            {
                PairwiseScaleItemCtrl ctrl = (PairwiseScaleItemCtrl)sender;
                if (ctrl.Tag != null)
                {
                    // Column is the zero-based index within the scale cells, matching the layout
                    // built in InitCtrlByScaleAndItems.
                    RowColumn rowColumn = (RowColumn)ctrl.Tag;
                    int midLevle = (this.MatrixScale.NumberOfScaleLevel() * 2 - 1) / 2;
                    int scale = 1;
                    // The signed value equals the cell's label, made negative on the left side.
                    // With 9 levels (middle 8): column 9 gives 9-8+1 = 2, column 16 gives 9,
                    // column 7 gives 7-8-1 = -2, column 0 gives -9, and the middle gives 1.
                    // InitCtrlByScaleAndItems reads this same encoding back when it colors a row.
                    if (rowColumn.Column == midLevle)
                    {
                        //设置对应的PairWiseValue的值
                        scale = 1;
                        // The middle choice is written back into PairwiseValues here.
                        this.PairwiseValues[rowColumn.Row].Value = scale;
                    }
                    else if (rowColumn.Column > midLevle)
                    {
                        //右侧越大越好
                        scale = rowColumn.Column - midLevle + 1;
                    }
                    else
                    {
                        //左侧越大越好
                        scale = rowColumn.Column - midLevle - 1;
                    }
                    // Value is assigned on the existing item. The list itself is not replaced, so
                    // PairwiseValuesUpdated is not raised and the grid is not rebuilt; only this
                    // row is repainted.
                    this.PairwiseValues[rowColumn.Row].Value = scale;
                    //刷新显示结果
                    this.RefreshUiByRowAndColumn(rowColumn);
                    //触发Changed事件
                    this.OnScaleChanged(null, rowColumn);
                }
            }
        }

        /// <summary>
        /// 鼠标移出完成控件<see cref="PairwiseScaleItemCtrl"/>事件，将当前Ctrl的背景色恢复修改前的背景色
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">鼠标事件参数</param>
        private void PsiCtrl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Senders other than scale cells are ignored.
            if (sender is PairwiseScaleItemCtrl)
            {
                // The color saved on enter is restored, or the one SetPsiBkg stored if a click
                // came in between. One color serves all cells, which works because the pointer is
                // over only one cell at a time.
                PairwiseScaleItemCtrl ctrl = (PairwiseScaleItemCtrl)sender;
                //恢复原有颜色
                ctrl.BackgroundColor = this._previousPsiColor;
            }
        }

        /// <summary>
        /// 鼠标移动到控件<see cref="PairwiseScaleItemCtrl" />事件，记录当前背景色并按所在列设置高亮颜色
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">鼠标事件参数</param>
        private void PsiCtrl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is PairwiseScaleItemCtrl)
            {
                PairwiseScaleItemCtrl ctrl = (PairwiseScaleItemCtrl)sender;
                // The cast assumes the RowColumn tag set by InitCtrlByScaleAndItems.
                RowColumn ctrlTag = (RowColumn)ctrl.Tag;
                int column = ctrlTag.Column;
                //记录当前Ctrl的背景色
                this._previousPsiColor = ctrl.BackgroundColor;
                // The highlight depends only on the side of the middle, not on the row's current
                // value. The color saved just before is what MouseLeave puts back.
                int midLevle = (this.MatrixScale.NumberOfScaleLevel() * 2 - 1) / 2;
                if (column == midLevle)
                {
                    ctrl.BackgroundColor = Const.PairwiseEqualsColor; //中间列表示同等重要
                }
                else if (column > midLevle)
                {
                    ctrl.BackgroundColor = Const.PairwiseRightColor; //右侧越大越好
                }
                else
                {
                    ctrl.BackgroundColor = Const.PairwiseLeftColor; //左侧越大越好
                }
            }
        }

        /// <summary>
        /// Clears the matrix.
        /// </summary>
        public void ClearMatrix()
        {
            //初始化矩阵
            this.GridMain.RowDefinitions.Clear(); //先清空原有行
            // This repeats the clearing at the start of InitCtrlByScaleAndItems, but both set
            // flags stay true, so the next set of either property rebuilds the grid. Until then
            // _pairwiseCtrls is empty, and SetValues ignores every non-empty list.
            this.GridMain.ColumnDefinitions.Clear(); //先清空原有列
            this.GridMain.Children.Clear();
            //清除所有part-wise控件信息
            this._leftLargeThan9Ctrls.Clear();
            this._rightLargeThan9Ctrls.Clear();
            //初始化所有控件
            this._pairwiseCtrls.Clear();
        }

        /// <summary>
        /// Shared by all scale cells. It is written on mouse enter and by every paint step in
        /// SetPsiBkg, and read on mouse leave.
        /// </summary>
        private Color _previousPsiColor; //当前控件的背景色，修改前的背景色

        /// <summary>
        /// Initializes a new instance of the <see cref="ZQuestionnaireMatrixInput" /> class.
        /// </summary>
        public ZQuestionnaireMatrixInput()
        {
            // InitializeComponent creates GridMain, which every build and repaint step uses.
            this.InitializeComponent();
            // InitCtrlByScaleAndItems and ClearMatrix call Clear on these lists, so they must
            // exist before any rebuild.
            this._pairwiseCtrls = new List<List<PairwiseScaleItemCtrl>>();
            this._leftLargeThan9Ctrls = new List<Rectangle>();
            this._rightLargeThan9Ctrls = new List<Rectangle>();
            // Starting from the normal color covers a mouse leave that arrives without a preceding
            // enter.
            this._previousPsiColor = Const.PairwiseNormalColor;
        }

        /// <summary>
        /// Handles the Loaded event of the GridMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void GridMain_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the Initialized event of the GridMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void GridMain_Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 按顺序向各行赋值
        /// </summary>
        /// <param name="values">要赋的值</param>
        public void SetValues(List<double> values)
        {
            // Values are applied by position. A list whose count differs from the displayed rows
            // is ignored completely.
            if (values == null || values.Count != this._pairwiseCtrls.Count)
            {
                // A null list, or one whose count differs from the built rows, changes nothing.
                return;
            }
            // index is the zero-based row, so the n-th value goes to the n-th row.
            int index = 0;
            foreach (double item in values)
            {
                // A negative entry stands for not applicable and is shown through column -1, like
                // the NA button, without raising ScaleChanged.
                if (item < 0)
                {
                    //不适用
                    RowColumn rowColumn = new RowColumn(index, -1);
                    this.RefreshUiByRowAndColumn(rowColumn);
                }
                else
                {
                    // The reciprocal is taken first, so 0.25 becomes 4. The scale then maps it to
                    // its closest index and that index to a zero-based level, which is used
                    // directly as the scale-cell column. Only the display changes; PairwiseValues
                    // is not updated and no event is raised.
                    double scaleValue = 1 / item;
                    int scaleIndex = this.MatrixScale.GetSimilarIndexByDoubleValue(scaleValue);
                    int zeroBasedScaleLevel = this.MatrixScale.GetZeroBasedScaleLevelByIndex(scaleIndex);
                    RowColumn rowColumn = new RowColumn(index, zeroBasedScaleLevel);
                    this.RefreshUiByRowAndColumn(rowColumn);
                }
                index++;
            }
        }
    }
}
