namespace yaanp.Controls
{
    /// <summary>
    /// How the matrix view shows a judgement (ResultChartCtrl.14): as a number or as a fraction.
    /// </summary>
    public enum DisplayAsNumberOrFraction
    {
        AsNumber,
        AsFraction
    }
}
