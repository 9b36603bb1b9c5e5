// Stand-in for Caliburn.Micro's WPF platform part (not served as a package here): the bootstrapper
// that an application declares in its resources. Initialize hooks it to the application's start,
// runs Configure and hands the container (GetInstance, GetAllInstances, BuildUp) to IoC; at start
// OnStartup runs, where DisplayRootViewFor shows the root view model's view as the main window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public abstract class BootstrapperBase
    {
        private bool isInitialized;

        protected Application Application { get; set; }

        /// <summary>
        /// Hooks the bootstrapper to the running application and starts the framework; runs once.
        /// </summary>
        public void Initialize()
        {
            if (isInitialized)
                return;
            isInitialized = true;

            PlatformProvider.Current = new XamlPlatformProvider();
            if (PlatformProvider.Current.InDesignMode)
                return;

            Application = Application.Current;
            if (Application != null)
            {
                Application.Startup += OnStartup;
                Application.DispatcherUnhandledException += OnUnhandledException;
                Application.Exit += OnExit;
            }

            foreach (var assembly in SelectAssemblies().Where(a => !AssemblySource.Instance.Contains(a)))
                AssemblySource.Instance.Add(assembly);

            Configure();
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;
        }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            var entry = Assembly.GetEntryAssembly();
            return entry == null ? new[] { GetType().Assembly } : new[] { entry, GetType().Assembly }.Distinct();
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        protected virtual void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Shows the view of the view model of this type (from the container) as the main window.
        /// </summary>
        protected void DisplayRootViewFor<TViewModel>(IDictionary<string, object> settings = null)
        {
            DisplayRootViewFor(typeof(TViewModel), settings);
        }

        protected async void DisplayRootViewFor(Type viewModelType, IDictionary<string, object> settings = null)
        {
            var windowManager = IoC.Get<IWindowManager>();
            await windowManager.ShowWindowAsync(IoC.GetInstance(viewModelType, null), null, settings);
        }
    }
}
