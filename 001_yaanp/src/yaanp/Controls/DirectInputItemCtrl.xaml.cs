/*
 * A numeric field with a name label: it shows a formatted number as text and, when clicked or
 * activated, swaps that text for a Telerik numeric editor, then swaps back on commit or cancel.
 * ElementId, TextName and Value are dependency properties whose change callbacks raise matching
 * bubbling routed events. BeginEdit is raised whenever the editor opens. EndEdit is raised when
 * Return, Tab, focus loss or EndEditManual closes it. The displayed TextElementValue text is the
 * committed value: every edit path parses its old value back from that text and writes the new
 * value into it on commit.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using Common.Utilities;
using Telerik.Windows.Controls;

namespace yaanp.Controls
{
    /// <summary>
    /// 直接输入的控件.
    /// </summary>
    public partial class DirectInputItemCtrl : UserControl
    {
        #region Dependecny Properties

        #region Element Id

        /// <summary>
        /// Default is an empty string; the change callback runs only when the stored value actually
        /// changes, so assigning the same ID twice raises ElementIdUpdated once.
        /// </summary>
        public static readonly DependencyProperty ElementIdProperty =
            DependencyProperty.Register("ElementId", typeof (string), typeof (DirectInputItemCtrl),
                                        new FrameworkPropertyMetadata(@"",
                                                                      ElementIdPropertyChangedCallback));

        [Description("Occurs after the text propertie updated!")]
        public event RoutedPropertyChangedEventHandler<string> ElementIdUpdated
        {
            add { AddHandler(ElementIdUpdatedEvent, value); }
            remove { RemoveHandler(ElementIdUpdatedEvent, value); }
        }

        public static readonly RoutedEvent ElementIdUpdatedEvent =
            EventManager.RegisterRoutedEvent(@"ElementIdUpdated", RoutingStrategy.Bubble,
                                            typeof(RoutedPropertyChangedEventHandler<string>), typeof(DirectInputItemCtrl));
        

        protected virtual void OnElementIdUpdated(string oldValue, string newValue)
        {
            var args = new RoutedPropertyChangedEventArgs<String>(oldValue, newValue, ElementIdUpdatedEvent);
            RaiseEvent(args);
        }

        [Description("Get or set the element ID."), Category("Common Properties")]
        public string ElementId
        {
            get { return (string)GetValue(ElementIdProperty); }
            // Only assignments through this wrapper update the text block; a binding or a direct
            // SetValue on ElementIdProperty changes the stored value and raises the event but
            // leaves the display as it was. The ID is written into TextElementName, the same block
            // TextName uses, so whichever setter runs last decides what is shown.
            set
            {
                SetValue(ElementIdProperty, value);
                TextElementName.Text = value;
            }
        }

        private static void ElementIdPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender is DirectInputItemCtrl)
            {
                (sender as DirectInputItemCtrl).OnElementIdUpdated((string)arg.OldValue, (string)arg.NewValue);
            }
        }

        #endregion

        #region Text Name

        public static readonly DependencyProperty TextNameProperty =
            DependencyProperty.Register("TextName", typeof (string), typeof (DirectInputItemCtrl),
                                        new FrameworkPropertyMetadata(@"",
                                                                      TextNamePropertyChangedCallback));

        [Description("Occurs after the text propertie updated!")]
        public event RoutedPropertyChangedEventHandler<string> TextNameUpdated
        {
            add { AddHandler(TextNameUpdatedEvent, value); }
            remove { RemoveHandler(TextNameUpdatedEvent, value); }
        }

        public static readonly RoutedEvent TextNameUpdatedEvent =
            EventManager.RegisterRoutedEvent(@"TextNameUpdated", RoutingStrategy.Bubble,
                                            typeof(RoutedPropertyChangedEventHandler<string>), typeof(DirectInputItemCtrl));
        

        protected virtual void OnTextNameUpdated(string oldValue, string newValue)
        {
            var args = new RoutedPropertyChangedEventArgs<String>(oldValue, newValue, TextNameUpdatedEvent);
            RaiseEvent(args);
        }

        [Description("Get or set the name text."), Category("Common Properties")]
        public string TextName
        {
            get { return (string)GetValue(TextNameProperty); }
            // The full untrimmed value is stored and used as the tooltip, while the label shows a
            // trimmed copy that is cut to fit. When the measured width exceeds 336, the character
            // count is scaled by 313/width, leaving room for the "..." suffix. Example: 50
            // characters measuring 420 give (int)(50 × 313 / 420) = 37 characters plus "...".
            set
            {
                SetValue(TextNameProperty, value); 
                string displaySting = value.Trim();
                var size = TextUtilities.MeasureString(displaySting, TextElementName);
                if (size.Width > 336)
                {
                    int maxLength = (int)(displaySting.Length * (313.0 / size.Width));
                    displaySting = displaySting.Substring(0, maxLength);
                    displaySting += "...";
                }
                TextElementName.Text = displaySting;
                TextElementName.ToolTip = value;
            }
        }

        private static void TextNamePropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender is DirectInputItemCtrl)
            {
                (sender as DirectInputItemCtrl).OnTextNameUpdated((string) arg.OldValue, (string) arg.NewValue);
            }
        }

        #endregion  

        #region Text Value
        
        /// <summary>
        /// Registered under the name "Value", matching the CLR property rather than the field name,
        /// with a default of 0.0.
        /// </summary>
        public static readonly DependencyProperty TextValueProperty =
            DependencyProperty.Register("Value", typeof (double), typeof (DirectInputItemCtrl),
                                        new FrameworkPropertyMetadata((double)0.0,
                                                                      TextValuePropertyChangedCallback));

        [Description("Occurs after the value propertie updated!")]
        public event RoutedPropertyChangedEventHandler<double> TextValueUpdated
        {
            add { AddHandler(TextValueUpdatedEvent, value); }
            remove { RemoveHandler(TextValueUpdatedEvent, value); }
        }

        /// <summary>
        /// The routed event is registered as "ValueUpdated", so XAML handlers must use that name
        /// and not TextValueUpdated.
        /// </summary>
        public static readonly RoutedEvent TextValueUpdatedEvent =
            EventManager.RegisterRoutedEvent(@"ValueUpdated", RoutingStrategy.Bubble,
                                            typeof(RoutedPropertyChangedEventHandler<double>), typeof(DirectInputItemCtrl));
        

        protected virtual void OnTextValueUpdated(double oldValue, double newValue)
        {
            var args = new RoutedPropertyChangedEventArgs<double>(oldValue, newValue, TextValueUpdatedEvent);
            RaiseEvent(args);
        }

        [Description("Get or set the value."), Category("Common Properties")]
        public double Value
        {
            get { return (double)GetValue(TextValueProperty); }
            set
            {
                SetValue(TextValueProperty, value); 
                NumericValue.Value = value;
                TextElementValue.Text = value.ToString(StringDefines.StringFormat);
            }
        }

        private static void TextValuePropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender is DirectInputItemCtrl)
            {
                (sender as DirectInputItemCtrl).OnTextValueUpdated((double) arg.OldValue, (double) arg.NewValue);
            }
        }

        #endregion  

        #endregion

        #region Router Propertie

        /// <summary>
        /// Raised with old and new both set to the current value, boxed as object.
        /// </summary>
        public static readonly RoutedEvent BeginEditEvent =
            EventManager.RegisterRoutedEvent(@"BeginEdit", RoutingStrategy.Bubble,
                                             typeof(RoutedPropertyChangedEventHandler<object>), typeof(DirectInputItemCtrl));

        public event RoutedPropertyChangedEventHandler<object> BeginEdit
        {
            add { AddHandler(BeginEditEvent, value); }
            remove { RemoveHandler(BeginEditEvent, value); }
        }

        public void OnBeginEdit(object oldValue,object newValue)
        {
            var args = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, BeginEditEvent);
            RaiseEvent(args);
        }

        /// <summary>
        /// Carries the value before and after the edit, as boxed doubles. Listeners cannot rely on
        /// the two differing: only the focus-loss path filters out unchanged values.
        /// </summary>
        public static readonly RoutedEvent EndEditEvent =
            EventManager.RegisterRoutedEvent(@"EndEdit", RoutingStrategy.Bubble,
                                             typeof(RoutedPropertyChangedEventHandler<object>), typeof(DirectInputItemCtrl));

        public event RoutedPropertyChangedEventHandler<object> EndEdit
        {
            add { AddHandler(EndEditEvent, value); }
            remove { RemoveHandler(EndEditEvent, value); }
        }

        public void OnEndEdit(object oldValue, object newValue)
        {
            var args = new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, EndEditEvent);
            RaiseEvent(args);
        }

        #endregion

        #region Constructor

        public DirectInputItemCtrl()
        {
            InitializeComponent();
        }

        #endregion

        #region Event

        /// <summary>
        /// Set by Escape so that the LostFocus which follows a cancel skips the commit; LostFocus
        /// clears it again.
        /// </summary>
        bool _isEscCausedLostFocus = false;

        /// <summary>
        /// Return and Tab commit the editor's Value, falling back to the old value when it is null,
        /// and raise EndEdit even if nothing changed. Tab is marked handled after the commit.
        /// Escape only hides the editor, leaving the display text and Value untouched.
        /// </summary>
        private void NumericValue_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                //end edit
                double oldValue;
                // If the display text does not parse, the old value is taken as 0.0.
                try
                {
                    oldValue = Convert.ToDouble(TextElementValue.Text);
                }
                catch (Exception)
                {
                    oldValue = 0.0;
                }
                double newValue = NumericValue.Value ?? oldValue;
                TextElementValue.Text = newValue.ToString(StringDefines.StringFormat);
                NumericValue.Visibility = Visibility.Hidden;
                TextElementValue.Visibility = Visibility.Visible;
                OnEndEdit(oldValue, newValue);
                if (e.Key == Key.Tab)
                {
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Escape)
            {
                NumericValue.Visibility = Visibility.Hidden;
                TextElementValue.Visibility = Visibility.Visible;
                _isEscCausedLostFocus = true;
            }
        }

        /// <summary>
        /// Opens the editor only when it is hidden. Clicks while editing fall through without
        /// reseeding, so a value being typed is not overwritten.
        /// </summary>
        private void TextElementValue_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (NumericValue.Visibility == Visibility.Hidden)
            {
                double oldValue;
                try
                {
                    oldValue = Convert.ToDouble(TextElementValue.Text);
                }
                catch (Exception)
                {
                    oldValue = 0;
                }
                NumericValue.Value = oldValue;

                NumericValue.Visibility =Visibility.Visible;
                // Focus is given before the text is hidden, so the later LostFocus of the editor
                // is what commits a click-away edit.
                NumericValue.Focus();
                TextElementValue.Visibility = Visibility.Hidden;
                OnBeginEdit(oldValue,oldValue);
            }
        }

        /// <summary>
        /// Commits when the editor loses focus for any reason other than Escape. If a Return or Tab
        /// commit has already rewritten the display text, a later LostFocus parses that new text as
        /// its old value, so its change check normally finds no difference and raises no second
        /// EndEdit.
        /// </summary>
        private void NumericValue_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_isEscCausedLostFocus)
            {
                _isEscCausedLostFocus = false;
                return;
            }
            double oldValue;
            try
            {
                oldValue = Convert.ToDouble(TextElementValue.Text);
            }
            catch (Exception ex)
            {
                oldValue = 0.0;
            }
            // The typed ContentText is preferred, then Value if the text does not parse, then the
            // old value; empty or null text keeps the old value.
            string displayString = (string)NumericValue.ContentText;
            double newValue;
            if (displayString == null || displayString.Length == 0)
                {
                    newValue = oldValue;
                }
            else
                {
                    try
                    {
                        newValue = Convert.ToDouble(displayString);

                    }
                    catch (Exception ex)
                    {
                        if (NumericValue.Value != null)
                            newValue = (double)NumericValue.Value;
                        else
                            newValue = oldValue;
                    }
                }
            TextElementValue.Text = newValue.ToString(StringDefines.StringFormat);
            NumericValue.Visibility = Visibility.Hidden;
            TextElementValue.Visibility = Visibility.Visible;
            // Changes smaller than 0.000001 are treated as none: old 1.5 and new 1.5000004 differ
            // by 4e-7, so no EndEdit is raised here.
            if (Math.Abs(newValue - oldValue) > 0.000001)
            {
                OnEndEdit(oldValue,newValue);
            }
        }

        /// <summary>
        /// Clicking the rectangle opens the editor the same way a click on the value text does.
        /// </summary>
        private void Rectangle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (NumericValue.Visibility == Visibility.Hidden)
            {
                double oldValue;
                try
                {
                    oldValue = Convert.ToDouble(TextElementValue.Text);
                }
                catch (Exception)
                {
                    oldValue = 0.0;
                }
                NumericValue.Value = oldValue;
                NumericValue.Visibility = Visibility.Visible;
                NumericValue.Focus();
                TextElementValue.Visibility = Visibility.Hidden;
                OnBeginEdit(oldValue,oldValue);
            }
        }
        #endregion

        #region Public Interface
        /// <summary>
        /// Lets a container close an open editor from code, for example before saving. It does
        /// nothing when the editor is hidden. Unlike focus loss, it raises EndEdit even when the
        /// value is unchanged.
        /// </summary>
        public void EndEditManual()
        {
            if (NumericValue.Visibility == Visibility.Visible)
            {
                // The spin box's Value is seeded when the editor opens, but clearing the editor
                // can leave it empty, in which case the old value is kept.
                double oldValue;
                try
                {
                    oldValue = Convert.ToDouble(TextElementValue.Text);
                }
                catch (Exception)
                {
                    oldValue = 0;
                }
                double newValue = NumericValue.Value ?? oldValue;
                TextElementValue.Text = newValue.ToString(StringDefines.StringFormat);
                TextElementValue.Visibility = Visibility.Visible;
                NumericValue.Visibility = Visibility.Hidden;
                OnEndEdit(oldValue, newValue);
            }
        }
        
        /// <summary>
        /// A single-argument overload distinct from DependencyObject.SetValue(property, value); it
        /// goes through the Value property setter, so the editor and display text update too.
        /// </summary>
        public void SetValue(double val)
        {
            Value = val;
        }

        /// <summary>
        /// Opens the editor from code exactly as a click does, seeding it from the display text and
        /// raising BeginEdit; it does nothing if the editor is already visible.
        /// </summary>
        public void ActiveEdit()
        {
            if (NumericValue.Visibility == Visibility.Hidden)
            {
                double oldValue;
                try
                {
                    oldValue = Convert.ToDouble(TextElementValue.Text);
                }
                catch (Exception)
                {
                    oldValue = 0.0;
                }
                NumericValue.Value = oldValue;
                NumericValue.Visibility = Visibility.Visible;
                NumericValue.Focus();
                TextElementValue.Visibility = Visibility.Hidden;
                OnBeginEdit(oldValue,oldValue);
            }
        }
        #endregion
    }
}
