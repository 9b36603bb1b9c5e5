namespace AnpLib.JudgementMatrix.SuperMatrixRelated
{
    /// <summary>
    /// The supermatrix's values as the calculation reads them.
    /// </summary>
    public partial class SuperMatrix
    {
        public double[][] array => GetSuperMatrixArray();
    }
}
