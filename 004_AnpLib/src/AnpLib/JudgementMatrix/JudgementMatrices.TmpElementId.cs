namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// MainViewModel.23 hands this on to MainModel.TmpElementId after generating the matrices; nothing reads it.
    /// </summary>
    public partial class JudgementMatrices
    {
        public string TmpElementId { get; set; }
    }
}
