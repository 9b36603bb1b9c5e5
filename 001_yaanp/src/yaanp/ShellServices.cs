using System.Collections.Generic;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace yaanp
{
    /// <summary>
    /// The shell of the main window, as ShellViewModel declares itself.
    /// </summary>
    public interface IShell
    {
    }

    /// <summary>
    /// The locator the shell registers its window manager with (ShellViewModel); nothing looks a service up in it.
    /// </summary>
    public class ServiceLocator
    {
        public static ServiceLocator Current { get; } = new ServiceLocator();

        public void Register(object service)
        {
        }
    }

    /// <summary>
    /// The window manager the shell registers: it opens windows through the window manager it is given.
    /// </summary>
    public class ShellWindowManager : IWindowManager
    {
        private readonly IWindowManager _windowManager;

        public ShellWindowManager(IWindowManager windowManager)
        {
            _windowManager = windowManager;
        }

        public Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return _windowManager.ShowWindowAsync(rootModel, context, settings);
        }
    }
}
