namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// MainViewModel.24 matches the matrices of one network of an old and a new model by this name: the network's id
    /// (the control criterion it belongs to).
    /// </summary>
    public partial class JudgementMatricesOfANetwork
    {
        public string ClusterName => NetworkId;
    }
}
