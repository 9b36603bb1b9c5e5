/*
 * A WPF user control that draws one cell from two rectangles (RectangleMain, RectangleBottom) and
 * a text element (TextMain). Four dependency properties hold the cell's state: two fill colors, a
 * text color and the text. Each property's change callback first raises a bubbling routed event
 * carrying the old and new values, then repaints the matching element. Each CLR setter also
 * repaints after SetValue. A mouse-up on any of the three elements raises the bubbling CellClicked
 * event with null values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.ComponentModel;
using Telerik.Windows.Controls;

namespace yaanp.Controls
{
    /// <summary>
    /// Interaction logic for MatrixCellCtrl.xaml
    /// </summary>
    public partial class MatrixCellCtrl : UserControl
    {
        #region Properties

        /// <summary>
        /// The default is White, but WPF does not run the change callback for a default value.
        /// RectangleMain therefore keeps whatever fill the markup gives it until this property is
        /// first set to a different color.
        /// </summary>
        public static readonly DependencyProperty UpperBackgroundColorProperty =
                                                   DependencyProperty.Register(
                                                   "UpperBackgroundColor", typeof(Color), typeof(MatrixCellCtrl),
                                                   new FrameworkPropertyMetadata(Colors.White, UpperBackgroundColorPropertyChangedCallback));


        /// <summary>
        /// CLR wrapper for UpperBackgroundColorProperty. Code that sets the property from C# goes
        /// through here.
        /// </summary>
        [Category("Common Properties")]
        [Description("Get or set the UpperBackgroundColor.")]
        public Color UpperBackgroundColor
        {
            get { return (Color)GetValue(UpperBackgroundColorProperty); }
            // WPF bindings, XAML and direct SetValue calls skip this CLR setter; the change
            // callback paints the brush for them.
            set
            {
                SetValue(UpperBackgroundColorProperty, value);
                // When the value really changes, the callback has already painted RectangleMain,
                // so this line creates a second brush of the same color. When the value is equal
                // to the current one, WPF skips the callback and the event, and this is the only
                // repaint.
                RectangleMain.Fill = new SolidColorBrush(value);
            }
        }

        /* ----------------------------------------------------------------------------
         * Dependency Property's PropertyChaged Callback  
         * ----------------------------------------------------------------------------*/
        private static void UpperBackgroundColorPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {

            // WPF only calls this callback for MatrixCellCtrl instances, the registered owner. The
            // checks just guard the casts below.
            if (sender != null)
            {
                if (sender is MatrixCellCtrl)
                {
                    (sender as MatrixCellCtrl).OnUpperBackgroundColorUpdated((Color)arg.OldValue, (Color)arg.NewValue);
                    (sender as MatrixCellCtrl).RectangleMain.Fill = new SolidColorBrush((Color)arg.NewValue);
                }
            }
        }

        /// <summary>
        /// With bubble routing, a handler attached to any ancestor element receives this event
        /// after the cell itself, unless an earlier handler marks it handled.
        /// </summary>
        public static readonly RoutedEvent UpperBackgroundColorUpdatedEvent =
                       EventManager.RegisterRoutedEvent("UpperBackgroundColorUpdated", RoutingStrategy.Bubble,
                       typeof(RoutedPropertyChangedEventHandler<Color>), typeof(MatrixCellCtrl));

        /// <summary>
        /// Occurs after the UpperBackgroundColor propertie updated!
        /// </summary>
        [Description("Occurs after the UpperBackgroundColor propertie updated!")]
        public event RoutedPropertyChangedEventHandler<Color> UpperBackgroundColorUpdated
        {
            // Handlers are stored in the element's routed-event table rather than in a delegate
            // field, which is why add and remove go through AddHandler and RemoveHandler.
            add { this.AddHandler(UpperBackgroundColorUpdatedEvent, value); }
            remove { this.RemoveHandler(UpperBackgroundColorUpdatedEvent, value); }
        }

        /// <summary>
        /// Called from the change callback before the fill is repainted. Handlers therefore still
        /// see the old brush on RectangleMain. A subclass override that skips the base call
        /// suppresses the event.
        /// </summary>
        protected virtual void OnUpperBackgroundColorUpdated(Color oldValue, Color newValue)
        {
            RoutedPropertyChangedEventArgs<Color> args = new RoutedPropertyChangedEventArgs<Color>(oldValue, newValue, UpperBackgroundColorUpdatedEvent);
            this.RaiseEvent(args);
        }




        /// <summary>
        /// Same scheme as UpperBackgroundColor, but it paints RectangleBottom. The default is
        /// White, and the callback does not run until the value differs from it.
        /// </summary>
        public static readonly DependencyProperty LowerBackgroundColorProperty =
                                                   DependencyProperty.Register(
                                                   "LowerBackgroundColor", typeof(Color), typeof(MatrixCellCtrl),
                                                   new FrameworkPropertyMetadata(Colors.White, LowerBackgroundColorPropertyChangedCallback));


        [Category("Common Properties")]
        [Description("Get or set the LowerBackgroundColor.")]
        public Color LowerBackgroundColor
        {
            get { return (Color)GetValue(LowerBackgroundColorProperty); }
            set
            {
                SetValue(LowerBackgroundColorProperty, value);
               // After a real change this repeats the callback's repaint. For an unchanged value
               // it is the only repaint.
               RectangleBottom.Fill = new SolidColorBrush(value);
            }
        }

        /* ----------------------------------------------------------------------------
         * Dependency Property's PropertyChaged Callback  
         * ----------------------------------------------------------------------------*/
        private static void LowerBackgroundColorPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
           
            // Same guard as the upper color callback. The event is raised before RectangleBottom
            // is repainted.
            if (sender != null)
            {
                if (sender is MatrixCellCtrl)
                {
                    (sender as MatrixCellCtrl).OnLowerBackgroundColorUpdated((Color)arg.OldValue, (Color)arg.NewValue);
                    (sender as MatrixCellCtrl).RectangleBottom.Fill = new SolidColorBrush((Color)arg.NewValue);
                }
            }
        }

        public static readonly RoutedEvent LowerBackgroundColorUpdatedEvent =
                       EventManager.RegisterRoutedEvent("LowerBackgroundColorUpdated", RoutingStrategy.Bubble,
                       typeof(RoutedPropertyChangedEventHandler<Color>), typeof(MatrixCellCtrl));

        /// <summary>
        /// Occurs after the LowerBackgroundColor propertie updated!
        /// </summary>
        [Description("Occurs after the LowerBackgroundColor propertie updated!")]
        public event RoutedPropertyChangedEventHandler<Color> LowerBackgroundColorUpdated
        {
            add { this.AddHandler(LowerBackgroundColorUpdatedEvent, value); }
            remove { this.RemoveHandler(LowerBackgroundColorUpdatedEvent, value); }
        }

        /// <summary>
        /// Raises LowerBackgroundColorUpdated with the old and new colors. It is reached only when
        /// the value actually changed.
        /// </summary>
        protected virtual void OnLowerBackgroundColorUpdated(Color oldValue, Color newValue)
        {
            RoutedPropertyChangedEventArgs<Color> args = new RoutedPropertyChangedEventArgs<Color>(oldValue, newValue, LowerBackgroundColorUpdatedEvent);
            this.RaiseEvent(args);
        }



        /// <summary>
        /// The White default is never applied to TextMain on its own. Until TextColor is set to
        /// another color, TextMain keeps the foreground from the markup.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty =
                                                   DependencyProperty.Register(
                                                   "TextColor", typeof(Color), typeof(MatrixCellCtrl),
                                                   new FrameworkPropertyMetadata(Colors.White, TextColorPropertyChangedCallback));


        [Category("Common Properties")]
        [Description("Get or set the TextColor.")]
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set
            {
                SetValue(TextColorProperty, value);
                // Setting the foreground on TextMain directly overrides any inherited or styled
                // foreground for that element.
                TextMain.Foreground = new SolidColorBrush(value);
            }
        }

        /* ----------------------------------------------------------------------------
         * Dependency Property's PropertyChaged Callback  
         * ----------------------------------------------------------------------------*/
        private static void TextColorPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {

            if (sender != null)
            {
                // Raises TextColorUpdated first, then repaints TextMain, so handlers see the
                // previous foreground.
                if (sender is MatrixCellCtrl)
                {
                    (sender as MatrixCellCtrl).OnTextColorUpdated((Color)arg.OldValue, (Color)arg.NewValue);
                    (sender as MatrixCellCtrl).TextMain.Foreground = new SolidColorBrush((Color)arg.NewValue);
                }
            }
        }

        public static readonly RoutedEvent TextColorUpdatedEvent =
                       EventManager.RegisterRoutedEvent("TextColorUpdated", RoutingStrategy.Bubble,
                       typeof(RoutedPropertyChangedEventHandler<Color>), typeof(MatrixCellCtrl));

        /// <summary>
        /// Occurs after the TextColor propertie updated!
        /// </summary>
        [Description("Occurs after the TextColor propertie updated!")]
        public event RoutedPropertyChangedEventHandler<Color> TextColorUpdated
        {
            add { this.AddHandler(TextColorUpdatedEvent, value); }
            remove { this.RemoveHandler(TextColorUpdatedEvent, value); }
        }

        protected virtual void OnTextColorUpdated(Color oldValue, Color newValue)
        {
            RoutedPropertyChangedEventArgs<Color> args = new RoutedPropertyChangedEventArgs<Color>(oldValue, newValue, TextColorUpdatedEvent);
            this.RaiseEvent(args);
        }

        /// <summary>
        /// The default is the empty string. An explicit null is allowed, and it is cast and passed
        /// through unchanged to TextMain and the three tooltips.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
                                                   DependencyProperty.Register(
                                                   "Text", typeof(string), typeof(MatrixCellCtrl),
                                                   new FrameworkPropertyMetadata("", TextPropertyChangedCallback));


        [Category("Common Properties")]
        [Description("Get or set the text.")]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                // The change callback also copies the value into TextMain and the tooltips; the event
                // fires first.
                SetValue(TextProperty, value);
                // These four assignments mirror the callback's copying. When the new text equals
                // the current one, they are the only updates, because WPF skips the callback for
                // an unchanged value.
                TextMain.Text = value;
                TextMain.ToolTip = value;
                RectangleMain.ToolTip = value;
                RectangleBottom.ToolTip = value;
            }
        }

        /* ----------------------------------------------------------------------------
         * Dependency Property's PropertyChaged Callback  
         * ----------------------------------------------------------------------------*/
        private static void TextPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {

            if (sender != null)
            {
                if (sender is MatrixCellCtrl)
                {
                    (sender as MatrixCellCtrl).OnTextUpdated((string)arg.OldValue, (string)arg.NewValue);
                    // One text value feeds TextMain and the tooltips of all three elements. The
                    // full text is therefore visible on hover wherever the pointer is over the
                    // cell.
                    MatrixCellCtrl cell = sender as MatrixCellCtrl;
                    string text = (string)arg.NewValue;
                    cell.TextMain.Text = text;
                    cell.TextMain.ToolTip = text;
                    cell.RectangleMain.ToolTip = text;
                    cell.RectangleBottom.ToolTip = text;
                }
            }
        }

        /// <summary>
        /// Bubbling event for Text changes, carrying strings. It fires only when the stored value
        /// changes.
        /// </summary>
        public static readonly RoutedEvent TextUpdatedEvent =
                       EventManager.RegisterRoutedEvent("TextUpdated", RoutingStrategy.Bubble,
                       typeof(RoutedPropertyChangedEventHandler<string>), typeof(MatrixCellCtrl));

        /// <summary>
        /// Occurs after the text propertie updated!
        /// </summary>
        [Description("Occurs after the text propertie updated!")]
        public event RoutedPropertyChangedEventHandler<string> TextUpdated
        {
            add { this.AddHandler(TextUpdatedEvent, value); }
            remove { this.RemoveHandler(TextUpdatedEvent, value); }
        }

        protected virtual void OnTextUpdated(string oldValue, string newValue)
        {
            RoutedPropertyChangedEventArgs<string> args = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue, TextUpdatedEvent);
            this.RaiseEvent(args);
        }



        /// <summary>
        /// Uses RoutedPropertyChangedEventArgs&lt;object&gt; without a real old or new value. The
        /// mouse handlers in this class pass null for both.
        /// </summary>
        public static readonly RoutedEvent CellClickedEvent =
                       EventManager.RegisterRoutedEvent("CellClicked", RoutingStrategy.Bubble,
                       typeof(RoutedPropertyChangedEventHandler<object>), typeof(MatrixCellCtrl));

       

        public event RoutedPropertyChangedEventHandler<object> CellClicked
        {
            add { this.AddHandler(CellClickedEvent, value); }
            remove { this.RemoveHandler(CellClickedEvent, value); }
        }

        /// <summary>
        /// Public so that other code can raise CellClicked too, with any payload in the two values.
        /// Handlers cannot tell those calls from a mouse click except by the values.
        /// </summary>
        public void OnCellClicked(object oldValue, object newValue)
        {
            RoutedPropertyChangedEventArgs<object> args = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, CellClickedEvent);
            this.RaiseEvent(args);
        }
        #endregion



        #region Constructors
        /// <summary>
        /// RectangleMain, RectangleBottom and TextMain are assigned by InitializeComponent. Every
        /// setter and callback above dereferences them, so a property change before this returns
        /// would throw NullReferenceException.
        /// </summary>
        public MatrixCellCtrl()
        {
            InitializeComponent();
        }
        #endregion


        /// <summary>
        /// e.ChangedButton is not checked, so releasing any mouse button raises CellClicked.
        /// MouseUp also fires when the press started elsewhere. e.Handled stays false, so the
        /// MouseUp itself keeps bubbling.
        /// </summary>
        private void RectangleMain_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnCellClicked(null, null);
        }

        /// <summary>
        /// Same behavior as RectangleMain_MouseUp, so a release over the text also counts as a cell
        /// click.
        /// </summary>
        private void TextMain_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnCellClicked(null, null);
        }

        /// <summary>
        /// Gives the bottom rectangle the same click behavior. A click anywhere on the three
        /// elements raises CellClicked once for the element that received the release.
        /// </summary>
        private void RectangleBottom_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnCellClicked(null, null);
        }
    }
}
