// Stand-in for Caliburn.Micro's WPF platform part (not served as a package here): binds a view to
// its view model by name. The view gets the view model as DataContext; each named element is
// joined to the same-named view-model method (Click for buttons and menu items, SelectionChanged
// for selectors) and to the same-named view-model property (through the element's default
// property).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
                var elements = GetNamedElements(element);
                BindActions(elements, viewModel.GetType());
                BindProperties(elements, viewModel.GetType());
            }

            if (view is Window window && viewModel is IHaveDisplayName
                && BindingOperations.GetBindingExpressionBase(window, Window.TitleProperty) == null)
            {
                window.SetBinding(Window.TitleProperty, new Binding(nameof(IHaveDisplayName.DisplayName)) { Mode = BindingMode.TwoWay });
            }

            if (viewModel is IViewAware viewAware)
                viewAware.AttachView(view, context);
        }

        /// <summary>
        /// The named elements of the view, found through its name scope and its logical tree.
        /// </summary>
        public static List<FrameworkElement> GetNamedElements(FrameworkElement root)
        {
            var found = new List<FrameworkElement>();
            var seen = new HashSet<object>();
            var queue = new Queue<object>();
            if (NameScope.GetNameScope(root) is NameScope scope)
            {
                foreach (var pair in scope)
                    queue.Enqueue(pair.Value);
            }

            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                if (!(current is DependencyObject node) || !seen.Add(node))
                    continue;
                if (node is FrameworkElement fe && !string.IsNullOrEmpty(fe.Name) && fe != root)
                    found.Add(fe);
                foreach (var child in LogicalTreeHelper.GetChildren(node))
                    queue.Enqueue(child);
            }

            return found;
        }

        public static void BindActions(IEnumerable<FrameworkElement> elements, Type viewModelType)
        {
            foreach (var element in elements)
            {
                var method = viewModelType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == element.Name && !m.IsSpecialName && !m.ContainsGenericParameters);
                if (method == null)
                    continue;

                RoutedEventHandler invoke = (s, e) => Invoke(element, method, e);
                if (element is ButtonBase button)
                    button.Click += invoke;
                else if (element is MenuItem menuItem)
                    menuItem.Click += invoke;
                else if (element is Selector selector)
                    selector.SelectionChanged += (s, e) => Invoke(element, method, e);
                else if (element.GetType().GetEvent("Click") is EventInfo click && click.EventHandlerType == typeof(RoutedEventHandler))
                    click.AddEventHandler(element, invoke);
                else
                    continue;

                // A Can<Name> property on the view model guards the action.
                var guard = viewModelType.GetProperty("Can" + method.Name);
                if (guard != null && guard.PropertyType == typeof(bool))
                    element.SetBinding(UIElement.IsEnabledProperty, new Binding(guard.Name) { Mode = BindingMode.OneWay });
            }
        }

        /// <summary>
        /// Calls the action on the element's view model. A parameter takes the value of the
        /// same-named element of the view (or the event's arguments when it asks for them).
        /// </summary>
        private static void Invoke(FrameworkElement element, MethodInfo method, RoutedEventArgs e)
        {
            var target = element.DataContext;
            if (target == null || !method.DeclaringType.IsInstanceOfType(target))
                target = Window.GetWindow(element)?.DataContext;
            if (target == null)
                return;

            var root = Window.GetWindow(element) ?? (FrameworkElement)element;
            var parameters = method.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var p = parameters[i];
                if (p.ParameterType.IsInstanceOfType(e))
                {
                    args[i] = e;
                    continue;
                }

                var source = root.FindName(p.Name) as FrameworkElement
                             ?? GetNamedElements(root).FirstOrDefault(x => string.Equals(x.Name, p.Name, StringComparison.OrdinalIgnoreCase));
                args[i] = Coerce(source == null ? null : ValueOf(source, p.ParameterType), p.ParameterType);
            }

            method.Invoke(target, args);
        }

        private static object ValueOf(FrameworkElement element, Type wanted)
        {
            switch (element)
            {
                case TextBox textBox: return textBox.Text;
                case ToggleButton toggle: return toggle.IsChecked;
                case Selector selector:
                    return wanted == typeof(int) ? (object)selector.SelectedIndex : selector.SelectedItem;
                case RangeBase range: return range.Value;
                default: return element.DataContext;
            }
        }

        private static object Coerce(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }

        public static void BindProperties(IEnumerable<FrameworkElement> elements, Type viewModelType)
        {
            foreach (var element in elements)
            {
                var property = viewModelType.GetProperty(element.Name, BindingFlags.Public | BindingFlags.Instance);
                // A property that holds the control itself is how the view hands it over, not data.
                if (property == null || (property.PropertyType != typeof(object) && property.PropertyType.IsAssignableFrom(element.GetType())))
                    continue;

                var dp = DefaultProperty(element);
                if (dp == null || BindingOperations.GetBindingExpressionBase(element, dp) != null)
                    continue;

                var mode = property.CanWrite && property.GetSetMethod() != null && !dp.ReadOnly ? BindingMode.TwoWay : BindingMode.OneWay;
                element.SetBinding(dp, new Binding(property.Name) { Mode = mode });

                if (element is Selector selector)
                    BindSelectedItem(selector, viewModelType);
            }
        }

        private static DependencyProperty DefaultProperty(FrameworkElement element)
        {
            switch (element)
            {
                case TextBox _: return TextBox.TextProperty;
                case TextBlock _: return TextBlock.TextProperty;
                case ToggleButton _: return ToggleButton.IsCheckedProperty;
                case ButtonBase _: return FrameworkElement.DataContextProperty;
                case ItemsControl _: return ItemsControl.ItemsSourceProperty;
                case RangeBase _: return RangeBase.ValueProperty;
                case Image _: return Image.SourceProperty;
                case ContentControl control when !(control is Window): return ContentControl.ContentProperty;
                default: return FrameworkElement.DataContextProperty;
            }
        }

        /// <summary>
        /// A selector named Items binds its selection to SelectedItem, ActiveItem or CurrentItem.
        /// </summary>
        private static void BindSelectedItem(Selector selector, Type viewModelType)
        {
            var singular = selector.Name.EndsWith("ies") ? selector.Name.Substring(0, selector.Name.Length - 3) + "y"
                : selector.Name.EndsWith("s") ? selector.Name.Substring(0, selector.Name.Length - 1) : selector.Name;
            foreach (var prefix in new[] { "Active", "Selected", "Current" })
            {
                var property = viewModelType.GetProperty(prefix + singular);
                if (property == null || BindingOperations.GetBindingExpressionBase(selector, Selector.SelectedItemProperty) != null)
                    continue;
                selector.SetBinding(Selector.SelectedItemProperty,
                    new Binding(property.Name) { Mode = property.CanWrite ? BindingMode.TwoWay : BindingMode.OneWay });
                return;
            }
        }
    }
}
