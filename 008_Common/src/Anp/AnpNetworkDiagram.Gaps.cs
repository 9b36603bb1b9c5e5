namespace Common.Anp {
    /// <summary>
    /// The network's diagram as the results hand it to the weight distribution (MainViewModel.11: the text of each
    /// network's entry is the diagram it draws).
    /// </summary>
    public partial class AnpNetworkDiagram {
        public string DisplayName => DiagramData;
    }
}
