/*
 * Holds a named, authored collection of shapes whose display text switches between Chinese and
 * English fields by the current thread's culture.
 */
using System.Collections.Generic;

namespace Common.Gallery
{
    public class Gallery
    {
        public bool IsSystemGallery { get; set; }
        public string NameZh { get; set; }
        public string NameEn { get; set; }
        public string AuthorZh { get; set; }
        public string AuthorEn { get; set; }
        public string Date { get; set; }
        public List<ShapeInfo> Shapes { get; set; }

        public Gallery()
        {
            Shapes = new List<ShapeInfo>();
        }

        public void AddShape(ShapeInfo s)
        {
            this.Shapes.Add(s);
        }

        public override string ToString()
        {
            // Only the full culture name zh-CN, in any letter case, picks the Chinese fields;
            // zh-TW or neutral zh fall through to English. Both branches use a full-width comma.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("ZH-CN"))
            {
                return NameZh + "[" + AuthorZh + "，" + Date + "]";
            }
            else
            {
                return NameEn + "[" + AuthorEn + "，" + Date + "]";
            }
        }
    }
}
