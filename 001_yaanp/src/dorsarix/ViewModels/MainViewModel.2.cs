/*
 * Switches the application among three Office 2016 colour variants. Each public method follows the
 * same sequence. It applies a new Office2016Theme, then writes four accent colours for normal,
 * mouse-over, pressed and focused states from the matching Const values into the palette from
 * GetThemePalette. Next it rebuilds the additional-button foreground brush and calls
 * SetThemeVariant(false). Finally it records the chosen UiTheme on _model through SetModelTheme.
 */
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Diagrams.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    ///  main view model
    /// 
    /// </summary>
    public partial class MainViewModel : Screen
    {

        /// <summary>
        ///  Set The Office 2016 Blue Theme
        /// </summary>
        public void SetThemeOffice2016Blue()
        {
            // The theme is applied first, so the four accent writes that follow target the palette
            // GetThemePalette returns afterwards; GetThemePalette is called again for each write.
            ApplyApplicationTheme(new Telerik.Windows.Controls.Office2016Theme());
            SetAccentColor(GetThemePalette(), Const.AccentColorBlue);
            SetAccentMouseOverColor(GetThemePalette(), Const.AccentMouseOverColorBlue);
            SetAccentPressedColor(GetThemePalette(), Const.AccentPressedColorBlue);
            SetAccentFocusedColor(GetThemePalette(), Const.AccentFocusedColorBlue);
            // A new brush is assigned rather than mutating the old one, so the property setter
            // runs with the light colour.
            AddtionalButtonForegroundBrush = new SolidColorBrush(GetLightColor());
            SetThemeVariant(false);
            // Records the chosen theme on the model as the last step, after the UI changes.
            SetModelTheme(_model, UiTheme.Office2016Blue);
        }

        /// <summary>
        /// Set The Office 2016 Ocean Theme
        /// </summary>
        public void SetThemeOffice2016Ocean()
        {
            // Same sequence as the Blue variant; only the Const colours and the UiTheme value
            // differ.
            ApplyApplicationTheme(new Telerik.Windows.Controls.Office2016Theme());
            SetAccentColor(GetThemePalette(), Const.AccentColorOcean);
            SetAccentMouseOverColor(GetThemePalette(), Const.AccentMouseOverColorOcean);
            SetAccentPressedColor(GetThemePalette(), Const.AccentPressedColorOcean);
            SetAccentFocusedColor(GetThemePalette(), Const.AccentFocusedColorOcean);
            AddtionalButtonForegroundBrush = new SolidColorBrush(GetLightColor());
            SetThemeVariant(false);
            SetModelTheme(_model, UiTheme.Office2016Ocean);
        }

        /// <summary>
        /// Set The Office 2016 Green Theme
        /// </summary>
        public void SetThemeOffice2016Green()
        {
            // Same sequence again, using the Green colour constants and UiTheme.Office2016Green.
            ApplyApplicationTheme(new Telerik.Windows.Controls.Office2016Theme());
            SetAccentColor(GetThemePalette(), Const.AccentColorGreen);
            SetAccentMouseOverColor(GetThemePalette(), Const.AccentMouseOverColorGreen);
            SetAccentPressedColor(GetThemePalette(), Const.AccentPressedColorGreen);
            SetAccentFocusedColor(GetThemePalette(), Const.AccentFocusedColorGreen);
            AddtionalButtonForegroundBrush = new SolidColorBrush(GetLightColor());
            SetThemeVariant(false);
            SetModelTheme(_model, UiTheme.Office2016Green);
        }
    }
}
