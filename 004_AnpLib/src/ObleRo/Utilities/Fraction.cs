/*
 * Approximates a double by a fraction A/B with a separate sign, using the continued-fraction terms
 * of its absolute value. The main constructor rebuilds fractions from successively longer term
 * prefixes through the ContinuedFraction constructor and keeps the one closest to the input.
 * ToString prints small unit fractions such as "1/4" in the default mode. Otherwise it falls back
 * to the original value formatted with ShowPreciseString.
 */
using Jace;
using System;
using System.Collections.Generic;

namespace AnpLib.Utilities
{
    /// <summary>
    /// 说明: 分数类，适用于测量仪器上的刻标。
    /// </summary>
    public class Fraction
    {
        #region Fields and Properties

        //当前值的正负：false表示正，true表示负
        private bool sign;

        //分子（A/B)
        private uint a;
        public uint A
        {
            get { return a; }
            set { a = value; }
        }

        //分母（A/B)
        private uint b;
        public uint B
        {
            get { return b; }
            set { b = value; }
        }

        //原始值
        private double oriValue;
        /// <summary>
        /// Kept with its sign; ToString returns this formatted value whenever the fraction itself
        /// is not printed.
        /// </summary>
        public double OriValue
        {
            get { return oriValue; }
        }

        //是否是19进制（默认19）
        private bool isScale19;
        public bool IsScale19
        {
            get { return isScale19; }
            set { isScale19 = value; }
        }
      
        //显示精确数字
        private string _showPreciseString;
        public string ShowPreciseString
        {
            get { return _showPreciseString; }
            set { _showPreciseString = value; }
        }

        #endregion

        #region Constructor

        public Fraction()
        {
            this.isScale19 = true;
        }

        public Fraction(double val, string showPreciseString = "F4", bool is19 = true)
        {
            //连分数
            ContinuedFraction confrac;

            //记录数字列表
            List<uint> numberList;

            //临时计数器
            int j;

            //记录主要分数集合
            List<Fraction> fracList;
            List<double> dList;//误差列表

            double error;
            //临时分数
            Fraction fra;
            //记录主要分数的位置
            int li_index;
            int i;
            double d;

            this.isScale19 = true;

            this.oriValue = val;
            this.isScale19 = is19;

            //计算绝对值
            this.sign = (val < 0);
            this._showPreciseString = showPreciseString;
            if (this.sign)
                val = -val;

            #region 直接返回几种常见值

            // Absolute values below 1e-12 become 0/1 with a positive sign, so no continued
            // fraction is built for zero.
            if (val < 0.000000000001)
            {
                //值很小时
                this.a = 0;
                this.b = 1;
                this.sign = false;
                return;
            }

            #endregion

            #region 计算误差值最小的分数值

            //计算连分式
            confrac = new ContinuedFraction(val);

            // The full term list is copied first because confrac.Numbers is cut back and regrown
            // term by term in the loop below.
            numberList = new List<uint>(confrac.Numbers.Count);
            foreach (uint num in confrac.Numbers)
                numberList.Add(num);

            //只保留前面的项，再逐项添加
            j = confrac.IndexZheng - 4;
            if (j < 0)
                j = 0;
            confrac.Numbers.RemoveRange(j, confrac.Numbers.Count - j);

            fracList = new List<Fraction>();//记录主要分数
            dList = new List<double>();//误差列表

            for (; j < numberList.Count; j++)
            {
                confrac.Numbers.Add(numberList[j]);
                // Each candidate evaluates the current prefix; for example, terms [0, 2, 3] give
                // 3/7.
                fra = new Fraction(confrac);

                d = (fra.ToDouble());
                fracList.Add(fra);
                dList.Add((Math.Abs(d - val)));
            }

            //从第1个数开始
            li_index = 0;
            error = 1e100;
            // Strict less-than keeps the earliest, shortest prefix when errors tie.
            for (i = 0; i < dList.Count; i++)
            {
                if (dList[i] < error)
                {
                    li_index = i;
                    error = dList[i];
                }
            }

            // Only a and b are copied; the sign set above stays with this instance, since
            // candidates are always built positive.
            this.a = fracList[li_index].a;
            this.b = fracList[li_index].b;

            #endregion
        }

        /// <summary>
        /// Folds the terms from the last one back: start at last/1, then for each earlier term take
        /// the reciprocal and add that term. For [0, 2, 3]: 3/1, invert to 1/3, add 2 gives 7/3,
        /// invert to 3/7, add 0 gives 3/7.
        /// </summary>
        public Fraction(ContinuedFraction confrac)
        {
            int i;

            this.isScale19 = true;

            this.b = 1;

            this.sign = false;

            this.a = confrac.Numbers[confrac.Numbers.Count - 1];

            for (i = confrac.Numbers.Count - 2; i >= 0; i--)
            {
                uint num = confrac.Numbers[i];

                //倒数
                this.Invert();

                a = a + b * num;
            }
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            string strPositive;

            // In this mode only numerator 1 with denominator up to 9 prints as a fraction. 1/4
            // gives "1/4", while 3/4 prints 0.75 as "0.7500" with F4. Zero (a = 0) also takes the
            // formatted path.
            if (isScale19)
            {
                //用于5和2的结果
                if (b > 9 || a != 1)
                    return oriValue.ToString(_showPreciseString);
            }

            //前面是否是正数或负数标志位
            if (sign)
                strPositive = "-";
            else
                strPositive = string.Empty;

            return strPositive + a.ToString() + (b == 1 ? "" : "/" + b.ToString());
        }

        /// <summary>
        /// 转换为小数
        /// </summary>
        public double ToDouble()
        {
            double val = (double)a / b;
          
            return (sign ? -val : val);
        }

        #endregion

        #region Private Methods

    
        /// <summary>
        /// 倒数
        /// </summary>
        private void Invert()
        {
            // Swapping numerator and denominator gives the reciprocal; the sign is not touched.
            uint bak = a;
        
            //交换
            a = b;
            b = bak;
        }
      
        #endregion
    }
}
