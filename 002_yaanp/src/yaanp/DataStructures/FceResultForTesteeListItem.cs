/*
 * Holds one list entry's name, evaluation value and optional membership text. It exposes the value
 * as fixed-point text and flags whether membership text is present.
 */
using System;

namespace yaanp.DataStructures
{
    public class FceResultForTesteeListItem
    {
        /// <summary>
        /// Decimal places used by EvaValueString; the only constructor always replaces this default
        /// of 2.
        /// </summary>
        private int _digitalNumber = 2;

        public string Name { get; set; }
        public double EvaValue { get; set; }

        public string EvaValueString
        {
            get
            {
                // For example, with 3 places, 1.23456 becomes "1.235".
                return EvaValue.ToString("F" + _digitalNumber.ToString());
            }
        }

        public bool IsShowMembership
        {
            get
            {
                // False for null, empty or whitespace-only text.
                if (EvaStringOfMembership == null ||
                     EvaStringOfMembership.Trim().Length == 0) return false;
                return true;
            }
        }

        public string EvaStringOfMembership { get; set; }

        public FceResultForTesteeListItem(string name, double evaValue, string evaStringOfMembership, int digitalNumber)
        {
            _digitalNumber = digitalNumber;
            EvaValue = evaValue;
            EvaStringOfMembership = evaStringOfMembership;
            Name = name;
        }
    }
}
