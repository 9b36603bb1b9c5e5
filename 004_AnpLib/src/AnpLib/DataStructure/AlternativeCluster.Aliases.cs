
namespace AnpLib.DataStructure
{
    /// <summary>
    /// The name the alternatives setting gives the cluster's alternatives under (MainViewModel.RibbonAlternativeSettingClick).
    /// </summary>
    public partial class AlternativeCluster
    {
        public string NameOfEvaluation => ClusterName;

    /// <summary>
    /// The id of the alternative cluster, as MainViewModel.15 compares it with a network's clusters.
    /// </summary>
        public string GetOppElement()
        {
            return ClusterId;
        }
    }
}
