namespace Common.Anp {
    /// <summary>
    /// The network's header as MainViewModel.72 loads it by: the id of the criterion the network belongs to.
    /// </summary>
    public partial class AnpNetworkDiagram {
        public object Header => CriterionId;
    }
}
