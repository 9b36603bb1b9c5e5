namespace AnpLib.DataStructure
{
    /// <summary>
    /// The name the alternatives setting gives the cluster's alternatives under (MainViewModel.RibbonAlternativeSettingClick).
    /// </summary>
    public partial class AlternativeCluster
    {
        public string NameOfEvaluation => ClusterName;
    }
}
