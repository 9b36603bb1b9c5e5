/*
 * Shared constants for the ANP library: comparison tolerances from 1e-6 down to 1e-100, iteration
 * and power limits, default ids and texts, and a matrix missing-value marker. Most members are
 * const, so the compiler copies their values into calling code, and callers must be recompiled
 * after a change. The newline string and the column bounds are mutable static fields set by the
 * static constructor. A separate class returns a localized failure message, picking its language
 * from the current thread's UI culture each time it is read.
 */
using System;
using System.Windows;

namespace AnpLib
{
    /// <summary>
    /// 常量区
    /// </summary>
    public class Const
    {

        #region 自动加载的部分

        /// <summary>
        /// 不同系统的换行符是不同的 \n\r or \n
        /// </summary>
        public static string EnterNewLineChars;

        /// <summary>
        /// Runs once, before the first use of a static field of this class. Reading a const member
        /// does not trigger it, because const values are compiled into the caller.
        /// </summary>
        static Const()
        {
            EnterNewLineChars = Environment.NewLine;
            // These bounds are plain static fields, not const, so any assignment elsewhere changes
            // them for every caller in the process.
            MaxColumnNumber = 99999;
            MinColumnNumber = -99999;
        }
        #endregion



        #region Id和textmainstring相关，无法集中到AnpElements，否则，触发AnpElements的静态构造函数，导致本文件静态构造函数死锁

        // 缺省的目标Id-文本内容和准则Id-文本内容
        public const string DefaultGoalId = "DEFAULT-GOAL-C86B2B73F9";
        public const string DefaultControlCriterionId = "DEFAULT-CRITERION-C86B2B73F9";

        /// <summary>
        /// 缺省AnpCriterion网中的#AnpCtrlGoal
        /// </summary>
        public const string DefaultGoalMainText = "#AnpCtrlGoal";

        /// <summary>
        /// 缺省AnpCriterion网中的#AnpCtrlCriterion
        /// </summary>
        public const string DefaultControlCriterionMainText = "#AnpCtrlCriterion";

        // 公用占位符
        public const string ExpertIdOfAggregated = "#ExpertAggregated";

        /// <summary>
        /// A matrix entry that is exactly -1.0 is read as missing, so this value cannot also serve
        /// as a real entry.
        /// </summary>
        public const double NaValueOfMatrix = -1.0d; // 对于矩阵，无效、缺失值。

        #endregion

        #region 小于判断，两个数小于此值则认为是相等。

        // 用于判断两个数的小于系数
        // 这是根据用户要求设定的，用户不希望在判断时关心两个数之间比较后的差距
        // 经此判定为相等后，这是一个可选值，1 : 1
        public const double DoubleDeltaLess = 1e-6; // 0.000001

        /// <summary>
        /// 若用于AHP判定，两数小于此系数，则认为是相等。
        /// </summary>
        public const double DoubleDelta = 1e-8;

        /// <summary>
        /// 有些计算需要比较精确
        /// </summary>
        public const double DoubleDeltaMorePrecise = 1e-12;

        /// <summary>
        /// 要求极度精确的计算
        /// </summary>
        public const double DoubleDeltaPreciseest = 1e-50;

        /// <summary>
        /// The tolerances decrease in this order: DoubleDeltaLess, DoubleDelta,
        /// DoubleDeltaMorePrecise, DoubleDeltaPreciseest, then this zero threshold.
        /// </summary>
        public const double DoubleZero = 1e-100;

        #endregion

        /// <summary>
        /// 最大的矩阵值
        /// </summary>
        public static int MaxColumnNumber;

        /// <summary>
        /// 最小的矩阵值
        /// </summary>
        public static int MinColumnNumber;

        #region 最大迭代次数
        /// <summary>
        /// 缺省的最大迭代次数
        /// </summary>
        public const int MaxIterationCountBasic = 5000;

        /// <summary>
        /// 新体系算法的最大迭代次数
        /// </summary>
        public const int MaxIterationCountNewHierarchy = 1000;
        #endregion


        public const int IrreducibleMaxPowerTimes = 100; // 求解矩阵的本征向量时，最大的幂次


        #region 模型不可约、不可分解的方法判定
        public const int MaxInnerDependenceCyclicLoopTimes = 1000; // 求内部依赖的极限矩阵时，循环判定多少次。

        // 幂次。极限矩阵求解时，次幂的最大次数。底层四叉树求解耗时的可能性甚大。
        public const int MaxLimitPowerTimesLow    = 2;   // 有超级矩阵块的，或真目标-内部依赖的超级矩阵可能的极限矩阵。
        public const int MaxLimitPowerTimesMiddle = 8;   // 无穷大矩阵。24=8字节(全局标准模式的数字精度) * 3
        public const int MaxLimitPowerTimesHigh   = 16;  // 有无穷大矩阵。32=8字节(扩展模式的数字精度) * 4
        public const int MaxLimitPowerTimesSuper  = 26;  // 限制的极值，因为.Net Framework双精度浮点数，2的52次方 = 4.5036E+15, 由尾数决定。
        #endregion
    }



    /// <summary>
    /// Holds settings for the optimal-direction check: the iteration limit and the localized text
    /// to show when the check fails.
    /// </summary>
    public class AlgorithmParameters
    {

        #region 最优方向的判断

        // 最优方向判定，最大迭代次数为 100 次
		public const int OptimalDirectionMaxIteration = 100;

        /// <summary>
        /// 最优方向判定失败的提示
        /// </summary>
        public static string OptimalDirectionFailed
        {
            get
            {
                // The culture name is lowercased so that "zh-CN" and "en-US" match the literals
                // below; the lowercasing uses the current culture's casing rules.
                string cultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower();

                if (cultureName == "zh-cn")
                {
                    return "最优方向判定失败";
                }

                if (cultureName == "en-us")
                {
                    return "Failed to determine the optimal direction.";
                }

                // Any culture other than en-us, including the invariant culture with its empty
                // name, falls back to the Chinese text.
                return "最优方向判定失败";
            }
        }

        #endregion
    }
}
