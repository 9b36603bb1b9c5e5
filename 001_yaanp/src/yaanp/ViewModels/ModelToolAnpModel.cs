using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The diagram where the model's clusters and nodes stand, as MainViewModel.54 names it when it counts them
    /// before saving a network model: the network diagram (MainModel.DiagramMain).
    /// </summary>
    public static class ModelToolAnpModel
    {
        public static YaanpDiagram GetAnpModelDiagramOfModel(MainModel model)
        {
            return model.DiagramMain;
        }
    }
}
