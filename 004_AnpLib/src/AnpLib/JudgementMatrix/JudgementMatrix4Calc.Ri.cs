namespace AnpLib.JudgementMatrix
{
    public partial class JudgementMatrix4Calc
    {
        //------------------------------------------------------------
        // <T>取得n阶矩阵的随机一致性指标RI。</T>
        //
        // Read from the RI table in memory; without a table, or for an order outside 1 to 100,
        // it is -1, which the callers report as a CR of -1.
        //------------------------------------------------------------
        private double GetRiByN(int n)
        {
            if (_riList == null || n < 1 || n > _riList.ArrayRi.Length)
                return -1.0;
            return _riList.GetRiByNFromMem(n);
        }
    }
}
