// Out of the build: OnViewLoaded of MainViewModel.34, moved unchanged. After the base call it starts a login by
// tryShowLogin(this), which nothing declares (the program signs no one in; its licence check is LicenseOperator in SetOtherRunEnv).
// The ribbon it takes from the view is handed over by MainView anyway (InitRibbonView), so only the login attempt is cut.
using LicenseHelper;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using Caliburn.Micro;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.Views;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// on view loaded.
        /// </summary>
        /// <param name="view">view to load</param>
        protected override void OnViewLoaded(object view)
        {
            RadRibbonWindow.IsWindowsThemeEnabled = false;

            try
            {
                // A cast fails if the view is not a MainView or its Ribbon is not a RadRibbonView.
                // A warning is then shown, and _ribbonViewMain keeps its previous value.
                _ribbonViewMain = (RadRibbonView)((MainView)view).Ribbon;
            }
            catch (Exception)
            {
                UiUtilities.UiUtilities.ShowDesktopAlert((string)Application.Current.Resources["WarningMessageTitle"],
                (string)Application.Current.Resources["MainViewRibbonException"],
                9000, (string)Application.Current.FindResource("WarningMessageTitle"),
                MessageLevel.Warning, true, true, null, _popAlterInfoPosition);
            }

            base.OnViewLoaded(view);

            // The login attempt runs only after the base class has finished its own view-loaded
            // handling.
            tryShowLogin(this);
        }

    }
}
