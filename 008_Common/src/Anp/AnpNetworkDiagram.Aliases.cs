namespace Common.Anp {
    /// <summary>
    /// The network's diagram as the results hand it to the weight distribution (MainViewModel.11: the text of each
    /// network's entry is the diagram it draws).
    /// </summary>
    public partial class AnpNetworkDiagram {
        public string DisplayName => DiagramData;
    

        /// <summary>
        /// The network's header as MainViewModel.72 loads it by: the id of the criterion the network belongs to.
        /// </summary>
        public object Header => CriterionId;
    }
}
