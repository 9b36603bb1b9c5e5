// Out of the build: DiagramItemsChanging of MainViewModel.51, moved unchanged. It calls MainModel.ItemsDroppedInDeiagram()
// and MainModel.DiagramItemsChanging(), which nothing declares and whose work the callers don't show.
using AnpLib;
using Caliburn.Micro;
using Common;
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Handles the diagram's items-changing event. Only the diagram named
        /// Const.DiagramFunctionBox goes on to _model.DiagramItemsChanging; any other container is
        /// routed to _model.ItemsDroppedInDeiagram instead.
        /// </summary>
        public void DiagramItemsChanging(DiagramItemsChangingEventArgs e)
        {
            #region Skip if the shape is a container in toolbox
            // The direct cast throws InvalidCastException if e.Container is not a YaanpDiagram, so
            // this handler must only be bound to YaanpDiagram instances.
            if (!((YaanpDiagram)e.Container).Name.Equals(Const.DiagramFunctionBox))
            {
                _model.ItemsDroppedInDeiagram();
                return;
            }
            #endregion

            _model.DiagramItemsChanging();
        }

    }
}
