using System;
using AnpLib.Utilities;

namespace AnpLib.JudgementMatrix
{
    public partial class PairwiseScale
    {
        #region variable
        /// <summary>
        /// Sentinel set to -1 by the static constructor; GetSimilarIndexByDoubleValue returns it
        /// when the level string fails to parse.
        /// </summary>
        private static readonly int naValue;
        private ScaleType typeOfScale;
        private Guid scaleId;
        private string scaleName;
        private bool isReciprocal;
        private string equalScaleString;
        /// <summary>
        /// Comma-separated levels, written ascending with as many entries below the equal marker as
        /// above it; VerifyScaleData checks that balance and the parsing, and the index methods
        /// assume this layout.
        /// </summary>
        private string scalesValueString;
        #endregion

        #region properties
        /// <summary>
        ///   Return the integer value means that there is no value.
        /// </summary>
        public static int NaValue { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return naValue; } }

        /// <summary>
        ///   Type of this scale
        /// </summary>
        public ScaleType TypeOfScale { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return typeOfScale; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { typeOfScale = value; } }

        /// <summary>
        ///   Identifier of this scale
        /// </summary>
        public Guid ScaleId { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return scaleId; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { scaleId = value; } }

        /// <summary>
        ///   Scale name
        /// </summary>
        public string ScaleName { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return scaleName; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { scaleName = value; } }

        /// <summary>
        ///   Whether this scale be a reciprocal scale
        /// </summary>
        public bool IsReciprocal { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return isReciprocal; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { isReciprocal = value; } }

        /// <summary>
        ///   Value of equal meaning
        /// </summary>
        public string EqualScaleString { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return equalScaleString; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { equalScaleString = value; } }

        /// <summary>
        ///   Array of scale values (to string)
        /// </summary>
        public string ScalesValueString { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return scalesValueString; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { scalesValueString = value; } }
        #endregion

        #region constructor
        /// <summary>
        /// The -1 stored here is the same number GetSimilarIndexByDoubleValue returns for an input
        /// of -1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static PairwiseScale()
        {
            // This is for readonly property.
            naValue = -1;
        }

        /// <summary>
        ///   Initialization
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PairwiseScale()
        {
            // Same 17-entry layout as the Scale19 branch of the other constructor: eight levels on
            // each side of 1.
            TypeOfScale = ScaleType.Scale19;
            IsReciprocal = true;
            ScaleName = "9点スケール";
            EqualScaleString = "1/1";
            ScalesValueString = "1/9,1/8,1/7,1/6,1/5,1/4,1/3,1/2,1,2,3,4,5,6,7,8,9";
        }

        /// <summary>
        ///   Initialization
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PairwiseScale(ScaleType scaleType)
        {
            TypeOfScale = scaleType;

            switch (scaleType)
            {
                // An unrecognised ScaleType falls through to the Scale19 settings, while
                // TypeOfScale keeps the value that was passed in.
                default:
                case ScaleType.Scale19:
                {
                    ScaleName = "9点スケール";
                    ScalesValueString = "1/9,1/8,1/7,1/6,1/5,1/4,1/3,1/2,1,2,3,4,5,6,7,8,9";

                    break;
                }

                case ScaleType.Scale15:
                {
                    ScaleName = "7点スケール";
                    ScalesValueString = "1/5,1/4,1/3,1/2,1,2,3,4,5";

                    break;
                }

                case ScaleType.Scale13:
                {
                    ScaleName = "6点スケール";
                    ScalesValueString = "1/3,1/2,1,2,3";

                    break;
                }

                case ScaleType.Scale12:
                {
                    ScaleName = "5点スケール";
                    ScalesValueString = "1/2,1,2";

                    break;
                }
            }

            // Set after the switch because every branch uses the same marker and reciprocal mode;
            // each branch's list has 1 at its centre with equal counts on both sides, so
            // VerifyScaleData accepts it.
            EqualScaleString = "1/1";
            IsReciprocal = true;
        }
        #endregion

        #region methods
        /// <summary>
        ///   Verify whether the setting value of altenative scale are valid.
        /// </summary>
        /// <returns>True if no failure found, otherwise return false.</returns>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool VerifyScaleData()
        {
            int countBefore;
            int i;
            int countAfter;
            bool isBeforeEqual;
            string[] values;

            countBefore = 0;
            countAfter = 0;
            isBeforeEqual = true;
            values = ScalesValueString.Split(new char[]
            {
                ','
            });

            // Entries before the first marker count as lower levels, and later non-marker entries
            // count as upper levels; the default list gives 8 and 8.
            for (i = 0; i < values.Length; i++)
            {
                // The marker matches by value, so "1/1" marks the level written "1".
                if (IsEqualScale(values[i]) == true)
                {
                    isBeforeEqual = false;
                    continue;
                }

                if (isBeforeEqual == true)
                {
                    countBefore = countBefore + 1;
                }
                else
                {
                    countAfter = countAfter + 1;
                }
            }

            // An unbalanced list fails here before any parse check. A list with no marker also
            // fails, because every entry then counts as lower and countAfter stays 0.
            if (countBefore != countAfter)
            {
                return false;
            }

            try
            {
                for (int j = 0; j < values.Length; j++)
                {
                    NumberConvertor.ToDouble(values[j]);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///   Whether the level string has the value of the equal marker
        /// </summary>
        private bool IsEqualScale(string value)
        {
            try
            {
                // Both sides are parsed and compared within Const.DoubleDelta. A failure to parse
                // either the entry or the marker counts as not equal instead of throwing, so
                // callers can test unparsable entries without a try block.
                return Math.Abs(NumberConvertor.ToDouble(value) - NumberConvertor.ToDouble(EqualScaleString)) < Const.DoubleDelta;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        ///   Get scale values as numbers
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double[] GetScaleValues()
        {
            int i;
            string[] valueStrings;
            double[] values;

            valueStrings = ScalesValueString.Split(new char[]
            {
                ','
            });
            // The array is sized before parsing, but one bad entry discards it and returns null,
            // which callers such as GetSimilarIndexByDoubleValue must check.
            values = new double[valueStrings.Length];

            try
            {
                for (i = 0; i < valueStrings.Length; i++)
                {
                    values[i] = NumberConvertor.ToDouble(valueStrings[i]);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return values;
        }

        /// <summary>
        ///   Get number of scale level
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int NumberOfScaleLevel()
        {
            int count;
            int n;
            string[] values;

            values = ScalesValueString.Split(new char[]
            {
                ','
            });
            count = 0;
            n = 0;

            // Counts entries before the first marker; the +1 adds the marker level itself. The
            // default list gives 8 + 1 = 9, and "1/2,1,2" gives 2. Without a marker, the result is
            // the entry count plus one.
            while (n < values.Length)
            {
                if (IsEqualScale(values[n]) == true)
                {
                    break;
                }

                count++;
                n++;
            }

            return count + 1;
        }

        /// <summary>
        ///   Get index of string by specified index referening with center 
        /// </summary>
        /// <param name="index">Index that want to get string</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetScaleLevelStringByIndex(int index)
        {
            string[] values;
            int center;

            values = ScalesValueString.Split(new char[]
            {
                ','
            });
            // Position of the middle entry in an odd-length symmetric list, for example 8 (the
            // value 1) for 17 entries.
            center = values.Length / 2;

            // index is a signed offset where both 1 and -1 land on center. For the default list, 2
            // gives position 9 ("2"), -2 gives 7 ("1/2"), 9 gives 16 and -9 gives 0. Zero takes
            // the else branch and gives center + 1. Offsets past these ends index outside the
            // array and throw.
            if (index > 0)
            {
                return values[center + index - 1];
            }
            else
            {
                return values[center + index + 1];
            }
        }

        /// <summary>
        ///   Get index of string by specified index (zero-based index) referening with center 
        /// </summary>
        /// <param name="index">Index that want to perform referening referenced with center</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetZeroBasedScaleLevelByIndex(int index)
        {
            int center, result;

            // Indexes at or beyond the column limits return the limit constants themselves, not a
            // mapped array position.
            if (index >= Const.MaxColumnNumber)
            {
                return Const.MaxColumnNumber;
            }

            if (index <= Const.MinColumnNumber)
            {
                return Const.MinColumnNumber;
            }

            // Same offset-to-position mapping as GetScaleLevelStringByIndex, without reading the
            // entry.
            center = ScalesValueString.Split(new char[] { ',' }).Length / 2;
            if (index > 0)
            {
                result = center + index - 1;
            }
            else
            {
                result = center + index + 1;
            }

            return result;
        }

        /// <summary>
        ///   Get scale value by specified index with reference to center index 
        /// </summary>
        /// <param name="index">Scale index that want to get a value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetScaleLevelValueByIndex(int index)
        {
            // Neither out-of-range offsets nor NumberConvertor parse errors are caught here; both
            // reach the caller.
            return NumberConvertor.ToDouble(GetScaleLevelStringByIndex(index));
        }

        /// <summary>
        ///   Get index by specified index referenced with center 
        /// </summary>
        /// <param name="indexZeroBased">Index zero-based</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetIndexByZeroBasedIndex(int indexZeroBased)
        {
            int levelCount;

            // Inverse of the offset mapping, built on the lower-level count plus one. With the
            // default levelCount of 9, position 8 maps to 1, 0 to -9, 7 to -2, 9 to 2 and 16 to 9.
            levelCount = NumberOfScaleLevel();

            if (indexZeroBased == levelCount - 1)
            {
                return 1;
            }

            if (indexZeroBased < levelCount)
            {
                return indexZeroBased - levelCount;
            }
            else
            {
                return (indexZeroBased - levelCount) + 2;
            }
        }

        /// <summary>
        ///   Get index of alternative scale level by specified value
        /// </summary>
        /// <param name="val">Scale value</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetSimilarIndexByDoubleValue(double val)
        {
            double[] values;
            double lower, width;
            double middle;
            int i;
            int upperIndex;

            // An input of -1 returns -1 directly, the same number as NaValue, before the levels
            // are parsed.
            if (Math.Abs(val + 1d) < 1e-8)
            {
                return -1;
            }

            values = GetScaleValues();

            if (values == null)
            {
                return NaValue;
            }

            // Values outside the first and last levels clamp to the column limit constants. This
            // step and the search below rely on the levels being ascending.
            if (val < values[0])
            {
                return Const.MinColumnNumber;
            }

            if (val > values[values.Length - 1])
            {
                return Const.MaxColumnNumber;
            }

            upperIndex = 0;

            // Stops at an exact match within 1e-8 or at the first level above val. Since val lies
            // within range and a match at position 0 returns early, upperIndex is at least 1 after
            // the break.
            for (i = 0; i < values.Length; i++)
            {
                if (Math.Abs(val - values[i]) < 1e-8)
                {
                    return GetIndexByZeroBasedIndex(i);
                }

                if (val < values[i])
                {
                    upperIndex = i;
                    break;
                }
            }

            lower = values[upperIndex - 1];
            width = values[upperIndex] - lower;
            // Rounds to the nearer neighbour by arithmetic midpoint, with ties going up. For
            // example, 2.6 between 2 and 3 reaches midpoint 2.5 and returns offset 3, while 0.4
            // between 1/3 and 1/2 falls below about 0.417 and returns -3.
            middle = lower + (width / 2d);

            if (val >= middle)
            {
                return GetIndexByZeroBasedIndex(upperIndex);
            }

            return GetIndexByZeroBasedIndex(upperIndex - 1);
        }

        /// <summary>
        ///   Method how to get a diagonal value of matrix.
        ///   If this scale is reciprocal, return 1 / specified value, 
        ///   and if no reciprocal and reciprocal is false, return 1 - specified value.
        /// </summary>
        /// <param name="val">Value to calculate</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double GetDiagonalValue(double val)
        {
            // Reciprocal scales pair 4 with 0.25; a val of 0 gives positive infinity under double
            // division rather than an exception.
            if (IsReciprocal == true)
            {
                return (1d / val);
            }

            // Non-reciprocal scales pair a value with its complement to one, for example 0.3 with
            // 0.7.
            return (1d - val);
        }
        #endregion
    }
}
