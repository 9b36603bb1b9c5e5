namespace AnpLib.DataStructure
{
    /// <summary>
    /// The network's name as the relation grid (MainViewModel.12) keys its columns: the id of its control criterion.
    /// </summary>
    public partial class AnpNetwork
    {
        public string NameAndSupermatrix => CtrlCriterionId;
    }
}
