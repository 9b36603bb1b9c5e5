namespace AnpLib.DataStructure
{
    /// <summary>
    /// Whether the control tree holds the criterion a network belongs to (the calculation builds supermatrices
    /// for those networks).
    /// </summary>
    public partial class AhpTree
    {
        public bool ContainsNetwork(string networkId)
        {
            return networkId != null && GetNodeById(networkId) != null;
        }
    }
}
