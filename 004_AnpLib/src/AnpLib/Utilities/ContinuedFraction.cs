using System;
using System.Collections.Generic;

namespace AnpLib.Utilities
{
    /// <summary>
    /// 连分数：val = Numbers[0] + 1/(Numbers[1] + 1/(Numbers[2] + ...)).
    /// The expansion stops at the first term whose convergent lies within 1e-6 (relative) of the
    /// value, after 20 terms, or when the next term would not fit in a uint; IndexZheng is the
    /// number of terms then taken.
    /// </summary>
    public class ContinuedFraction
    {
        private const double Tolerance = 1e-6;
        private const int MaxTerms = 20;

        public List<uint> Numbers { get; private set; }

        public int IndexZheng { get; private set; }

        public ContinuedFraction(double val)
        {
            Numbers = new List<uint>();
            double x = Math.Abs(val);
            double pPrev = 1, p = Math.Floor(x);
            double qPrev = 0, q = 1;
            Numbers.Add((uint)Math.Floor(x));
            double rest = x - Math.Floor(x);

            while (Numbers.Count < MaxTerms
                   && Math.Abs(p / q - Math.Abs(val)) > Tolerance * Math.Max(1.0, Math.Abs(val))
                   && rest > 0)
            {
                x = 1.0 / rest;
                if (x >= uint.MaxValue)
                    break;
                double term = Math.Floor(x);
                Numbers.Add((uint)term);
                rest = x - term;

                double pNext = term * p + pPrev;
                double qNext = term * q + qPrev;
                pPrev = p;
                qPrev = q;
                p = pNext;
                q = qNext;
            }

            IndexZheng = Numbers.Count;
        }
    }
}
