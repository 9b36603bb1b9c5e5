/*
 * Holds one named objective's evaluation range as settable properties, filled together by the
 * constructor and changeable afterwards.
 */
namespace yaanp.DataStructures
{
    /// <summary>
    /// 目标层的设置
    /// </summary>
    public class ObjectiveFuzzySettings
    {
        public string Name { get; set; }
        /// <summary>
        /// 当前目标下的最小评价值
        /// </summary>
        public double Min { get; set; }
        /// <summary>
        /// 当前目标下的最大评价值
        /// </summary>
        public double Max { get; set; }
        /// <summary>
        /// Stores the arguments as given; nothing checks that min is at most max.
        /// </summary>
        public ObjectiveFuzzySettings(string name, double min, double max)
        {
            Name = name;
            Min = min;
            Max = max;
        }
    }
}
