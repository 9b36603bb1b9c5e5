/*
 * Turns two survey scores into one comparison value with static methods that share no state:
 * Reciprocal returns x/y, clamped to [1/scaleNumber, scaleNumber] unless canLargeThanScaleLimit is
 * true, and Complementation returns x's share of x+y.
 */
namespace Common.WjxSurvey
{
    /// <summary>
    /// 标度值转换器
    /// 注此数值转换仅适用于调查的数值标度
    /// </summary>
    public class ScaleValueConverter
    {
        public static double Reciprocal(double x,double y,int scaleNumber,bool canLargeThanScaleLimit)
        {
            /*
             *例如（标度为9，不允许越界）：
             *  9   x=5,y=7       值=5/7
             *  9   x=1,y=9       值=1/9
             *  9   x=0,y=9       值=1/9
             *
             *  值为x/y
             *  不允许越界时，若值大于标度上限，则取标度上限scaleNumber
             *  若值小于标度下限，则取1/scaleNumber
             *  允许越界时直接取x/y
             */

            double value = 0;
            if(!canLargeThanScaleLimit)
            {
                value = x / y;
                if (value > scaleNumber) value = scaleNumber;
                else if (value < 1.0 / scaleNumber) value = 1.0 / scaleNumber;
            }
            else
            {
                // Double division does not throw: y = 0 gives infinity, or NaN when x is also 0.
                value = x / y;
            }

            return value;
       
        }

        public static double Complementation(double x,double y)
        {
            double sum = x + y;
            // Example: x=3, y=1 gives 3/4 = 0.75. x and y both 0 yields NaN.
            return x / sum;
        }
    }
}
