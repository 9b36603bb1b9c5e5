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
    }
}
