namespace AnpLib.DataStructure
{
    /// <summary>
    /// An integrated weight under the names the calculation reads it by: the element's text, its cluster's text,
    /// the weight, the weight within the cluster and the cluster's index.
    /// </summary>
    public partial class RelationWeight
    {
        public string IdOfElement => NodeText;

        public string NetworkId => ClusterText;

        public double Value => Weight;

        public double ZeroOneNormalize => WeightOfCluster;

        public int Group => ClusterIndex;
    }
}
