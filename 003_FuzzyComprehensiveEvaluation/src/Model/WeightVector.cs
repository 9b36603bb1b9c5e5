using Newtonsoft.Json;
using System;

namespace FuzzyComprehensiveEvaluation.Model
{
    /// <summary>
    /// 权重向量
    /// </summary>
    public class WeightVector
    {
        /// <summary>
        /// 构造函数，必须指定ID和Text以及Value
        /// </summary>
        public WeightVector(String id, String text, Double val)
        {
            // No checks on arguments; nothing here keeps Value in any range or makes weights sum
            // to one.
            this.ID = id;
            this.Text = text;
            this.Value = val;
        }

        /// <summary>
        /// 权重项目的ID
        /// </summary>
        public String ID { get; set; }

        /// <summary>
        /// 权重项目的文字值
        /// </summary>
        public String Text { get; set; }

        /// <summary>
        /// 权重项目的分数值
        /// </summary>
        public Double Value { get; set; }

        /// <summary>
        /// 生成一个完全是原有各成员变量的新对象
        /// </summary>
        public WeightVector Clone()
        {
            // All three members are strings or a double, so this copy shares no changeable state
            // with the source.
            return new WeightVector(this.ID, this.Text, this.Value);
        }
    }
}
