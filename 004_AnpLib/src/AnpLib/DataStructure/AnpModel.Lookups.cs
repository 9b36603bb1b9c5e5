
namespace AnpLib.DataStructure
{
    /// <summary>
    /// Lookups of AnpModel under the names the alternatives setting and the calculation call them by.
    /// </summary>
    public partial class AnpModel
    {
        public ModelElement GetNode(string id)
        {
            return GetElementById(id);
        }

        /// <summary>
        /// The text of the element with that id (a node, cluster or control criterion); null when there is none.
        /// </summary>
        public string GetTextById(string id)
        {
            return GetElementById(id)?.MainText;
        }

        /// <summary>
        /// The weights of the AHP matrices of the last calculation, by matrix.
        /// </summary>
        public System.Collections.Generic.List<AnpLib.Common.IdDoublePair> IdAndWeightPairsOfAhpMatricesDouble { get; set; }

    /// <summary>
    /// The model as the results report reads it (yaanp ResultChartCtrl: the report title, the names of
    /// the elements, clusters and networks in its tables).
    /// </summary>
        /// <summary>
        /// The name of the model's document; null when it has none.
        /// </summary>
        public string Name { get; set; }

        public string ProjectName => Name;

        public string OptionalTitle => Name;

        public ModelElement GetItemById(string id) => GetElementById(id);

        public ModelElement GetCluster(string id) => GetElementById(id);

        /// <summary>
        /// A network is keyed by its control criterion and named after it.
        /// </summary>
        public ModelElement GetNetworkById(string id) => GetElementById(id);

        public string GetNameOfElementById(string id) => GetElementById(id).MainText;

        /// <summary>
        /// The project settings and the additional metadata that travel with a model (MainViewModel.16 copies them from
        /// the parsed model to the program's model).
        /// </summary>
        public object ProjectSettings { get; set; }

        public object AdditionalMetaData { get; set; }

        /// <summary>
        /// The control layer's tree under the names the survey imports (yaanp MainViewModel.21, .27) read it.
        /// </summary>
        public AhpTree Nodes => ControlLayerTree;

        public AhpTree Clusters => ControlLayerTree;

        /// <summary>
        /// The model's pairwise scale as the survey text names it (yaanp MainViewModel.17).
        /// </summary>
        public AnpLib.JudgementMatrix.ScaleType ScaleType { get; set; }
    

        /// <summary>
        /// The control criterion a network belongs to, by the network's name (MainViewModel.12): that element of the model.
        /// </summary>
        public ModelElement GetControlCriterion(string networkName)
        {
            return GetElementById(networkName);
        }
    }
}
