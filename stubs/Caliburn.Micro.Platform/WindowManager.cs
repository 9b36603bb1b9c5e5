// Stand-in for Caliburn.Micro's WPF platform part (not served as a package here): shows a view
// model in a window. The view is found by name (ViewLocator), bound to the view
// model (ViewModelBinder), the view model is activated with the window and deactivated and closed
// with it.
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        public virtual async Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, false, context, settings);
            window.Show();
        }

        protected virtual async Task<Window> CreateWindowAsync(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            var view = ViewLocator.LocateForModel(rootModel, context);
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            ViewModelBinder.Bind(rootModel, window, context);

            var owner = InferOwnerOf(window);
            if (owner != null)
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            if (settings != null)
            {
                foreach (var pair in settings)
                    window.GetType().GetProperty(pair.Key)?.SetValue(window, pair.Value, null);
            }

            Conduct(rootModel, window);
            await ScreenExtensions.TryActivateAsync(rootModel);
            return window;
        }

        /// <summary>
        /// The active window of the application, else its main window, else none.
        /// </summary>
        protected virtual Window InferOwnerOf(Window window)
        {
            var application = Application.Current;
            if (application == null)
                return null;
            foreach (Window candidate in application.Windows)
            {
                if (candidate.IsActive && candidate != window)
                    return candidate;
            }

            return application.MainWindow != null && application.MainWindow != window && application.MainWindow.IsVisible
                ? application.MainWindow
                : null;
        }

        /// <summary>
        /// Closing the window asks the view model (IGuardClose) first, unless a handler before this
        /// one has already cancelled the close. An answer that comes at once decides the close; a
        /// later one closes the window after the Closing handler has returned. Once closed, the view
        /// model is deactivated and closed too.
        /// </summary>
        private static void Conduct(object rootModel, Window window)
        {
            var actuallyClosing = false;
            if (rootModel is IGuardClose guard)
            {
                window.Closing += async (s, e) =>
                {
                    if (e.Cancel)
                        return;
                    if (actuallyClosing)
                    {
                        actuallyClosing = false;
                        return;
                    }
                    var canCloseTask = guard.CanCloseAsync();
                    if (canCloseTask.IsCompleted)
                    {
                        e.Cancel = !canCloseTask.Result;
                        return;
                    }
                    e.Cancel = true;
                    if (await canCloseTask)
                    {
                        actuallyClosing = true;
                        window.Close();
                    }
                };
            }

            window.Closed += async (s, e) => await ScreenExtensions.TryDeactivateAsync(rootModel, true);
        }
    }
}
