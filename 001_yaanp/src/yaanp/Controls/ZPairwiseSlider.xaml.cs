/*
 * Implements a vertical pairwise-comparison slider as a WPF user control: a click or drag on the
 * bar area is turned into a judgement value, and SetValue turns a value back into bar heights.
 * Four dependency properties each raise their own bubbling routed event from a static change
 * callback, and MatrixScale also drives tick visibility through its wrapper setter. Every mouse
 * handler, the label clicks and the N/A button share one geometry: a 100-pixel half-height above
 * and below a centre line, shown by growing UpperGrid row 1 or LowerGrid row 0. All of these paths
 * end in OnScaleChanged, which may snap the value to a discrete level before raising ScaleChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using AnpLib.JudgementMatrix;
using Common.Utilities;


namespace yaanp.Controls
{
    /// <summary>
    /// ZPairwiseSlider.xaml 的交互逻辑
    /// </summary>
    public partial class ZPairwiseSlider : UserControl
    {
        #region DisableControl 可见性通知属性

        /// <summary>
        /// Get or set the DisableControl.
        /// </summary>
        [Category("Common Properties")]
        [Description("Get or set the DisableControl.")]
        public bool DisableControl
        {
            get { return (bool)GetValue(DisableControlProperty); }
            set
            {
                SetValue(DisableControlProperty, value);

                // The look only changes when this CLR setter runs, because the registered change
                // callback just raises the routed event; a disabled control also stops getting the
                // mouse events that drive the slider.
                if (value)
                {
                    this.IsEnabled = false;
                    GridMain.Background = new SolidColorBrush(Colors.LightGray);                    
                }
                else
                {
                    this.IsEnabled = true;
                    GridMain.Background = new SolidColorBrush(Colors.White);                    
                }
            }
        }
        /// <summary>
        /// Defaults to false; every change of the stored value, by whatever route, goes through
        /// DisableControlPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty DisableControlProperty =
            DependencyProperty.Register("DisableControl", typeof(bool), typeof(ZPairwiseSlider),
            new FrameworkPropertyMetadata(false, DisableControlPropertyChangedCallback));


        /// <summary>
        /// The sender check keeps the cast from failing; for any other sender the change is
        /// ignored.
        /// </summary>
        private static void DisableControlPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender is ZPairwiseSlider)
            {
                (sender as ZPairwiseSlider).OnDisableControlUpdated((bool)arg.OldValue, (bool)arg.NewValue);
            }
        }


        #region DisableControlUpdatedEvent 事件

        /// <summary>
        /// Occurs after the text propertie updated!
        /// </summary>
        public static readonly RoutedEvent DisableControlUpdatedEvent = EventManager.RegisterRoutedEvent(
            "DisableControlUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(ZPairwiseSlider));

        /// <summary>
        /// Occurs after the text propertie updated!
        /// </summary>
        [Description("Occurs after the text propertie updated!")]
        public event RoutedPropertyChangedEventHandler<bool> DisableControlUpdated
        {
            add { AddHandler(DisableControlUpdatedEvent, value); }
            remove { RemoveHandler(DisableControlUpdatedEvent, value); }
        }

        /// <summary>
        /// Both the old and new flags are passed on, so handlers up the tree can tell an enable
        /// from a disable.
        /// </summary>
        protected virtual void OnDisableControlUpdated(bool oldValue, bool newValue)
        {
            RoutedPropertyChangedEventArgs<bool> args = new RoutedPropertyChangedEventArgs<bool>(oldValue, newValue, DisableControlUpdatedEvent);
            RaiseEvent(args);
        }

        #endregion // DisableControlUpdatedEvent 事件

        #endregion // DisableControl 通知属性


        #region TextUpper 通知属性

        /// <summary>
        /// Get or set the text.
        /// </summary>
        [Category("Common Properties")]
        [Description("Get or set the text.")]
        public string TextUpper
        {
            get { return (string)GetValue(TextUpperProperty); }
            set
            {                
                // The value is stored untrimmed and uncut; only the text shown in TextElementLeft
                // is shortened.
                SetValue(TextUpperProperty, value);

                // A null value clears both the shown text and the tooltip instead of failing at
                // Trim.
                if (value == null)
                {
                    TextElementLeft.Text = "";
                    TextElementLeft.ToolTip = "";
                }
                else
                {
                    string newText = value.Trim();

                    // Width is measured with TextElementLeft's own font settings, so labels in
                    // other fonts are cut at different character counts.
                    Size size = TextUtilities.MeasureString(newText, TextElementLeft);
                    if (size.Width > 159)
                    {
                        // Characters are kept in proportion to a 136-pixel target once the text is
                        // wider than 159 pixels, which assumes roughly even character widths.
                        // Example: 40 characters measuring 200 pixels give a scale of 0.68 and
                        // keep the first 27.
                        double scale = 136 / size.Width;
                        int maxChars = (int)(newText.Length * scale);
                        newText = newText.Substring(0, maxChars);
                        newText = newText + "";
                    }
                    TextElementLeft.Text = newText;
                    // The tooltip always holds the whole trimmed text, so a cut label can still be
                    // read in full.
                    TextElementLeft.ToolTip = value.Trim();
                }
            }
        }
        /// <summary>
        /// TextUpperPropertyChangedCallback only raises TextUpperUpdated; the trimming and cutting
        /// above are not part of it.
        /// </summary>
        public static readonly DependencyProperty TextUpperProperty =
            DependencyProperty.Register("TextUpper", typeof(string), typeof(ZPairwiseSlider),
            new FrameworkPropertyMetadata("", new PropertyChangedCallback(TextUpperPropertyChangedCallback)));
        

        private static void TextUpperPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender is ZPairwiseSlider)
            {
                (sender as ZPairwiseSlider).OnTextUpperUpdated((string)arg.OldValue, (string)arg.NewValue);
            }
        }


        #region TextUpperUpdatedEvent 事件

        /// <summary>
        /// Occurs after the text propertie updated!
        /// </summary>
        public static readonly RoutedEvent TextUpperUpdatedEvent = EventManager.RegisterRoutedEvent(
            "TextUpperUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(ZPairwiseSlider));

        /// <summary>
        /// Occurs after the text propertie updated!
        /// </summary>
        [Description("Occurs after the text propertie updated!")]
        public event RoutedPropertyChangedEventHandler<string> TextUpperUpdated
        {
            add { AddHandler(TextUpperUpdatedEvent, value); }
            remove { RemoveHandler(TextUpperUpdatedEvent, value); }
        }

        protected virtual void OnTextUpperUpdated(string oldValue, string newValue)
        {
            RoutedPropertyChangedEventArgs<string> args = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue, TextUpperUpdatedEvent);
            RaiseEvent(args);
        }

        #endregion // TextUpperUpdatedEvent 事件

        #endregion // TextUpper 通知属性
        
        
        #region TextLower 通知属性

        /// <summary>
        /// Get or set the text.
        /// </summary>
        [Category("Common Properties")]
        [Description("Get or set the text.")]
        public string TextLower
        {
            get { return (string)GetValue(TextLowerProperty); }
            set
            {
                SetValue(TextLowerProperty, value);

                if (value == null)
                {
                    TextElementTop.Text = "";
                    TextElementTop.ToolTip = "";
                }
                else
                {
                    string newText = value.Trim();

                    // Uses the same 159/136 pixel rule as TextUpper, but measured against
                    // TextElementTop.
                    Size size = TextUtilities.MeasureString(newText, TextElementTop);
                    if (size.Width > 159)
                    {
                        double scale = 136 / size.Width;
                        int maxChars = (int)(newText.Length * scale);
                        newText = newText.Substring(0, maxChars);
                        newText = newText + "";
                    }
                    TextElementTop.Text = newText;
                    // The full trimmed text goes to the tooltip, as for the other label.
                    TextElementTop.ToolTip = value.Trim();
                }
            }
        }
        public static readonly DependencyProperty TextLowerProperty =
            DependencyProperty.Register("TextLower", typeof(string), typeof(ZPairwiseSlider),
            new FrameworkPropertyMetadata("", new PropertyChangedCallback(TextLowerPropertyChangedCallback)));


        /// <summary>
        /// Same guard as the other callbacks; the explicit null test adds nothing beyond the type
        /// test.
        /// </summary>
        private static void TextLowerPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is ZPairwiseSlider)
            {
                (sender as ZPairwiseSlider).OnTextLowerUpdated((string)arg.OldValue, (string)arg.NewValue);
            }
        }


        #region TextLowerUpdatedEvent 事件

        /// <summary>
        /// Occurs after the text propertie updated!
        /// </summary>
        public static readonly RoutedEvent TextLowerUpdatedEvent = EventManager.RegisterRoutedEvent(
            "TextLowerUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(ZPairwiseSlider));

        /// <summary>
        /// Occurs after the text propertie updated!
        /// </summary>
        [Description("Occurs after the text propertie updated!")]
        public event RoutedPropertyChangedEventHandler<string> TextLowerUpdated
        {
            add { AddHandler(TextLowerUpdatedEvent, value); }
            remove { RemoveHandler(TextLowerUpdatedEvent, value); }
        }

        protected virtual void OnTextLowerUpdated(string oldValue, string newValue)
        {
            RoutedPropertyChangedEventArgs<string> args = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue, TextLowerUpdatedEvent);
            RaiseEvent(args);
        }

        #endregion // TextLowerUpdatedEvent 事件

        #endregion // TextLower 通知属性
        
        
        #region MatrixScale 通知属性

        /// <summary>
        /// Get or set the pairwise scale.
        /// </summary>
        [Category("Judgement Matrix Properties")]
        [Description("Get or set the pairwise scale.")]
        public PairwiseScale MatrixScale
        {
            get { return (PairwiseScale)GetValue(MatrixScaleProperty); }
            set
            {
                // The tick marks are reset only from this setter, not from the change callback.
                SetValue(MatrixScaleProperty, value);

                // The level count picks one of three tick layouts: up to 3 levels shows no extra
                // ticks, up to 5 shows the "95" set, and more shows both sets.
                int n = value.NumberOfScaleLevel();

                if (n <= 3)
                {
                    // Three levels or fewer: every optional line and label is hidden, so only the
                    // fixed marks of the layout stay.
                    LineOnly9Show1.Visibility = Visibility.Hidden;
                    LineOnly9Show2.Visibility = Visibility.Hidden;
                    LineOnly9Show3.Visibility = Visibility.Hidden;
                    LineOnly9Show4.Visibility = Visibility.Hidden;
                    LineOnly9Show5.Visibility = Visibility.Hidden;
                    LineOnly9Show6.Visibility = Visibility.Hidden;
                    LineOnly9Show7.Visibility = Visibility.Hidden;
                    LineOnly9Show8.Visibility = Visibility.Hidden;

                    TextOnly95Show1.Visibility = Visibility.Hidden;
                    TextOnly95Show2.Visibility = Visibility.Hidden;
                    TextOnly95Show3.Visibility = Visibility.Hidden;
                    TextOnly95Show4.Visibility = Visibility.Hidden;
                    LineOnly95Show1.Visibility = Visibility.Hidden;
                    LineOnly95Show2.Visibility = Visibility.Hidden;
                    LineOnly95Show3.Visibility = Visibility.Hidden;
                    LineOnly95Show4.Visibility = Visibility.Hidden;
                }
                else if (n <= 5)
                {
                    // Four or five levels: the "95" lines and labels are shown and the "9" lines
                    // stay hidden.
                    LineOnly9Show1.Visibility = Visibility.Hidden;
                    LineOnly9Show2.Visibility = Visibility.Hidden;
                    LineOnly9Show3.Visibility = Visibility.Hidden;
                    LineOnly9Show4.Visibility = Visibility.Hidden;
                    LineOnly9Show5.Visibility = Visibility.Hidden;
                    LineOnly9Show6.Visibility = Visibility.Hidden;
                    LineOnly9Show7.Visibility = Visibility.Hidden;
                    LineOnly9Show8.Visibility = Visibility.Hidden;

                    TextOnly95Show1.Visibility = Visibility.Visible;
                    TextOnly95Show2.Visibility = Visibility.Visible;
                    TextOnly95Show3.Visibility = Visibility.Visible;
                    TextOnly95Show4.Visibility = Visibility.Visible;
                    LineOnly95Show1.Visibility = Visibility.Visible;
                    LineOnly95Show2.Visibility = Visibility.Visible;
                    LineOnly95Show3.Visibility = Visibility.Visible;
                    LineOnly95Show4.Visibility = Visibility.Visible;
                }
                else
                {
                    // More than five levels: both sets of ticks are shown.
                    LineOnly9Show1.Visibility = Visibility.Visible;
                    LineOnly9Show2.Visibility = Visibility.Visible;
                    LineOnly9Show3.Visibility = Visibility.Visible;
                    LineOnly9Show4.Visibility = Visibility.Visible;
                    LineOnly9Show5.Visibility = Visibility.Visible;
                    LineOnly9Show6.Visibility = Visibility.Visible;
                    LineOnly9Show7.Visibility = Visibility.Visible;
                    LineOnly9Show8.Visibility = Visibility.Visible;

                    TextOnly95Show1.Visibility = Visibility.Visible;
                    TextOnly95Show2.Visibility = Visibility.Visible;
                    TextOnly95Show3.Visibility = Visibility.Visible;
                    TextOnly95Show4.Visibility = Visibility.Visible;
                    LineOnly95Show1.Visibility = Visibility.Visible;
                    LineOnly95Show2.Visibility = Visibility.Visible;
                    LineOnly95Show3.Visibility = Visibility.Visible;
                    LineOnly95Show4.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// The default is a new PairwiseScale, so MatrixScale is not null at the start and the
        /// mouse handlers can call NumberOfScaleLevel and IsReciprocal on it.
        /// </summary>
        public static readonly DependencyProperty MatrixScaleProperty =
            DependencyProperty.Register("MatrixScale", typeof(PairwiseScale), typeof(ZPairwiseSlider),
            new FrameworkPropertyMetadata(new PairwiseScale(), new PropertyChangedCallback(MatrixScalePropertyChangedCallback)));


        /// <summary>
        /// Casts both values to PairwiseScale; the registered property type makes these casts hold.
        /// </summary>
        private static void MatrixScalePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is ZPairwiseSlider)
            {
                (sender as ZPairwiseSlider).OnMatrixScaleUpdated((PairwiseScale)arg.OldValue, (PairwiseScale)arg.NewValue);
            }
        }


        #region PairwiseScaleUpdatedEvent 事件

        /// <summary>
        /// Occurs after the matrix scale propertie updated!
        /// </summary>
        public static readonly RoutedEvent PairwiseScaleUpdatedEvent = EventManager.RegisterRoutedEvent(
            "MatrixScaleUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<PairwiseScale>), typeof(ZPairwiseSlider));

        /// <summary>
        /// Occurs after the matrix scale propertie updated!
        /// </summary>
        [Description("Occurs after the matrix scale propertie updated!")]
        public event RoutedPropertyChangedEventHandler<PairwiseScale> MatrixScaleUpdated
        {
            add { AddHandler(PairwiseScaleUpdatedEvent, value); }
            remove { RemoveHandler(PairwiseScaleUpdatedEvent, value); }
        }

        protected virtual void OnMatrixScaleUpdated(PairwiseScale oldValue, PairwiseScale newValue)
        {
            RoutedPropertyChangedEventArgs<PairwiseScale> args = new RoutedPropertyChangedEventArgs<PairwiseScale>(oldValue, newValue, PairwiseScaleUpdatedEvent);
            RaiseEvent(args);
        }

        #endregion // PairwiseScaleUpdatedEvent 事件

        #endregion // MatrixScale 通知属性

        
        #region ScaleChangedEvent 事件

        /// <summary>
        /// The event's payload is a boxed double: a judgement value, or -1 for "not applicable".
        /// </summary>
        public static readonly RoutedEvent ScaleChangedEvent = EventManager.RegisterRoutedEvent(
            "ScaleChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ZPairwiseSlider));

        public event RoutedPropertyChangedEventHandler<object> ScaleChanged
        {
            add { AddHandler(ScaleChangedEvent, value); }
            remove { RemoveHandler(ScaleChangedEvent, value); }
        }

        /// <summary>
        /// newValue must be a boxed double or the cast throws; every caller in this control passes
        /// a double literal or variable, with the same value for old and new.
        /// </summary>
        public void OnScaleChanged(object oldValue, object newValue)
        {
            double scale = (double)newValue;
            // Snapping happens only when the continuous-value box is explicitly unchecked (an
            // indeterminate null state keeps the raw value), and never for the -1 sentinel, which
            // is compared with a small tolerance because it is a double.
            if (CheckBoxIsContinuousDegreeValue.IsChecked == false && Math.Abs(scale + 1) > 0.00000001)
            {
                // The nearest level index is looked up from oldValue and mapped back to its level
                // value. This equals snapping the new value only because every caller passes the
                // same number twice.
                scale = MatrixScale.GetScaleLevelValueByIndex(MatrixScale.GetSimilarIndexByDoubleValue((double)oldValue));
            }
            // The possibly snapped value is sent as both old and new, so handlers cannot read the
            // previous position from this event.
            RoutedPropertyChangedEventArgs<object> args = new RoutedPropertyChangedEventArgs<object>(scale, scale, ScaleChangedEvent);
            RaiseEvent(args);
        }

        #endregion // ScaleChangedEvent 事件

        
        /// <summary>
        /// Constructor
        /// </summary>
        public ZPairwiseSlider()
        {
            // InitializeComponent must run first, because the named grids and rectangles below are
            // only created by it.
            InitializeComponent();            
                        
            // Start state: the upper grid's star row 0 takes all the space, so row 1, which holds
            // the upper bar, is zero high.
            RectUpper.Fill = new SolidColorBrush(Const.PairwiseLeftColor);
            (UpperGrid.RowDefinitions[0]).Height = new GridLength(1, GridUnitType.Star);
            (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);

            // The lower bar sits in LowerGrid row 0, which starts at zero height while row 1 fills
            // the rest.
            RectLower.Fill = new SolidColorBrush(Const.PairwiseRightColor);
            (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);

            RectMiddle.Fill = new SolidColorBrush(Const.PairwiseEqualsColor);
            (LowerGrid.RowDefinitions[1]).Height = new GridLength(1, GridUnitType.Star);
        }


        /// <summary>
        /// Maps the release point to a value in three zones: above the centre band, below it, or
        /// inside it.
        /// </summary>
        private void Rectangle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(RectAll);
            // 208 / 2 is integer division, so c is exactly 100: the bar's half-height in pixels,
            // with the centre line at Y = 100 in RectAll's coordinates.
            double c = 208 / 2 - 4;

            // Points within 4 pixels of the centre (96 < Y < 104) fall into the equal zone below,
            // which gives a dead band around "equal".
            if (p.Y <= c - 4)
            {
                // Distance above the centre; the upper bar is drawn this tall and the lower bar is
                // cleared so only one side shows.
                double y = c - p.Y;
                (UpperGrid.RowDefinitions[1]).Height = new GridLength(y, GridUnitType.Pixel);
                (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);

                int n = MatrixScale.NumberOfScaleLevel();

                double scale;
                if (MatrixScale.IsReciprocal)
                {
                    // Reciprocal scales map the distance linearly onto 1..n. Example: n = 9, Y =
                    // 50 gives y = 50 and a scale of 50/100 * 8 + 1 = 5; Y = 96 gives 1.32.
                    scale = y / c * (n - 1);
                    scale += 1;
                    // Values within 0.05 of the top level are pulled to n, so the very top of the
                    // bar reaches the maximum.
                    if (Math.Abs(scale - n) < 0.05)
                    {
                        scale = n;
                    }
                }
                else
                {
                    // Non-reciprocal scales map onto 0.5..1 instead. Example: y = 50 gives 0.75,
                    // and anything from y = 90 up snaps to 1.
                    scale = 0.5 + y / c * 0.5;
                    if (Math.Abs(scale - 1) < 0.05)
                    {
                        scale = 1;
                    }
                }
                OnScaleChanged(scale, scale);
            }
            else if (p.Y >= c + 4)
            {
                // Distance below the centre; from here on the lower bar is drawn and the upper one
                // cleared.
                double y = p.Y - c;
                (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
                (LowerGrid.RowDefinitions[0]).Height = new GridLength(y, GridUnitType.Pixel);

                int n = MatrixScale.NumberOfScaleLevel();

                double scale;
                if (MatrixScale.IsReciprocal)
                {
                    scale = y / c * (n - 1);
                    scale += 1;
                    if (Math.Abs(scale - n) < 0.05)
                    {
                        scale = n;
                    }
                    // The lower side gives the reciprocal of the upper-side mapping. Example: n =
                    // 9, Y = 150 gives y = 50, then 5, then 0.2.
                    scale = 1 / scale;
                    // Puts a floor of 1/n on the value, so it stays at or above 1/n even for
                    // points past the bottom of the bar.
                    if (scale < 1d / n)
                    {
                        scale = 1d / n;
                    }
                }
                else
                {
                    // Non-reciprocal lower side runs from 0.5 down to 0. Example: y = 50 gives
                    // 0.25, and y from 90 up snaps to 0.
                    scale = 0.5 - y / c * 0.5;
                    if (Math.Abs(scale - 0) < 0.05)
                    {
                        scale = 0;
                    }
                }
                OnScaleChanged(scale, scale);
            }
            else
            {
                (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
                (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);

                // In the dead band both bars are cleared and the neutral value is sent: 1 for
                // reciprocal scales, 0.5 otherwise.
                double equal = MatrixScale.IsReciprocal ? 1d : 0.5d;
                OnScaleChanged(equal, equal);
            }
        }
        

        /// <summary>
        /// Uses the same zone mapping as Rectangle_MouseUp, so the bars follow a drag; the two
        /// copies must be changed together or dragging and releasing will disagree.
        /// </summary>
        private void Rectangle_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button held are ignored, so plain hovering changes nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point p = e.GetPosition(RectAll);
                double c = 208 / 2 - 4;

                // Same 4-pixel dead band around the centre line at 100 as on release.
                if (p.Y <= c - 4)
                {
                    double y = c - p.Y;
                    (UpperGrid.RowDefinitions[1]).Height = new GridLength(y, GridUnitType.Pixel);
                    (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);

                    int n = MatrixScale.NumberOfScaleLevel();

                    double scale;
                    if (MatrixScale.IsReciprocal)
                    {
                        // Same linear 1..n mapping as on release, with the same snap to n.
                        scale = y / c * (n - 1);
                        scale += 1;
                        if (Math.Abs(scale - n) < 0.05)
                        {
                            scale = n;
                        }
                    }
                    else
                    {
                        // Non-reciprocal upper side, 0.5..1, snapping to 1 within 0.05.
                        scale = 0.5 + y / c * 0.5;
                        if (Math.Abs(scale - 1) < 0.05)
                        {
                            scale = 1;
                        }
                    }
                    OnScaleChanged(scale, scale);
                }
                else if (p.Y >= c + 4)
                {
                    double y = p.Y - c;
                    (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
                    (LowerGrid.RowDefinitions[0]).Height = new GridLength(y, GridUnitType.Pixel);

                    int n = MatrixScale.NumberOfScaleLevel();

                    double scale;
                    if (MatrixScale.IsReciprocal)
                    {
                        // Lower reciprocal side: 1..n, then the reciprocal, with a floor of 1/n.
                        scale = y / c * (n - 1);
                        scale += 1;
                        if (Math.Abs(scale - n) < 0.05)
                        {
                            scale = n;
                        }
                        scale = 1 / scale;
                        if (scale < 1d / n)
                        {
                            scale = 1d / n;
                        }
                    }
                    else
                    {
                        // Non-reciprocal lower side, 0.5 down to 0, snapping to 0.
                        scale = 0.5 - y / c * 0.5;
                        if (Math.Abs(scale - 0) < 0.05)
                        {
                            scale = 0;
                        }
                    }
                    OnScaleChanged(scale, scale);
                }
                else
                {
                    (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
                    (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);

                    // The dead band again sends the neutral value for the current scale type.
                    double equal = MatrixScale.IsReciprocal ? 1d : 0.5d;
                    OnScaleChanged(equal, equal);
                }
            }
        }


        /// <summary>
        /// Clears both bars and sends the -1 "not applicable" value.
        /// </summary>
        private void ButtonNa_Click(object sender, RoutedEventArgs e)
        {
            (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
            (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);
            // -1 skips snapping in OnScaleChanged and reaches ScaleChanged unchanged.
            OnScaleChanged(-1d, -1d);
        }


        /// <summary>
        /// A click on the upper label fills the upper bar to its full 100 pixels and selects the
        /// strongest upper value.
        /// </summary>
        private void TextElementLeft_MouseUp(object sender, MouseButtonEventArgs e)
        {
            double c = 208 / 2 - 4;
            (UpperGrid.RowDefinitions[1]).Height = new GridLength(c, GridUnitType.Pixel);
            (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);

            if (MatrixScale.IsReciprocal)
            {
                // The level count is read into a double on purpose, because OnScaleChanged unboxes
                // its argument as a double and would throw on a boxed int.
                double scale = MatrixScale.NumberOfScaleLevel();
                OnScaleChanged(scale, scale);
                return;
            }

            // For non-reciprocal scales the upper end is 1.
            OnScaleChanged(1d, 1d);
        }

        /// <summary>
        /// A click on the lower label is the mirror case: the lower bar is filled and the weakest
        /// value is selected.
        /// </summary>
        private void TextElementTop_MouseUp(object sender, MouseButtonEventArgs e)
        {
            int n = MatrixScale.NumberOfScaleLevel();           
            double c = 208 / 2 - 4;
            (LowerGrid.RowDefinitions[0]).Height = new GridLength(c, GridUnitType.Pixel);
            (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
            if (MatrixScale.IsReciprocal)
            {
                // 1/n is the reciprocal end of the scale, for example 1/9 for nine levels;
                // non-reciprocal scales get 0 below.
                double scale = 1d / n;
                OnScaleChanged(scale, scale);
                return;
            }

            OnScaleChanged(0d, 0d);
        }


        /// <summary>
        /// 设置元素选择的标准度值
        /// </summary>
        /// <param name="val">标准度值</param>
        public void SetValue(double val)
        {
            // Sets the bars from an outside value and raises no event, so restoring a stored
            // judgement does not echo back as ScaleChanged. It is the inverse of the mouse
            // mapping: with n = 9, SetValue(5) draws a 50-pixel upper bar, the same height a click
            // 50 pixels above the centre would turn into 5.
            double c = 208;
            // cc is the 100-pixel half-height used by the mouse handlers; c, the full 208, is only
            // used as the cap on bar height.
            double cc = c / 2 - 4;
            // The level count sets the reciprocal mapping: level n reaches the full half-height.
            int scaleAll = MatrixScale.NumberOfScaleLevel();

            if (MatrixScale.IsReciprocal)
            {
                // val < 0 或 val == 1
                if (val < 0 || Math.Abs(val - 1) < 0.00001)
                {
                    (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
                    (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);
                }
                // val > 1
                else if (val > 1)
                {
                    // (val - 1) / (n - 1) of the half-height. Example: n = 9, val = 5 gives 4/8 *
                    // 100 = 50 pixels.
                    double tempRound = (val - 1) / (scaleAll - 1d) * cc;
                    // The cap is 208, not 100, so values above n draw bars longer than the
                    // half-height, up to 208 pixels.
                    if (tempRound > c)
                    {
                        tempRound = c;
                    }
                    (UpperGrid.RowDefinitions[1]).Height = new GridLength(tempRound, GridUnitType.Pixel);
                    (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);
                }
                // val < 1
                else
                {
                    // Values below 1 are inverted first. Example: n = 9, val = 0.2 gives 1/0.2 = 5
                    // and a 50-pixel lower bar. An exact 0 gives infinity here, which the cap
                    // below turns into 208.
                    double tempRound = ((1 / val) - 1) / (scaleAll - 1d) * cc;
                    if (tempRound > c)
                    {
                        tempRound = c;
                    }
                    (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
                    (LowerGrid.RowDefinitions[0]).Height = new GridLength(tempRound, GridUnitType.Pixel);
                }
            }
            else
            {
                // val < 0 或 val == 0.5
                if (val < 0 || Math.Abs(val - 0.5) < 0.00001)
                {
                    (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
                    (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);
                }
                // val > 0.5
                else if (val > 0.5)
                {
                    // Linear from 0.5: val = 0.75 gives 2 * 0.25 * 100 = 50 pixels on the upper
                    // side, and 1 fills the half-height.
                    double deltaY = 2 * (val - 0.5) * cc;
                    if (deltaY > c)
                    {
                        deltaY = c;
                    }
                    (UpperGrid.RowDefinitions[1]).Height = new GridLength(deltaY, GridUnitType.Pixel);
                    (LowerGrid.RowDefinitions[0]).Height = new GridLength(0, GridUnitType.Pixel);
                }
                // val < 0.5
                else
                {
                    // Mirror of the upper case: val = 0.25 gives 50 pixels on the lower side, and
                    // 0 gives the full 100.
                    double deltaY = 2 * (0.5 - val) * cc;
                    if (deltaY > c)
                    {
                        deltaY = c;
                    }
                    (UpperGrid.RowDefinitions[1]).Height = new GridLength(0, GridUnitType.Pixel);
                    (LowerGrid.RowDefinitions[0]).Height = new GridLength(deltaY, GridUnitType.Pixel);
                }
            }
        }
    }
}
