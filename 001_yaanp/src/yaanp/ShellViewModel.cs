using System.Windows;
using Caliburn.Micro;
using Common;
using Data;
using LicenseHelper;
using FensaZa;
using RenvaTorPlugin;
using RenvaTorPlugin.Theme;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using yaanp.Properties;
using yaanp.ViewModels;
using yaanp.ViewModels.Activities;
using yaanp.ViewModels.ExpertSystem;
using yaanp.ViewModels.Wizard;


namespace yaanp
{
    /// <summary>
    /// Shell model of the main window.
    /// </summary>
    public class ShellViewModel : PropertyChangedBase, IShell
    {
        public ShellViewModel()
        {
            // Registers the window manager as soon as the shell is built, so views resolved
            // through the service locator afterwards can open windows.
            ServiceLocator.Current.Register(new ShellWindowManager(new WindowManager()));
        }
    }
}
