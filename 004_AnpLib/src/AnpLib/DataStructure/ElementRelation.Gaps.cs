namespace AnpLib.DataStructure
{
    /// <summary>
    /// The names the alternatives setting (MainViewModel.RibbonAlternativeSettingClick) marks a relation by:
    /// its header text and whether it is an alternative.
    /// </summary>
    public partial class ElementRelation
    {
        public string Header => Text;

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
