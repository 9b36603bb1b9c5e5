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
    }
}
