using System;
using System.Collections.Generic;

namespace AnpLib.DataStructure
{
    /// <summary>
    /// One node of an AhpTree: a model element with the nodes above and below it. A node can have
    /// more than one parent, since AhpTree.AddChild reuses a node already in the tree.
    /// </summary>
    public partial class AhpTreeNode : IComparable<AhpTreeNode>
    {
        public AhpTreeNode(ModelElement element)
        {
            Element = element;
            Parent = new List<AhpTreeNode>();
            Children = new List<AhpTreeNode>();
        }

        public ModelElement Element { get; set; }

        public List<AhpTreeNode> Parent { get; private set; }

        public List<AhpTreeNode> Children { get; private set; }

        public bool IsLeaf
        {
            get { return Children.Count == 0; }
        }

        /// <summary>
        /// Nodes sort as their elements do (ModelParser.GenMatrices sorts a node's children before laying out its matrix).
        /// </summary>
        public int CompareTo(AhpTreeNode other)
        {
            return Element.CompareTo(other.Element);
        }

        /// <summary>
        /// Whether the node is an alternative: an element of the bottom level of the AHP tree.
        /// </summary>
        public bool IsAlternative()
        {
            return Element != null && Element.TypeNumber == NodeType.AhpBottom;
        }
    }
}
