namespace yaanp.Models
{
    /// <summary>
    /// The matrix of a survey entry under the names the survey workbook's export reads them (MainViewModel.19): its
    /// id, the owner element that selects it, and the cluster of its upper element (the module its title names).
    /// </summary>
    public partial class MatrixInfo4Survey
    {
        public string MatrixId => Uuid;

        public string ConditionForMatrix => OwnerId;

        public string ModuleTitle => ClusterIdOfUpperElement;
    }
}
