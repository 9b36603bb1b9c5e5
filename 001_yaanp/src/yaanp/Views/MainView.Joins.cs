using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.Views
{
    public partial class MainView
    {
        /// <summary>
        /// The ribbon, under the name MainViewModel reads it by (OnViewLoaded, OnDeactivateAsync);
        /// the view declares it as RibbonViewMain.
        /// </summary>
        public RadRibbonView Ribbon => RibbonViewMain;

        /// <summary>
        /// Queued by MainView_OnLoaded at ApplicationIdle, once the tab control's template stands.
        /// </summary>
        private void OnApplicationIdle()
        {
            HideSelectedItemNameTextBlock();
        }

        /// <summary>
        /// Puts the diagram's selected items on the clipboard as their serialized text, which the
        /// copy handler then wraps in the modeller's own clipboard format.
        /// </summary>
        private static void SendCommandCopy(RadDiagram diagram)
        {
            var items = diagram.SelectedItems.OfType<IDiagramItem>().ToList();
            Clipboard.SetText(SerializationService.Default.SerializeItems(items).ToString());
        }
    }
}
