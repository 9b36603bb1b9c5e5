using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The model's network diagram as MainViewModel.54 names it (MainModel.DiagramMain).
    /// </summary>
    public static class ModelToolNetworkModel
    {
        public static YaanpDiagram GetNetworkDiagramOfModel(MainModel model)
        {
            return model.DiagramMain;
        }

        /// <summary>
        /// After an import the diagram's undo history starts afresh from the imported content.
        /// </summary>
        public static void RefreshBackup(YaanpDiagram diagram)
        {
            diagram.UndoRedoService?.Clear();
        }
    }
}
