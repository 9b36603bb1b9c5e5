
namespace AnpLib.DataStructure
{
    /// <summary>
    /// A network is known by its control criterion's id (JudgementMatrices.CalcNetworkMatricesAndGenSuperMatrix
    /// matches it so); the results and the calculation read that id under these names.
    /// </summary>
    public partial class AnpNetwork
    {
        public string Id => CtrlCriterionId;

        public string ElementId => CtrlCriterionId;

        /// <summary>
        /// The network's structure, which its supermatrices are built for.
        /// </summary>
        public NetworkType SuperMatrixIndex => StructureType;


        public string RootLabel => CtrlCriterionId;
    

        /// <summary>
        /// The network's name as the relation grid (MainViewModel.12) keys its columns: the id of its control criterion.
        /// </summary>
        public string NameAndSupermatrix => CtrlCriterionId;
    }
}
