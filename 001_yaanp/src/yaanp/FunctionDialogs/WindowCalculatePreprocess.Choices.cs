namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// The dialog's choices under the names the calculation reads them by (MainViewModel.EndPreProcessOfCalcNormally).
    /// </summary>
    public partial class WindowCalculatePreprocess
    {
        public int FillMethodNo => SelectedFillMethod;

        public bool AdjustMatrix => IsAdjustMatrices;
    }
}
