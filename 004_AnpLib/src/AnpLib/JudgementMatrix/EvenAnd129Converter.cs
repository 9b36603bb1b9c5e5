namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// Converts between the 1-9 reciprocal scale (1/9 ... 1 ... 9) and the signed even scale on
    /// which one scale step is 2.0: 1 is 0, 2 is 2, 9 is 16, 1/2 is -2 and 1/9 is -16. Values
    /// between two scale points map linearly between their even values.
    /// </summary>
    public static class EvenAnd129Converter
    {
        public static double GetEvenFrom129(double value)
        {
            if (value >= 1.0)
                return 2.0 * (value - 1.0);
            return -2.0 * (1.0 / value - 1.0);
        }

        public static double Get129FromEven(double even)
        {
            if (even >= 0.0)
                return 1.0 + even / 2.0;
            return 1.0 / (1.0 - even / 2.0);
        }

        /// <summary>
        /// The level of an even-scale value counted from 1/9: -16 (1/9) is 1, 0 (1) is 9 and
        /// 16 (9) is 17.
        /// </summary>
        public static double TransFromEvenTo0To17(double even)
        {
            return even / 2.0 + 9.0;
        }
    }
}
