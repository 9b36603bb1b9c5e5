namespace yaanp.DataStructures
{
    /// <summary>
    /// 用于记录模型的输出评价等级与普通数值之间的对应关系
    /// <para>1. 评级分值对应的评价等级（ Name ）</para>
    /// <para>2. 评价分值 Value</para>
    /// <para>3. 表示这个级别指代的是否是最大分值</para>
    /// </summary>
    public class ValueOfEvaLevel
    {
        /// <summary>
        /// 评级分值对应的评价等级
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 评价分值
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// 表示这个级别指代的是否是最大分值.
        /// </summary>
        public bool IsMaxValue { get; set; }
        /// <summary>
        /// Stores all three values as passed. Nothing here stops several levels from being marked
        /// as the maximum, or checks that Value fits its level.
        /// </summary>
        public ValueOfEvaLevel(string name, double val, bool isMaxValue)
        {
            Name = name;
            Value = val;
            IsMaxValue = isMaxValue;
        }
    }
}
