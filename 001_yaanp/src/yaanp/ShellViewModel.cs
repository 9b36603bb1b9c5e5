/*
 * Builds the shell view model, which registers the window manager when it is constructed.
 */
using System.Windows;
using Caliburn.Micro;
using Common;
using LicenseHelper;
using FensaZa;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using yaanp.Properties;
using yaanp.ViewModels;


namespace yaanp
{
    public class ShellViewModel : PropertyChangedBase, IShell
    {
        public ShellViewModel()
        {
            // Wraps a new Caliburn.Micro WindowManager in ShellWindowManager and registers it with
            // ServiceLocator.Current.
            ServiceLocator.Current.Register(new ShellWindowManager(new WindowManager()));
        }
    }
}
