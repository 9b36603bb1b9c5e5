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
        /// The limit-matrix calculations of the network's structure that the other limit methods call.
        /// </summary>
        public LimitMatrixCalculation LimitMatrixCalc => new LimitMatrixCalculation(NetworkStructureType);

        public class LimitMatrixCalculation
        {
            private readonly NetworkType _networkStructureType;

            public LimitMatrixCalculation(NetworkType networkStructureType)
            {
                _networkStructureType = networkStructureType;
            }

            /// <summary>
            /// The new hierarchical limit (LimitMatrixCalculator.CalcLimitMatrixNewHierarchy), the limit taken
            /// before the reform or not.
            /// </summary>
            public double[][] CalcLimitMatrixByPower(double[][] matrix, bool doLimitBeforeReform)
            {
                return LimitMatrixCalculator.CalcLimitMatrixNewHierarchy(_networkStructureType, matrix, doLimitBeforeReform);
            }

            /// <summary>
            /// The limit by the sinks formula (LimitMatrixCalculator.CalcLimitMatrixSinks), its columns normalized or not.
            /// </summary>
            public double[][] CalcLimitMatrixByItemWeight(double[][] matrix, bool normalizeLimitB)
            {
                return LimitMatrixCalculator.CalcLimitMatrixSinks(_networkStructureType, matrix, normalizeLimitB);
            }
        }
    }
}
