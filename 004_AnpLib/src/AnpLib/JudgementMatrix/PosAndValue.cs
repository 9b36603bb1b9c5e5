/*
 * Pairs a double with the row and column it came from, so matrix entries can be sorted by value
 * while keeping their position.
 */
using System;

namespace AnpLib.JudgementMatrix
{
    public class PosAndValue : IComparable
    {
        private double _value;
        private int _row, _column;

        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }
        public int Column
        {
            get { return _column; }
            set { _column = value; }
        }

        public PosAndValue(double val, int row, int col)
        {
            _value = val;
            _row = row;
            _column = col;
        }

        /// <summary>
        /// Compares by Value only and ignores Row and Column. The argument is cast, so passing
        /// anything but a PosAndValue throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            return _value.CompareTo(((PosAndValue)obj).Value);
        }
    }
}
