using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The model's control-layer diagram, where its clusters and nodes stand, as MainViewModel.54 names it
    /// (MainModel.DiagramControlLayer). Written from the callers.
    /// </summary>
    public static class ModelToolAnpModel
    {
        public static YaanpDiagram GetAnpModelDiagramOfModel(MainModel model)
        {
            return model.DiagramControlLayer;
        }
    }
}
