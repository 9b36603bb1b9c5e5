namespace yaanp.Controls.Models
{
    /// <summary>
    /// None is last at 2, so the zero default is Adjust, not None.
    /// </summary>
    public enum AdjustOrFill
    {
        Adjust = 0,
        Fill = 1,
        None = 2,
        // the name the matrix-check report's grids give to a judgement left as it was
        NotChange = None
    }
}
