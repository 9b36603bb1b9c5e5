/*
 * Defines a clickable scale cell for pairwise comparison: a rectangle with a text block on top.
 * Its three dependency properties (Text, InnerFontSize, BackgroundColor) each pair with a bubbling
 * routed event. When one of these properties changes, its static callback calls the instance's
 * On...Updated method, which raises the matching event so ancestors can react. A mouse-up on
 * either the rectangle or the text raises ScaleClicked, so a parent can listen for clicks on many
 * cells at once.
 */
namespace yaanp.Controls
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for PairwiseScaleItemCtrl.xaml
    /// </summary>
    public partial class PairwiseScaleItemCtrl : UserControl
    {
        /// <summary>
        /// Defaults to an empty string. WPF calls the callback only when the stored value really
        /// changes, so setting the same text twice raises TextUpdated once.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty
            .Register("Text", typeof(string), typeof(PairwiseScaleItemCtrl), new FrameworkPropertyMetadata(
                "",
                new PropertyChangedCallback(TextPropertyChangedCallback)));
        /// <summary>
        /// Get or set the text.
        /// </summary>
        [Category("Common Properties")]
        [Description("Get or set the text.")]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            // TextMain is updated only when the value is set through this wrapper. XAML, bindings
            // and styles call SetValue directly and skip the TextMain.Text line below.
            set
            {
                // SetValue runs the change callback, and so raises TextUpdated, before
                // TextMain.Text is assigned. Handlers therefore still see the old text in the
                // child text block.
                SetValue(TextProperty, value);
                TextMain.Text = value;
            }
        }
        static void TextPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            // Both values are cast with (string), so a null old or new text passes through as null
            // rather than failing.
            if (sender != null && sender is PairwiseScaleItemCtrl)
            {
                (sender as PairwiseScaleItemCtrl).OnTextUpdated((string)arg.OldValue, (string)arg.NewValue);
            }
        }
        /// <summary>
        /// Bubbling lets an ancestor handle this from any number of cells with one handler, and
        /// RoutedPropertyChangedEventArgs carries both the old and the new text.
        /// </summary>
        public static readonly RoutedEvent TextUpdatedEvent = EventManager.RegisterRoutedEvent("TextUpdated",
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(PairwiseScaleItemCtrl));
        /// <summary>
        /// Occurs after the text propertie updated!
        /// </summary>
        [Description("Occurs after the text propertie updated!")]
        public event RoutedPropertyChangedEventHandler<string> TextUpdated
        {
            add { AddHandler(TextUpdatedEvent, value); }
            remove { RemoveHandler(TextUpdatedEvent, value); }
        }
        protected virtual void OnTextUpdated(string oldValue, string newValue)
        {
            RoutedPropertyChangedEventArgs<string> arg = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue, TextUpdatedEvent);
            RaiseEvent(arg);
        }
        /// <summary>
        /// Defaults to 12.0 device-independent units and applies only to the inner text block, not
        /// to the control's own FontSize.
        /// </summary>
        public static readonly DependencyProperty InnerFontSizeProperty = DependencyProperty
            .Register("InnerFontSize", typeof(double), typeof(PairwiseScaleItemCtrl), new FrameworkPropertyMetadata(
                12.0,
                new PropertyChangedCallback(InnerFontSizePropertyChangedCallback)));
        /// <summary>
        /// Get or set the InnerFontSize.
        /// </summary>
        [Category("Common Properties")]
        [Description("Get or set the InnerFontSize.")]
        public double InnerFontSize
        {
            get { return (double)GetValue(InnerFontSizeProperty); }
            set
            {
                SetValue(InnerFontSizeProperty, value);
                // As with Text, only this wrapper copies the size to TextMain. A size set from
                // XAML or a binding is stored and raises the event but does not reach the text
                // block here.
                TextMain.FontSize = value;
            }
        }
        static void InnerFontSizePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is PairwiseScaleItemCtrl)
            {
                (sender as PairwiseScaleItemCtrl).OnInnerFontSizeUpdated((double)arg.OldValue, (double)arg.NewValue);
            }
        }
        public static readonly RoutedEvent InnerFontSizeUpdatedEvent = EventManager.RegisterRoutedEvent("InnerFontSizeUpdated",
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(PairwiseScaleItemCtrl));
        /// <summary>
        /// Occurs after the InnerFontSize propertie updated!
        /// </summary>
        [Description("Occurs after the InnerFontSize propertie updated!")]
        public event RoutedPropertyChangedEventHandler<double> InnerFontSizeUpdated
        {
            add { AddHandler(InnerFontSizeUpdatedEvent, value); }
            remove { RemoveHandler(InnerFontSizeUpdatedEvent, value); }
        }
        protected virtual void OnInnerFontSizeUpdated(double oldValue, double newValue)
        {
            RoutedPropertyChangedEventArgs<double> arg = new RoutedPropertyChangedEventArgs<double>(oldValue, newValue, InnerFontSizeUpdatedEvent);
            RaiseEvent(arg);
        }
        /// <summary>
        /// The default comes from Const.PairwiseNormalColor. Color is a struct, so the (Color)
        /// casts in the callback never see null.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty
            .Register("BackgroundColor", typeof(Color), typeof(PairwiseScaleItemCtrl), new FrameworkPropertyMetadata(
                Const.PairwiseNormalColor,
                new PropertyChangedCallback(BackgroundColorPropertyChangedCallback)));
        /// <summary>
        /// Get or set the BackgroundColor.
        /// </summary>
        [Category("Common Properties")]
        [Description("Get or set the BackgroundColor.")]
        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set
            {
                SetValue(BackgroundColorProperty, value);
                // A new SolidColorBrush is built on every set from this wrapper, because the
                // property holds a Color and the rectangle's Fill needs a Brush.
                RectangleMain.Fill = new SolidColorBrush(value);
            }
        }
        static void BackgroundColorPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is PairwiseScaleItemCtrl)
            {
                (sender as PairwiseScaleItemCtrl).OnBackgroundColorUpdated((Color)arg.OldValue, (Color)arg.NewValue);
            }
        }
        public static readonly RoutedEvent BackgroundColorUpdatedEvent = EventManager.RegisterRoutedEvent("BackgroundColorUpdated",
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color>), typeof(PairwiseScaleItemCtrl));
        /// <summary>
        /// Occurs after the BackgroundColor propertie updated!
        /// </summary>
        [Description("Occurs after the BackgroundColor propertie updated!")]
        public event RoutedPropertyChangedEventHandler<Color> BackgroundColorUpdated
        {
            add { AddHandler(BackgroundColorUpdatedEvent, value); }
            remove { RemoveHandler(BackgroundColorUpdatedEvent, value); }
        }
        protected virtual void OnBackgroundColorUpdated(Color oldValue, Color newValue)
        {
            RoutedPropertyChangedEventArgs<Color> arg = new RoutedPropertyChangedEventArgs<Color>(oldValue, newValue, BackgroundColorUpdatedEvent);
            RaiseEvent(arg);
        }
        /// <summary>
        /// Uses the property-changed handler type, but the control passes null for both old and new
        /// values, so handlers learn only that this cell was clicked, via the event source.
        /// </summary>
        public static readonly RoutedEvent ScaleClickedEvent = EventManager.RegisterRoutedEvent("ScaleClicked",
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(PairwiseScaleItemCtrl));
        public event RoutedPropertyChangedEventHandler<object> ScaleClicked
        {
            add { AddHandler(ScaleClickedEvent, value); }
            remove { RemoveHandler(ScaleClickedEvent, value); }
        }
        /// <summary>
        /// Public, so other code can raise ScaleClicked on a cell without a real mouse click.
        /// </summary>
        public void OnScaleClicked(object oldValue, object newValue)
        {
            var args = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, PairwiseScaleItemCtrl.ScaleClickedEvent);
            this.RaiseEvent(args);
        }
        public PairwiseScaleItemCtrl()
        {
            // Loads the XAML and assigns TextMain and RectangleMain, which the property setters
            // and mouse handlers need.
            InitializeComponent();
        }
        /// <summary>
        /// MouseUp fires for any mouse button, so a right or middle click also counts as a scale
        /// click.
        /// </summary>
        private void RectangleMain_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnScaleClicked(null, null);
        }
        /// <summary>
        /// The text handler raises the same event, so a click counts whether it lands on the text
        /// or on the rectangle.
        /// </summary>
        private void TextMain_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnScaleClicked(null, null);
        }
    }
}
