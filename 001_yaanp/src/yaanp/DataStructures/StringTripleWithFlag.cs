/*
 * Groups three strings with one boolean flag.
 */
namespace yaanp.DataStructures
{
    /// <summary>
    /// 包含三个字符串和一个判断变量
    /// </summary>
    public class StringTripleWithFlag
    {
        public bool Flaged { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        /// <summary>
        /// Callers may leave out the last argument, and then Flaged starts as false.
        /// </summary>
        public StringTripleWithFlag(string text1, string text2, string text3, bool flaged = false)
        {
            Text3 = text3;
            Text2 = text2;
            Text1 = text1;
            Flaged = flaged;
        }
    }
}
