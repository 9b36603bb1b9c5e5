namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// The mirrored judgement of a value on this scale (MainViewModel.24): what GetDiagonalValue gives.
    /// </summary>
    public partial class PairwiseScale
    {
        public double GetReciprocal(double val)
        {
            return GetDiagonalValue(val);
        }
    }
}
