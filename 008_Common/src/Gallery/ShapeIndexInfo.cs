/*
 * Holds one shape's index, two names and a geometry string, and orders shapes by index alone
 * through IComparable, so sorting these objects puts them in ascending index order.
 */
using System;
using System.Linq;

namespace Common.Gallery
{
    public class ShapeIndexInfo : IComparable
    {
        private int index;
        private string nameZh;
        private string nameEn;
        private string geoString;
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }
        public string NameZh
        {
            get
            {
                return nameZh;
            }
            set
            {
                nameZh = value;
            }
        }
        public string NameEn
        {
            get
            {
                return nameEn;
            }
            set
            {
                nameEn = value;
            }
        }
        public string GeoString
        {
            get
            {
                return geoString;
            }
            set
            {
                geoString = value;
            }
        }
        /// <summary>
        /// Each setter only stores its value, so the order of these assignments has no effect.
        /// </summary>
        public ShapeIndexInfo(int index, string nameZh, string nameEn, string geoString)
        {
            NameEn = nameEn;
            Index = index;
            GeoString = geoString;
            NameZh = nameZh;
        }
        /// <summary>
        /// Names and GeoString play no part, so two shapes with equal Index compare as 0; index 3
        /// against index 5 gives -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            ShapeIndexInfo o = default(ShapeIndexInfo);
            if (obj is ShapeIndexInfo)
            {
                o = ((ShapeIndexInfo)obj);
                if (Index > o.Index)
                {
                    return 1;
                }
                if (Index == o.Index)
                {
                    return 0;
                }
                return -1;
            }
            // Reached for null or any other type, so this instance then counts as the smaller one.
            return -1;
        }
    }
}
