namespace AnpLib.DataStructure
{
    /// <summary>
    /// The relation's name (element and cluster) as MainViewModel.12 matches it: its text.
    /// </summary>
    public partial class ElementRelation
    {
        public string RelationName => Text;
    }
}
