/*
 * Diagram shape that carries two string values, a weight and a text, as dependency properties that
 * default to an empty string. When either value changes, WPF calls the matching static callback,
 * which passes the old and new strings to a virtual On method. That method raises a bubbling
 * routed event, so the shape and its ancestors can react. Handlers subscribe through the event
 * wrappers, which map to AddHandler and RemoveHandler on the routed event. The static constructor
 * makes the shape take its look from a style keyed by its own type.
 */
using Telerik.Windows.Controls.Diagrams;
using System.Windows;
using System.ComponentModel;

namespace yaanp.Controls.CustomShapes
{
    public class WeightedShape : RadDiagramShapeBase
    {
        /// <summary>
        /// WPF runs the callback only when the value really changes, so setting "3" twice in a row
        /// raises one WeightStringUpdated event.
        /// </summary>
        public static readonly DependencyProperty WeightStringProperty =
                  DependencyProperty.Register("WeightString", typeof(string), typeof(WeightedShape), new FrameworkPropertyMetadata("", new PropertyChangedCallback(WeightStringPropertyChangedCallback)));

        /// <summary>
        /// Bubble routing sends the event from this shape up through its ancestors in the element
        /// tree.
        /// </summary>
        public static readonly RoutedEvent WeightStringUpdatedEvent =
            EventManager.RegisterRoutedEvent("WeightStringUpdated", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<string>), typeof(WeightedShape));

        public static readonly DependencyProperty TextStringProperty =
                                  DependencyProperty.Register("TextString", typeof(string), typeof(WeightedShape), new FrameworkPropertyMetadata("", new PropertyChangedCallback(TextStringPropertyChangedCallback)));

        public static readonly RoutedEvent TextStringUpdatedEvent =
            EventManager.RegisterRoutedEvent("TextStringUpdated", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<string>), typeof(WeightedShape));

        static WeightedShape()
        {
            // Without this override the shape would resolve the base class style; with it, WPF
            // looks for a style whose key is typeof(WeightedShape).
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WeightedShape), new FrameworkPropertyMetadata(typeof(WeightedShape)));
        }

        [Description("Get or set the weight string value.")]
        [Category("Texts Properties")]
        public string WeightString
        {
            get { return (string)GetValue(WeightStringProperty); }
            set { SetValue(WeightStringProperty, value); }
        }

        private static void WeightStringPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            // The callback is static and shared, so the type check keeps it from calling into any
            // other kind of sender.
            if (sender is WeightedShape)
            {
                (sender as WeightedShape).OnWeightStringUpdated((string)arg.OldValue, (string)arg.NewValue);
            }
        }

        [Description("Occurs after the weight string propertie updated!")]
        public event RoutedPropertyChangedEventHandler<string> WeightStringUpdated
        {
            add
            {
                this.AddHandler(WeightStringUpdatedEvent, value);
            }
            remove
            {
                this.RemoveHandler(WeightStringUpdatedEvent, value);
            }
        }

        /// <summary>
        /// Subclasses can override this method; an override that skips the base call stops the
        /// event from being raised.
        /// </summary>
        protected virtual void OnWeightStringUpdated(string oldValue, string newValue)
        {
            RoutedPropertyChangedEventArgs<string> arg = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue, WeightStringUpdatedEvent);
            this.RaiseEvent(arg);
        }


        [Category("Texts Properties")]
        [Description("Get or set the shape text string value.")]
        public string TextString
        {
            get { return (string)GetValue(TextStringProperty); }
            set
            { SetValue(TextStringProperty, value); }
        }

        private static void TextStringPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender is WeightedShape)
            {
                (sender as WeightedShape).OnTextStringUpdated((string)arg.OldValue, (string)arg.NewValue);
            }
        }

        [Description("Occurs after the text string propertie updated!")]
        public event RoutedPropertyChangedEventHandler<string> TextStringUpdated
        {
            add
            {
                this.AddHandler(TextStringUpdatedEvent, value);
            }
            remove
            {
                this.RemoveHandler(TextStringUpdatedEvent, value);
            }
        }

        /// <summary>
        /// Follows the same path as OnWeightStringUpdated, but the arguments are tagged with
        /// TextStringUpdatedEvent, so only TextStringUpdated handlers fire.
        /// </summary>
        protected virtual void OnTextStringUpdated(string oldValue, string newValue)
        {
            RoutedPropertyChangedEventArgs<string> arg = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue, TextStringUpdatedEvent);
            this.RaiseEvent(arg);
        }

        public WeightedShape()
        {
        }
    }
}
