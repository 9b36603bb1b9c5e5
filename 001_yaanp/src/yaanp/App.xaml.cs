/*
 * Starts the WPF application and turns unhandled UI-thread exceptions into a report dialog. Main
 * validates the licence and shows the splash screen, then constructs App. The constructor stores
 * the settings path and title in Properties and subscribes OnDispatcherUnhandledException. Both
 * exception handlers show WindowExceptionReport, offer shutdown when the dialog returns false, and
 * mark the exception handled so the app keeps running. They share _isUiHandled so the second
 * handler skips a report the first already showed.
 */
using Caliburn.Micro;
using System;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows;
using System;
using yaanp.FunctionDialogs;
using static yaanp.Const;
using System;


namespace yaanp
{
    [LicenseProvider(typeof(Licenses.LicenseResourceLocator))]
    public partial class App : Application
    {
        /// <summary>
        /// True between Application_DispatcherUnhandledException showing a report and the next
        /// OnDispatcherUnhandledException call, which then returns early and resets it to false.
        /// </summary>
        private bool _isUiHandled;
        public App()
        {
            InitializeComponent();
            // The settings path and the title that the main view model reads from the application's
            // properties (ConfirmBeforeMultiConnection, AppTitle).
            Properties[ViewModels.Keys.SettingPaths] = Const.ConfigFilePathname;
            Properties[ViewModels.Keys.ApplicationTitle] = Resources["MainTitle"];
            Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(OnDispatcherUnhandledException);
            _isUiHandled = false;
        }
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {

            try
            {
                _isUiHandled = true;
                WindowExceptionReport x = new WindowExceptionReport();
                x.AppException = e.Exception;
                bool? r = x.ShowDialog();
                // Only an explicit false leads to the shutdown question; a true or null result
                // from the dialog just resumes.
                if (r == false)
                {
                    string prmpt = Current.Resources[StrPromptPanel.ExcBlockCaption0].ToString();
                    if (MessageBox.Show(Current.Resources[StrPromptPanel.ExcBlockCaption3].ToString(), prmpt, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                        Current.Shutdown();
                }
                e.Handled = true;
            }
            catch (Exception ex2)
            {
            }
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (_isUiHandled)
            {
                _isUiHandled = false;
                return;
            }

            WindowExceptionReport x = new WindowExceptionReport();
            x.AppException = e.Exception;
            bool? r = x.ShowDialog();
            if (r == false)
            {
                string prmpt = Current.Resources[StrPromptPanel.ExcBlockCaption0].ToString();
                if (MessageBox.Show(Current.Resources[StrPromptPanel.ExcBlockCaption3].ToString(), prmpt, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                    Current.Shutdown();
            }

            // Marking the exception handled stops WPF from ending the process after the report,
            // unless the user chose shutdown above.
            e.Handled = true;

        }

        /// <summary>
        /// App.xaml is built as a page, so the entry point is this one: the licence named by the
        /// LicenseProvider attribute is validated before the splash screen and the application start.
        /// </summary>
        [System.STAThreadAttribute()]
        public static void Main()
        {
            // Validate throws if the licence check fails, so the splash screen and the application
            // never start.
            System.ComponentModel.LicenseManager.Validate(typeof(App));
            // Passing true lets the splash screen close by itself once the application has loaded.
            new System.Windows.SplashScreen("SplashScreen.jpg").Show(true);
            App app = new App();
            app.Run();
        }
    }
}
