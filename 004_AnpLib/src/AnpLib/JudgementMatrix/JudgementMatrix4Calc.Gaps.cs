namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// Names the sensitivity-analysis dialog (WindowSensitiveAnalysis .7 and .10) reads a calculated matrix under:
    /// the compared elements, the element and cluster the matrix is for, and the pair [0] ids, [1] weights.
    /// </summary>
    public partial class JudgementMatrix4Calc
    {
        public string[] ElementIds => LowerElementsId;

        public string TargetId => UpperElementID;

        public string ClusterId => OwnerClusterID;

        public object ModelElement => UpperElementID;

        public object this[int index] => index == 0 ? (object)LowerElementsId : Weights;
    }
}
