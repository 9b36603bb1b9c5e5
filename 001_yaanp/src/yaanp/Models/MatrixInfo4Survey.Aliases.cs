namespace yaanp.Models
{
    /// <summary>
    /// The matrix of a survey entry under the names the survey workbook's export reads them (MainViewModel.19): its
    /// id (its upper element, as MainModel.GetMatrixByExpertAndMatrixId and the import's keys take it), the owner element that selects it, and the cluster of its upper element (the module its title names).
    /// </summary>
    public partial class MatrixInfo4Survey
    {
        public string MatrixId => UpperId;

        public string ConditionForMatrix => OwnerId;

        public string ModuleTitle => ClusterIdOfUpperElement;
    }
}
