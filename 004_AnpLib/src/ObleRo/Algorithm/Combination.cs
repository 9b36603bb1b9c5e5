/*
 * Enumerates every r-element combination of the integers 1 to n in lexicographic order and stores
 * each one as its own list. The constructor records n and r and presizes the result list to C(n,
 * r), or to 2 to the power n when r is -1. RCombination seeds a working array with 1..r and
 * advances it in place through GetNextCombination. It copies each state into the result until the
 * array equals the final combination n-r+1..n. The result list is never cleared, so calling
 * RCombination again appends the same combinations a second time.
 */
using System;
using System.Collections.Generic;

namespace AnpLib.Algorithm
{
    public class Combination
    {
        #region Definition

        private List<List<int>> resultArray; //储存结果
        private List<int> combin; //临时存储一次结果
        private int n = -1; //集合元素个数
        private int r = -1; //组合数个数

        #endregion Definition

        #region Constructor

        public Combination(int n, int r)
        {
            // A value of -1 marks r as unset; RCombination then returns false and adds nothing.
            if (r == -1)
            {
                resultArray = new List<List<int>>((int)Math.Pow(2, n));
                this.r = -1;
            }
            else
            {
                var combAmount = GetCombAmount(n, r); //预估结果集数量
                resultArray = new List<List<int>>(combAmount);
                this.r = r;
            }

            this.n = n;
        }

        #endregion Constructor

        #region Private Functions

        /// <summary>
        /// Computes C(n, r) as the product of n-r+1 through n divided by r!; for n=7, r=4 that is
        /// 4*5*6*7 = 840 over 24, giving 35.
        /// </summary>
        private int GetCombAmount(int n, int r)
        {
            ulong R;
            ulong response;
            int j;

            R = Factorial(r);
            response = 1;
            j = n - r + 1;
            while (j <= n)
            {
                response *= (ulong)j;
                j++;
            }

            return (int)(response / R);
        }

        /// <summary>
        /// Multiplies 1 through n, so any n of zero or less yields 1.
        /// </summary>
        private ulong Factorial(int n)
        {
            ulong response = 1;
            var i = 1;
            while (i <= n)
            {
                response *= (ulong)i;
                i++;
            }

            return response;
        }

        #endregion Private Functions

        #region Public Functions

        public int N
        {
            get
            {
                return n;
            }
            set
            {
                n = value;
            }
        }

        public int R
        {
            get
            {
                return r;
            }
            set
            {
                r = value;
            }
        }

        public List<List<int>> CombinationResult
        {
            get
            {
                return resultArray;
            }
        }

        /// <summary>
        /// <para>原理：</para>
        /// <para>1、首先生成结果数组Aray，数组长度是r；</para>
        /// <para>2、同理生成数组LastArray[r]，存储最后的状态；</para>
        /// <para>3、第一个结果即是1,2,3.....r；</para>
        /// <para>4、之后的每个结果是在前一个结果的基础上，从最后一位往前面遍历</para>
        /// <para>&#160;&#160;&#160;4.1、如果发现某一位没有达到最大值，则此位加1</para>
        /// <para>&#160;&#160;&#160;4.2、以递加上去的数为基础（从左往右），顺序放上后面数</para>
        /// <para>&#160;&#160;&#160;4.3、比如n=7;r=4;则第一个组合结果：1、2、3、4，第二个结果：1、2、3、5</para>
        /// </summary>
        public bool RCombination()
        {
            int[] firstArray; //第一组结果，即1,2,3....r
            int[] lastArray; //每组结果的最极限值
            int[] currentArray; //当前的每组值
            int step; //数组遍历长度

            if (r == -1)
            {
                return false;
            }

            if (r > n)
            {
                return false;
            }

            //存储第一组组合结果，即1，2,3....
            firstArray = new int[r];

            //存储极端条件，即如果极端条件达到，则程序自动结束
            lastArray = new int[r];

            //存储每次所得的组合结果
            currentArray = new int[r];

            for (step = 0; step <= r - 1; step++)
            {
                firstArray[step] = step + 1; //设置每组初值
                // Position step can reach at most n-r+step+1; for n=7, r=4 the limits are 4,5,6,7,
                // which is also the last combination.
                lastArray[step] = n - r + step + 1; //设置每组的极值
                currentArray[step] = firstArray[step];
            }

            combin = new List<int>(firstArray.Length); //申明一个可以存储每次结果的combin
            for (int i = 0; i < firstArray.Length; i++)
            {
                combin.Add(firstArray[i]);
            }

            resultArray.Add(combin); //将combin放入Result中

            // The check runs before advancing, so when r equals n or r is 0 the first combination
            // already matches the limits and exactly one result is stored.
            while (!EqualArray(currentArray, lastArray)) //如果当前所得的组合值已经达到极限值，则停止遍历
            {
                GetNextCombination(currentArray); //按步骤4求出下一组结果

                // A fresh list is needed for every result because currentArray is mutated in place
                // on each step.
                combin = new List<int>(currentArray.Length);
                for (int i = 0; i < currentArray.Length; i++) //输出１次currentArray存储的结果
                {
                    combin.Add(currentArray[i]);
                }

                resultArray.Add(combin);
            }

            return true;
        }

        private bool EqualArray(int[] firstArray, int[] lastArray)
        {
            for (int i = 0; i < firstArray.Length; i++)
            {
                if (firstArray[i] != lastArray[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Scans from the right for the last position below its limit n-(r-1-begin), increments it
        /// and refills every later position with consecutive values; for n=7, r=4 and 1,2,6,7,
        /// positions 3 and 2 are at their limits, so position 1 becomes 3, giving 1,3,4,5.
        /// </summary>
        private void GetNextCombination(int[] currentArray)
        {
            int begin;
            int step;
            begin = r - 1;
            while (begin >= 0 && currentArray[begin] >= n - (r - 1 - begin))
            {
                begin = begin - 1;
            }

            // -1 means every position is at its limit, so the array is left unchanged.
            if (begin == -1)
            {
                return;
            }

            currentArray[begin] = currentArray[begin] + 1;
            for (step = 1; step <= r - 1 - begin; step++)
            {
                currentArray[begin + step] = currentArray[begin + step - 1] + 1;
            }
        }
        #endregion Public Functions
    }
}
