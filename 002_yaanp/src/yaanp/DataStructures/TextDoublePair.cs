/*
 * Pairs a string name with a double value; both properties are filled by the constructor and stay
 * settable.
 */
namespace yaanp.DataStructures
{
    /// <summary>
    /// 一个键值对：键是一个字符串，值是一个浮点数
    /// </summary>
    public class TextDoublePair
    {
        public string Name { get; set; }
        public double Value { get; set; }

        public TextDoublePair(string name, double val)
        {
            Name = name;
            Value = val;
        }
    }
}
