using System;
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
    /// The services the shell registers (ShellViewModel registers its window manager), kept by type.
    /// </summary>
    public class ServiceLocator
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static ServiceLocator Current { get; } = new ServiceLocator();

        public void Register(object service)
        {
            _services[service.GetType()] = service;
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
