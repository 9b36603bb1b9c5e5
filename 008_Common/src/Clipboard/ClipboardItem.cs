/*
 * Wraps a name and a diagram kept as a string so they can be stored and moved together.
 */
using AnpLib.Diagram;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Common.Clipboard {

    /// <summary>
    /// Marks the type for runtime serialization; both fields are strings.
    /// </summary>
    [Serializable]
    public class ClipboardItem {
        public string Name { get; set; }
        public string DiagramString { get; set; }
        public ClipboardItem(string name, string diaStr) {
            Name = name;
            DiagramString = diaStr;
        }
    }
}
