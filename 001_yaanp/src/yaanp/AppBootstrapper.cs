/*
 * Starts the Caliburn.Micro application: the constructor's Initialize call runs Configure, which
 * fills a SimpleContainer that the overridden lookups then serve, and startup shows MainViewModel
 * as the root view.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Windows;
using yaanp.ViewModels;

namespace yaanp
{
    public class AppBootstrapper : BootstrapperBase
    {
        private SimpleContainer container;

        public AppBootstrapper()
        {
            Initialize();
        }

        protected override void Configure()
        {
            container = new SimpleContainer();
            // Registers the container as itself so that resolved types can take it as a
            // dependency.
            container.Instance(container);
            // Window manager and event aggregator are singletons shared by all resolutions, while
            // the three view models are built anew on each request.
            container.Singleton<IWindowManager, WindowManager>();
            container.Singleton<IEventAggregator, EventAggregator>();
            container.PerRequest<StartViewModel>();
            container.PerRequest<MainViewModel>();
            container.PerRequest<ShellViewModel>();
        }

        /// <summary>
        /// These lookups delegate to the container, so they depend on Configure having run first.
        /// </summary>
        protected override object GetInstance(System.Type service, string key)
        {
            return container.GetInstance(service, key);
        }

        protected override IEnumerable<object> GetAllInstances(System.Type service)
        {
            return container.GetAllInstances(service);
        }

        protected override void BuildUp(object instance)
        {
            container.BuildUp(instance);
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewFor<MainViewModel>();
        }
    }
}
