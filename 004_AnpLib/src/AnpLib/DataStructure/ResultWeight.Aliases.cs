namespace AnpLib.DataStructure
{
    /// <summary>
    /// An element's limit weight under the names the calculation reads and writes it by.
    /// </summary>
    public partial class ResultWeight
    {
        public string Id => ElementId;

        public double Value
        {
            get => Weight;
            set => Weight = value;
        }

        public string Text => ClusterText;

        public string ClusterName
        {
            get => ClusterText;
            set => ClusterText = value;
        }

        public int Group
        {
            get => ClusterIndex;
            set => ClusterIndex = value;
        }

        public double ZeroOneNormalize => WeightOfCluster;
    }
}
