namespace AnpLib.DataStructure
{
    /// <summary>
    /// A cluster's block of the supermatrix under the names the calculation reads it by: first and last index and
    /// the cluster's id.
    /// </summary>
    public partial class SubMatrixInfo
    {
        public int Index => BeginIndex;

        public int IndexEnd => EndIndex;

        public string Text => ClusterId;
    }
}
