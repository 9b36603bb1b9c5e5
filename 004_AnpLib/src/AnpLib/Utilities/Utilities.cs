using System.Xml;

namespace AnpLib.Utilities
{
    /// <summary>
    /// 文本处理的辅助方法
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// The text cut to at most length characters; null stays null.
        /// </summary>
        public static string GetSimplifiedString(string text, int length)
        {
            if (text == null || length < 0 || text.Length <= length)
                return text;
            return text.Substring(0, length);
        }

        /// <summary>
        /// The document's XML as text.
        /// </summary>
        public static string XmlToString(XmlDocument xmlDocument)
        {
            return xmlDocument.OuterXml;
        }
    }
}
