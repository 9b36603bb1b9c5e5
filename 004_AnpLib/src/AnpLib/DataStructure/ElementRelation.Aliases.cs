namespace AnpLib.DataStructure
{
    /// <summary>
    /// The names the alternatives setting (MainViewModel.RibbonAlternativeSettingClick) marks a relation by:
    /// its header (the element's text and its cluster's text, as the setting names a chosen node) and whether it is an
    /// alternative.
    /// </summary>
    public partial class ElementRelation
    {
        public string Header => NodeText + " " + ClusterText;

        public bool ForAlternative
        {
            get => IsAlternative;
            set => IsAlternative = value;
        }
    

        /// <summary>
        /// The relation's name (element and cluster) as MainViewModel.12 matches it: its text.
        /// </summary>
        public string RelationName => Text;
    }
}
