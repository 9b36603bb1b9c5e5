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
    }
}
namespace AnpLib.DataStructure
{
    /// <summary>
    /// Names the sensitivity analysis (MainViewModel.15, WindowSensitiveAnalysis.7) reads a network under: the
    /// control criterion it stands for.
    /// </summary>
    public partial class AnpNetwork
    {
        public string RootLabel => CtrlCriterionId;
    }
}
