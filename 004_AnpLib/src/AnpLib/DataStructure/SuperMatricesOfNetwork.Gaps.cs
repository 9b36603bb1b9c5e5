using System.Collections.Generic;
using AnpLib.Algorithm;

namespace AnpLib.DataStructure
{
    /// <summary>
    /// The supermatrices of a network under the names the calculation reads and writes them by.
    /// </summary>
    public partial class SuperMatricesOfNetwork
    {
        public string ExpertName => NetworkName;

        public double[][] LimitMatrix
        {
            get => LimitSuperMatrix;
            set => LimitSuperMatrix = value;
        }

        public bool IsConverge
        {
            get => IsHiearhcy;
            set => IsHiearhcy = value;
        }

        public int ConverageCount
        {
            get => CycleTimes;
            set => CycleTimes = value;
        }

        public LimitMatrixCalcMethod CalcMethodOfLimitMatrix
        {
            get => LimitmatrixCalcMethod;
            set => LimitmatrixCalcMethod = value;
        }

        /// <summary>
        /// The ids of the supermatrix's elements, in its order.
        /// </summary>
        public List<string> ElementIds
        {
            get
            {
                var ids = new List<string>();
                var matrix = WeightedSuperMatrix ?? UnweightedSuperMatrix;
                if (matrix == null) return ids;
                for (int i = 0; i < matrix.Dimense; i++) ids.Add(matrix.GetElementIdByIndex(i));
                return ids;
            }
        }

        /// <summary>
        /// The limit-matrix calculations the other limit methods call.
        /// </summary>
        public LimitMatrixCalculation LimitMatrixCalc { get; } = new LimitMatrixCalculation();

        public class LimitMatrixCalculation
        {
            /// <summary>
            /// The limit of the matrix's powers (LimitMatrixCalculator's standard calculation).
            /// </summary>
            public double[][] CalcLimitMatrixByPower(double[][] matrix, bool normalize)
            {
                return LimitMatrixCalculator.CalcLimitMatrixStandard(matrix, normalize, out _, out _);
            }

            /// <summary>
            /// The limit by the elements' weights through the hierarchy (LimitMatrixCalculator's hierarchy calculation).
            /// </summary>
            public double[][] CalcLimitMatrixByItemWeight(double[][] matrix, bool normalize)
            {
                return LimitMatrixCalculator.CalcLimitMatrixHiearhcy(matrix, normalize);
            }
        }
    }
}
