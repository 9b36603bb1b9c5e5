// Stand-in for Caliburn.Micro's WPF platform part (not served as a package here): the attached
// message syntax, cal:Message.Attach="[Event Name] = [Action Method($eventArgs)]", that joins any
// event of a view element to a view-model method with arguments. Several messages are separated
// by ';'. Arguments: $eventArgs, $source (the sender), $this (the element), $dataContext, a named
// element of the view, or a literal (converted to the parameter's type). An event the element
// lacks is left unjoined, as is a call whose arguments don't fit the method.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(string), typeof(Message),
                new PropertyMetadata(null, OnAttachChanged));

        private static readonly Regex MessagePattern =
            new Regex(@"^\s*\[\s*Event\s+(?<event>\w+)\s*\]\s*=\s*\[\s*Action\s+(?<method>\w+)\s*(\((?<args>[^)]*)\))?\s*\]\s*$");

        public static string GetAttach(DependencyObject d) => (string)d.GetValue(AttachProperty);

        public static void SetAttach(DependencyObject d, string value) => d.SetValue(AttachProperty, value);

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement element) || !(e.NewValue is string text))
                return;

            foreach (var message in text.Split(';').Where(m => m.Trim().Length > 0))
            {
                var match = MessagePattern.Match(message);
                if (!match.Success)
                    throw new FormatException("Cannot parse the message '" + message.Trim() + "'.");

                var eventInfo = element.GetType().GetEvent(match.Groups["event"].Value);
                if (eventInfo == null)
                    continue;

                var arguments = match.Groups["args"].Success
                    ? match.Groups["args"].Value.Split(',').Select(a => a.Trim()).Where(a => a.Length > 0).ToArray()
                    : new string[0];
                var trigger = new Trigger(element, match.Groups["method"].Value, arguments);
                // Raise takes (object, EventArgs), so it fits every handler whose arguments are a class.
                var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, trigger,
                    typeof(Trigger).GetMethod(nameof(Trigger.Raise)), false);
                if (handler != null)
                    eventInfo.AddEventHandler(element, handler);
            }
        }

        private class Trigger
        {
            private readonly FrameworkElement element;
            private readonly string methodName;
            private readonly string[] arguments;

            public Trigger(FrameworkElement element, string methodName, string[] arguments)
            {
                this.element = element;
                this.methodName = methodName;
                this.arguments = arguments;
            }

            public void Raise(object sender, EventArgs e)
            {
                // The target is the element's view model, else the window's.
                foreach (var target in new[] { element.DataContext, Window.GetWindow(element)?.DataContext })
                {
                    var method = target?.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == arguments.Length);
                    if (method == null)
                        continue;

                    var parameters = method.GetParameters();
                    var values = new object[arguments.Length];
                    for (int i = 0; i < arguments.Length; i++)
                    {
                        values[i] = Coerce(Resolve(arguments[i], sender, e), parameters[i].ParameterType);
                        if (values[i] == null ? parameters[i].ParameterType.IsValueType : !parameters[i].ParameterType.IsInstanceOfType(values[i]))
                            return;
                    }

                    method.Invoke(target, values);
                    return;
                }
            }

            private object Resolve(string argument, object sender, EventArgs e)
            {
                switch (argument.ToLowerInvariant())
                {
                    case "$eventargs": return e;
                    case "$source": return sender;
                    case "$this": return element;
                    case "$datacontext": return element.DataContext;
                }

                if (element.FindName(argument) is FrameworkElement named)
                    return named;
                return argument;
            }

            private static object Coerce(object value, Type type)
            {
                if (!(value is string text) || type == typeof(string) || type.IsInstanceOfType(value))
                    return value;
                try
                {
                    return Convert.ChangeType(text, Nullable.GetUnderlyingType(type) ?? type, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return value;
                }
            }
        }
    }
}
