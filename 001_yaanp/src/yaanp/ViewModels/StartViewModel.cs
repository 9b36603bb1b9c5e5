/*
 * A screen whose constructor changes Telerik's static, application-wide theme settings rather than
 * anything on this instance.
 */
using Caliburn.Micro;
using System.Windows;
using System.Windows.Controls;
namespace yaanp.ViewModels
{
    public class StartViewModel : Screen
    {
        public StartViewModel()
        {
            // Because these are static settings, every Telerik control created after any
            // StartViewModel is constructed uses this theme.
            Telerik.Windows.Controls.StyleManager.ApplicationTheme = new Telerik.Windows.Controls.Office2016Theme();
            Telerik.Windows.Controls.RadRibbonWindow.IsWindowsThemeEnabled = true;
        }

        public void SelectionChanged(int index)
        {
            MessageBox.Show("   ");

        }
    


    }

}
