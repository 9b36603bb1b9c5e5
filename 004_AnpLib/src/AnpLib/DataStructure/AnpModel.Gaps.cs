namespace AnpLib.DataStructure
{
    /// <summary>
    /// The model as the results report reads it (yaanp ResultChartCtrl: the report title, the names of
    /// the elements, clusters and networks in its tables).
    /// </summary>
    public partial class AnpModel
    {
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
    }
}
