
namespace AnpLib.DataStructure
{
    /// <summary>
    /// The id of the node's element, as MainViewModel.71 (the sensitivity tree) reads it.
    /// </summary>
    public partial class AhpTreeNode
    {
        public string ElementId => Element?.Id;

    /// <summary>
    /// The id of the node's element, as MainViewModel.15 reads it.
    /// </summary>
        public string GetOppElement()
        {
            return Element.Id;
        }
    }
}
