// Stand-in for Caliburn.Micro's WPF platform part (not served as a package here): the platform
// provider that Caliburn.Micro.Core uses to reach the WPF dispatcher, to learn when a view is
// loaded and to close a view. Written from what the program relies on.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    /// <summary>
    /// WPF platform provider: UI-thread dispatch, view load hooks and window closing.
    /// </summary>
    public class XamlPlatformProvider : IPlatformProvider
    {
        private readonly Dispatcher dispatcher;

        public XamlPlatformProvider()
        {
            dispatcher = Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
        }

        public virtual bool InDesignMode => DesignerProperties.GetIsInDesignMode(new DependencyObject());

        public virtual bool PropertyChangeNotificationsOnUIThread => true;

        public virtual void BeginOnUIThread(Action action) => dispatcher.BeginInvoke(action);

        public virtual Task OnUIThreadAsync(Func<Task> action)
        {
            if (dispatcher.CheckAccess())
                return action();
            return dispatcher.InvokeAsync(action).Task.Unwrap();
        }

        public virtual void OnUIThread(Action action)
        {
            if (dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }

        public virtual object GetFirstNonGeneratedView(object view) => view;

        public virtual void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element))
                return;
            if (element.IsLoaded)
            {
                handler(element);
                return;
            }

            RoutedEventHandler loaded = null;
            loaded = (s, e) =>
            {
                element.Loaded -= loaded;
                handler(element);
            };
            element.Loaded += loaded;
        }

        public virtual void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element))
                return;
            EventHandler updated = null;
            updated = (s, e) =>
            {
                element.LayoutUpdated -= updated;
                handler(element);
            };
            element.LayoutUpdated += updated;
        }

        /// <summary>
        /// Closes the first view that is (or sits in) a window; a dialog gets its result.
        /// </summary>
        public virtual Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            foreach (var view in views.OfType<DependencyObject>())
            {
                var window = view as Window ?? Window.GetWindow(view);
                if (window == null)
                    continue;
                return ct =>
                {
                    if (dialogResult != null)
                    {
                        try
                        {
                            // Setting the result closes a window shown as a dialog.
                            window.DialogResult = dialogResult;
                            return Task.CompletedTask;
                        }
                        catch (InvalidOperationException)
                        {
                            // not shown as a dialog
                        }
                    }

                    window.Close();
                    return Task.CompletedTask;
                };
            }

            return ct => Task.CompletedTask;
        }
    }
}
