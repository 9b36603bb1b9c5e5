using System;
using System.Xml.Schema;

namespace yaanp.DataStructures
{
    /// <summary>
    /// 考生姓名-->String
    /// 专家姓名-->String
    /// 重复输入次数-->int
    /// </summary>
    public class QuesNameInfo
    {
        /// <summary>
        /// 指标-被评价人姓名
        /// </summary>
        public string TesteeName { get; set; }
        /// <summary>
        /// 指标-评价专家姓名
        /// </summary>
        public string ExpertName { get; set; }
        /// <summary>
        /// 给当前专家输入了几次评价数据
        /// </summary>
        public int SameNumber { get; set; }
        /// <summary>
        /// All three values are stored as passed. A number of zero or below is accepted, and null
        /// names are kept unchanged.
        /// </summary>
        public QuesNameInfo(string tName, string eName, int number)
        {
            TesteeName = tName;
            ExpertName = eName;
            SameNumber = number;
        }
    }
}
