/*
 * When constructed, applies the Telerik Office2016 theme and enables Windows theming for ribbon
 * windows. Both are static settings, so they are set again for every new instance.
 * SelectionChanged ignores its index and shows a fixed message.
 */
using System.Windows;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using dorsarix.UiUtilities;

namespace dorsarix.ViewModels
{
    public class StartViewModel : Screen
    {
        public StartViewModel()
        {
            StyleManager.ApplicationTheme = new Office2016Theme();
            RadRibbonWindow.IsWindowsThemeEnabled = true;
        }

        public void SelectionChanged(int index)
        {
            MessageBox.Show("Feat_Tip_Info");
        }
    }
}
