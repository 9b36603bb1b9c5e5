namespace yaanp.Models
{
    /// <summary>
    /// The name setter MainViewModel.71 (AddChildrenToItem4Sensitive) calls: the item's shown text and full text.
    /// </summary>
    public partial class MatrixItemOfTree
    {
        public void SetItemName(string name)
        {
            Text = name;
            FullText = name;
        }
    }
}
