using System;
using System.Windows;
using System.Windows.Threading;
using yaanp.FunctionDialogs;

namespace yaanp
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            Dispatcher.UnhandledException += OnDispatcherUnhandledException;

            _isUiHandled = false;
        }
        
        private bool _isUiHandled = false;
        private bool _contentLoaded;

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                _isUiHandled = true;

                WindowExceptionReport exceptionWindow = new WindowExceptionReport
                {
                    AppException = e.Exception
                };
                Nullable<bool> result = exceptionWindow.ShowDialog();
                if (result == false)
                {
                    string TitleString = Current.Resources[(object)"AnpApplicationExceptionTitle"].ToString();
                    string ExitString = Current.Resources[(object)"AnpApplicationExceptionHasOccuredAndClosing"].ToString();
                    if (MessageBox.Show(ExitString, TitleString, MessageBoxButton.YesNo,
                            MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                        Current.Shutdown();
                }

                e.Handled = true;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (!_isUiHandled)
            {
                WindowExceptionReport exceptionWindow = new WindowExceptionReport
                {
                    AppException = e.Exception
                };
                Nullable<bool> result = exceptionWindow.ShowDialog();
                if (result == false)
                {
                    string TitleString = Current.Resources[(object)"AnpApplicationExceptionTitle"].ToString();
                    string ExitString = Current.Resources[(object)"AnpApplicationExceptionHasOccuredAndClosing"].ToString();
                    if (MessageBox.Show(ExitString, TitleString, MessageBoxButton.YesNo,
                            MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                        Current.Shutdown();
                }

                e.Handled = true;

                return;
            }

            _isUiHandled = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(this.Application_DispatcherUnhandledException);
            Uri resourceLocater = new Uri("/YAANP;component/app.xaml", UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.STAThreadAttribute()]
        public static void Main()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(App));

            new System.Windows.SplashScreen("SplashScreen.jpg").Show(true);
            App app = new App();
            app.InitializeComponent();

            app.Run();
        }
    }
}
