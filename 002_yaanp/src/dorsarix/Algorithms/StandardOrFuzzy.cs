/*
 * Scores a raw indicator value on a 0–100 scale by default, or 0–1 when isCentesimalGrade is
 * false. It can use min–max scaling, ratio scaling, a trapezoid around an optimal band, or a
 * formula string evaluated by FormulaHelper. The methods are static and independent, with no
 * shared state.
 */
using AnpLib.FormulaRelated;

namespace yaanp.Algorithms
{
    /// <summary>
    /// 标准化处理或模糊化
    /// </summary>
    public class StandardOrFuzzy
    {
        /// <summary>
        /// 零一化
        /// </summary>
        public static double ZeroOne(double x, double min, double max, bool isBenifit, bool isCentesimalGrade = true)
        {
            // Benefit maps min to 0 and max to 100, and cost reverses this. For example, x=7,
            // min=5, max=10 gives 40 for benefit and 60 for cost.
            double y;
            //实际上还是线性变换
            if (isBenifit)
                if (isCentesimalGrade)
                    y = 100 * (x - min) / (max - min);
                else
                    y = (x - min) / (max - min);
            else
                if (isCentesimalGrade)
                    y = 100 * (max - x) / (max - min);
                else
                    y = (max - x) / (max - min);
            return y;
        }

        /// <summary>
        /// 线性的
        /// </summary>
        public static double Linear(double x, double min, double max, bool isBenifit, bool isCentesimalGrade = true)
        {
            double y;
            // Benefit divides x by max, and cost divides min by x, so the best value scores 100.
            // For example, min=2, max=10, x=5 gives 50 for benefit and 40 for cost.
            if (isBenifit)
                if (isCentesimalGrade == true)
                    y = 100 * x / max;
                else
                    y = x / max;
            else
                if (isCentesimalGrade == true)
                y = 100 * min / x;
            else
                y = min / x;
            return y;
        }

        /// <summary>
        /// 最优区间
        /// </summary>
        public static double OptimalRange(double x, double tMin, double bMin, double bMax, double tMax, bool isCentesimalGrade = true)
        {
            double y;
            // Trapezoid shape: the score is full inside [bMin,bMax], falls linearly to 0 toward
            // tMin and tMax, and is 0 at or beyond them. For example, tMin=0, bMin=10, bMax=20,
            // tMax=30, x=25 gives 100*(1-5/10)=50.
            if (isCentesimalGrade)
            {
                if (x > tMin && x < bMin) y = 100d * (1d - (bMin - x) / (bMin - tMin));
                else
                if (x >= bMin && x <= bMax) y = 100;
                else
                if (x > bMax && x < tMax) y = 100d * (1d - (x - bMax) / (tMax - bMax));
                else
                    y = 0;
            }
            else
            {
                if (x > tMin && x < bMin) y = 1d - (bMin - x) / (bMin - tMin);
                else
                if (x >= bMin && x <= bMax) y = 1;
                else
                if (x > bMax && x < tMax) y = 1d - (x - bMax) / (tMax - bMax);
                else
                    y = 0;
            }
            return y;
        }

        public static double CalcFormula(double x, string formula, bool isCentesimalGrade = true)
        {
            double y;
           
            // isCentesimalGrade is not applied here, so the result is whatever the formula yields
            // for x.
            y = FormulaHelper.FormulaCalc(formula, x);
            return y;
        }

    }
}
