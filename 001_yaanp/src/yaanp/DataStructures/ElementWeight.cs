/*
 * Holds one entry's id, its spare text and a numeric weight; the constructor sets all three, and
 * each property can still be changed afterwards.
 */
namespace yaanp.DataStructures
{
    /// <summary>
    /// 每个值的数据结构
    /// </summary>
    public class ElementWeight
    {
        //索引值
        public string Id { get; set; }
        //备用文本描述
        public string Text { get; set; }
        //对应的权重值
        public double Weight { get; set; }

        //构造方法
        public ElementWeight(string id, string text, double weight)
        {
            Id = id;
            Text = text;
            Weight = weight;
        }
    }
}
