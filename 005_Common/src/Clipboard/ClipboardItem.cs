/*
 * Pairs a name with a diagram kept as a string, in a class marked serializable.
 */
namespace Common.Clipboard
{
    [System.Serializable]
    public class ClipboardItem
    {
        public string Name { get; set; }
        public string DiagramString { get; set; }

        /// <summary>
        /// Stores both arguments unchecked, so either may be null.
        /// </summary>
        public ClipboardItem(string name, string diaStr)
        {
            Name = name;
            DiagramString = diaStr;
        }
    }
}
