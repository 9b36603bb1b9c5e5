/*
 * Builds the Caliburn.Micro container and routes the framework's instance lookups and property
 * injection to it, then opens the main window at startup. Configure must run before GetInstance,
 * GetAllInstances or BuildUp, because all three read the container field that Configure assigns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using yaanp.ViewModels;

namespace yaanp {
    public class AppBootstrapper : BootstrapperBase {
        private SimpleContainer container;

        protected override void Configure() {
            container = new SimpleContainer();

            // Registers the container itself, so a request for SimpleContainer gets this same
            // object.
            container.Instance(container);

            // One window manager and one event aggregator are shared across the whole application.
            container.Singleton<IWindowManager, WindowManager>();
            container.Singleton<IEventAggregator, EventAggregator>();

            // Each resolve of these view models creates a new instance.
            container.PerRequest<ShellViewModel>()
                     .PerRequest<StartViewModel>()
                     .PerRequest<MainViewModel>();
        }
        
        protected override object GetInstance(Type service, string key) {
            return container.GetInstance(service, key);
        }
        protected override IEnumerable<object> GetAllInstances(Type service) {
            return container.GetAllInstances(service);
        }

        protected override void BuildUp(object instance) {
            container.BuildUp(instance);
        }

        protected override void OnStartup(object sender, StartupEventArgs e) {
            // The root window is shown for MainViewModel.
            DisplayRootViewFor<MainViewModel>();
        }
    }
}
