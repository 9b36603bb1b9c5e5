/*
 * Holds a list of BaseData items with an optional title, and refuses to be built around a null
 * list.
 */
using System;
using System.Collections.Generic;

namespace FensaZa
{
    public class BarSeriesData
    {
        private List<BaseData> _barSeries;
        private String _title;
        public List<BaseData> BarSeries { get => _barSeries; set => _barSeries = value; }
        public string Title { get => _title; set => _title = value; }

        public BarSeriesData(List<BaseData> barSeries)
        {
            // A null list throws a plain Exception with an empty message; otherwise the caller's
            // list is stored as given, and Title stays null until set.
            if (barSeries == null)
            {
                throw new Exception("");
            }
            _barSeries = barSeries;
        }
    }
}
