using Telerik.Windows.Controls;

namespace yaanp.Views
{
    public partial class MainView
    {
        /// <summary>
        /// The ribbon, under the name MainViewModel reads it by (OnViewLoaded, OnDeactivateAsync);
        /// the view declares it as RibbonViewMain.
        /// </summary>
        public RadRibbonView Ribbon => RibbonViewMain;
    }
}
