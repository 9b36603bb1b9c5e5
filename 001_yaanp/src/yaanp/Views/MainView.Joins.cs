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

        /// <summary>
        /// The paste (MainView.3) calls it first: nothing that follows reads a mouse position, so it keeps none.
        /// </summary>
        private void GetCurrentMousePoint()
        {
        }

        /// <summary>
        /// Before the paste the target diagram takes the focus, so the pasted items go into it.
        /// </summary>
        private static void PaddingBeforeCopy(RadDiagram target)
        {
            target.Focus();
        }

        /// <summary>
        /// Pastes the clipboard's text (the items SendCommandCopy serialized) into the diagram.
        /// </summary>
        private static void SendCommandPaste(RadDiagram target)
        {
            target.Paste(Clipboard.GetText());
        }

        /// <summary>
        /// Whether a diagram item is a symbol of the diagram (dorsarix MainView's delete): every shape and connection is.
        /// </summary>
        private static bool DiagramItem_IsSymbolType(Telerik.Windows.Controls.Diagrams.RadDiagramItem item)
        {
            return item is Telerik.Windows.Controls.Diagrams.RadDiagramShapeBase || item is RadDiagramConnection;
        }

        /// <summary>
        /// Removes the selected items of the diagram (dorsarix MainView's delete).
        /// </summary>
        private static void DiagramDelete_Clear(RadDiagram diagram)
        {
            DeleteFromDiagram(diagram);
        }
    }
}
