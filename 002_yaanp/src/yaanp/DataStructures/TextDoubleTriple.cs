/*
 * Bundles a name, a numeric original value and a text final value; the constructor fills all three
 * and each property stays settable.
 */
namespace yaanp.DataStructures
{
    /// <summary>
    /// 三个属性，分别是 name：为该属性的名字；OriValue：该属性的初始值；FinalValueString：该属性的改变后的最终值
    /// <para>主要用于“模糊评价法需求”，当保存需求之时，需要保存当前设置的目标层的最大值和最小值。或者工程属性的权重值</para>
    /// </summary>
    public class TextDoubleTriple
    {
        public string Name { get; set; }
        public double OriValue { get; set; }
        /// <summary>
        /// 赋字符值的原因是需要显示“多个值”，而不是“当多个专家在使用同一个方案进行评价之时，没法显示多个专家的输入的值了”
        /// </summary>
        public string FinalValueString { get; set; }
        /// <summary>
        /// The original value and the final text are stored independently, so nothing keeps the
        /// text in line with oriVal if either changes later.
        /// </summary>
        public TextDoubleTriple(string name, double oriVal, string finalValString)
        {
            Name = name;
            OriValue = oriVal;
            FinalValueString = finalValString;
        }
    }
}
