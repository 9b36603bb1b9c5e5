using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace FensaZa.DataStructure
{
    /// <summary>
    /// The span of one item's weight in a horizontal sensitivity analysis: the lowest and highest
    /// weight it takes while one criterion's weight is varied. MdRangeChartControl draws it as a
    /// range bar; the program writes Name, Variation, Range and Direction into its report.
    /// </summary>
    public partial class RangeData
    {
        private readonly bool _falling;

        /// <param name="falling">true when the weight falls while the criterion's weight rises (the
        /// maximum comes before the minimum).</param>
        public RangeData(string id, string name, double minmum, double maximum, Brush color, bool falling = false)
        {
            Id = id;
            Name = name;
            Minmum = minmum;
            Maximum = maximum;
            Color = color;
            _falling = falling;
        }

        public string Id { get; }
        public string Name { get; }
        public double Minmum { get; }
        public double Maximum { get; }
        public Brush Color { get; set; }

        public string Variation { get { return (Maximum - Minmum).ToString("F4"); } }

        public string Range { get { return Minmum.ToString("F4") + " ~ " + Maximum.ToString("F4"); } }

        public string Direction { get { return _falling ? "-" : "+"; } }

        public string ToolTipContent { get { return Name + ": " + Range; } }
    }

    /// <summary>Wider ranges first.</summary>
    public class RangeDescentComparer : IComparer<RangeData>
    {
        public int Compare(RangeData x, RangeData y)
        {
            if (x == null || y == null)
                throw new ArgumentException("Object comparing is not a RangeData instance!");
            return (y.Maximum - y.Minmum).CompareTo(x.Maximum - x.Minmum);
        }
    }

    /// <summary>Narrower ranges first.</summary>
    public class RangeAscentComparer : IComparer<RangeData>
    {
        public int Compare(RangeData x, RangeData y)
        {
            if (x == null || y == null)
                throw new ArgumentException("Object comparing is not a RangeData instance!");
            return (x.Maximum - x.Minmum).CompareTo(y.Maximum - y.Minmum);
        }
    }
}
