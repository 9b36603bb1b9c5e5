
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

    /// <summary>
    /// Names MainViewModel.15 reads the control tree under: the root's id and a node by its id.
    /// </summary>
        public string RootLabel => Root.Element.Id;

        public AhpTreeNode Search(string elementId)
        {
            return GetNodeById(elementId);
        }
    }
}
