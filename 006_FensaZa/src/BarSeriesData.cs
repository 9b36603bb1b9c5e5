/*
 * Holds a series of BaseData items and a title. The constructor requires a non-null list and
 * leaves the title unset until it is assigned.
 */
using System;
using System.Collections.Generic;
namespace FensaZa
{
    public class BarSeriesData
    {
        private List<BaseData> _barSeries;
        private string _title;
        public List<BaseData> BarSeries
        {
            get
            {
                return this._barSeries;
            }
            set
            {
                this._barSeries = value;
            }
        }
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }
        public BarSeriesData(List<BaseData> barSeries)
        {
            // A null list is rejected with a general Exception, so construction never leaves the
            // series unset.
            if (barSeries == null)
            {
                throw new Exception("¤⃓〫␪‫␕␳␙‮⃑‰⃝⌼␳␅␨‹⃕⃍␳⃆〹␉␭⌠‫⃟℟ℕ⃀⌱␁⁏⁑");
            }
            // The caller's list is kept by reference, not copied, so later changes to that list
            // show up through BarSeries.
            this._barSeries = barSeries;
        }
    }
}
