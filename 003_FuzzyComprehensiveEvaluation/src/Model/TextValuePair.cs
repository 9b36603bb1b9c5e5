using Newtonsoft.Json;
using System;

namespace FuzzyComprehensiveEvaluation.Model
{
    /// <summary>
    /// 文本分值对
    /// </summary>
    public class TextValuePair
    {
        /// <summary>
        /// 构造函数，可以传递Name和Text以及Val
        /// </summary>
        public TextValuePair(String name, String text, Double val)
        {
            // Plain holder with no checks; null name or text and any value, including NaN, are
            // stored as given.
            this.Name = name;
            this.Text = text;
            this.Value = val;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// 文本
        /// </summary>
        public String Text { get; set; }

        /// <summary>
        /// 相应的分数值
        /// </summary>
        public Double Value { get; set; }
    }
}
