using System;
using System.Collections.Generic;
using System.Linq;
using AnpLib.Exceptions;
using AnpLib.Resource;

namespace AnpLib.DataStructure
{
    /// <summary>
    /// Holds the structure of the Ahp tree.
    /// </summary>
    public partial class AhpTree
    {
        private Dictionary<string, AhpTreeNode> _nodes;
        private AhpTreeNode _rootNode;

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public AhpTree(ModelElement element)
        {
            // there is no node in the tree, create a root
            if (_rootNode == null)
            {
                // The field is always null here, so every new tree gets a fresh root built from
                // the given element.
                _rootNode = new AhpTreeNode(element);
            }

            _nodes = new Dictionary<string, AhpTreeNode>();
            // The root is registered first, so a child whose element id matches the root's
            // resolves to the root itself.
            _nodes.Add(_rootNode.Element.Id, _rootNode);
        }


        #endregion


        #region Public Method

        /// <summary>
        /// Add a new child node to its parent node
        /// </summary>
        /// <param name="node">The parent node</param>
        /// <param name="nodeToAdd">The new child added to the parent</param>
        /// <returns>The created new node</returns>
        public AhpTreeNode AddChild(AhpTreeNode node, AhpTreeNode nodeToAdd)
        {
            // By default the caller's node is inserted, but it is replaced below when its element
            // id is already registered.
            AhpTreeNode retNode = nodeToAdd;

            // Check input Arguments - parent node cannot be null
            if (node == null)
            {
                throw new DataStructureException(StringResource.Exception_AhpTree_AddSubNode_NodeNull);
            }

            // The element to be add cannot be null either
            if (nodeToAdd == null)
            {
                throw new DataStructureException(StringResource.Exception_AhpTree_AddSubNode_NodeNull);
            }

            // An element already in the tree is reused
            if (_nodes.ContainsKey(nodeToAdd.Element.Id))
            {
                // Nodes are shared by element id, so one node can have several parents and the
                // structure is a graph rather than a strict tree. The caller's node object is
                // discarded in that case.
                retNode = _nodes[nodeToAdd.Element.Id];
            }

            // Parents and children are both updated, so each link is stored in both directions.
            // Adding the same pair twice stores the link twice.
            retNode.Parent.Add(node);

            // add the child to its parent
            node.Children.Add(retNode);

            // add to the hash table to enable quick find function of GetNodeById() function
            if (!_nodes.ContainsKey(retNode.Element.Id))
            {
                // Only the first node seen for an id is kept, so the map holds one node per
                // element id.
                _nodes.Add(retNode.Element.Id, retNode);
            }
            // The caller should use the returned node, since it may differ from nodeToAdd.
            return retNode;
        }

        /// <summary>
        /// Delete an element node.
        /// </summary>
        /// <param name="element">The element to be deleted.</param>
        /// <returns>the deleted node</returns>
        public AhpTreeNode DeleteNode(ModelElement element)
        {
            // Always returns null and leaves the tree unchanged.
            return null;
        }

        /// <summary>
        /// Returns the children of the node
        /// </summary>
        /// <param name="node">The parent node</param>
        /// <returns>The children of the parent node</returns>
        public List<AhpTreeNode> GetChildren(AhpTreeNode node)
        {
            // A null node gives null instead of an empty list. Otherwise the live child list is
            // returned, so edits to it change the tree.
            return node == null ? null : node.Children;
        }

        /// <summary>
        /// Returns a node given its id
        /// </summary>
        /// <param name="elementId">The element id to find</param>
        /// <returns>Tree node</returns>
        public AhpTreeNode GetNodeById(string elementId)
        {
            // A null id makes the dictionary lookup throw ArgumentNullException.
            if (_nodes.ContainsKey(elementId))
            {
                return _nodes[elementId];
            }
            return null;
        }

        /// <summary>
        /// search the node by main text
        /// </summary>
        /// <param name="text">main text</param>
        /// <returns></returns>
        public AhpTreeNode GetNodeByMainText(string text)
        {
            AhpTreeNode retNode = null;
            foreach (var item in _nodes)
            {
                // The search is linear, and the first match in dictionary order wins, so duplicate
                // texts give an arbitrary node. An element whose MainText is null throws here.
                if (item.Value.Element.MainText.Equals(text))
                {
                    retNode = item.Value;
                    break;
                }
            }
            return retNode;
        }

        /// <summary>
        /// Searches the node by short text
        /// </summary>
        /// <param name="text">short text</param>
        /// <returns>Tree Node</returns>
        public AhpTreeNode GetNodeByShortText(string text)
        {
            AhpTreeNode retNode = null;
            foreach (var item in _nodes)
            {
                // The same rules as the main-text search apply: linear search, first match wins,
                // and a null ShortText throws.
                if (item.Value.Element.ShortText.Equals(text))
                {
                    retNode = item.Value;
                    break;
                }
            }
            return retNode;
        }

        /// <summary>
        /// Returns all nodes for the tree
        /// </summary>
        /// <returns>All nodes</returns>
        public List<AhpTreeNode> GetAllNode()
        {
            // Each shared node appears once, because the map is keyed by element id.
            var nodeList = new List<AhpTreeNode>(_nodes.Count);
            foreach (var keyValuePair in _nodes)
            {
                nodeList.Add(keyValuePair.Value);
            }

            return nodeList;
        }

        /// <summary>
        /// Returns all node of the tree except for the leaf node
        /// </summary>
        /// <returns>All nonleaf nodes</returns>
        public List<AhpTreeNode> GetAllNoLeafNode()
        {
            var nodeList = new List<AhpTreeNode>();
            foreach (var keyValuePair in _nodes)
            {
                if (!keyValuePair.Value.IsLeaf)
                {
                    nodeList.Add(keyValuePair.Value);
                }
            }

            return nodeList;
        }

        /// <summary>
        /// Returns only the leaf nodes of the tree
        /// </summary>
        /// <returns>All leaf nodes</returns>
        public List<AhpTreeNode> GetAllLeafNode()
        {
            var nodeList = new List<AhpTreeNode>();
            foreach (var keyValuePair in _nodes)
            {
                if (keyValuePair.Value.IsLeaf)
                {
                    nodeList.Add(keyValuePair.Value);
                }
            }

            return nodeList;
        }

        /// <summary>
        /// Indicates if a given node id is a leaf node
        /// </summary>
        /// <param name="id">The node id</param>
        /// <returns></returns>
        public Boolean IsLeafNodeById(string id)
        {
            // This rebuilds the leaf list on every call, making it linear in tree size. A null id
            // throws on the first comparison, but only when leaves exist.
            var leafNodes = GetAllLeafNode();
            var isLeafNode = false;
            foreach (var node in leafNodes)
            {
                if (!id.Equals(node.Element.Id))
                    continue;

                isLeafNode = true;
                break;
            }

            return isLeafNode;
        }

        /// <summary>
        /// gets the root node
        /// </summary>
        public AhpTreeNode Root
        {
            get
            {
                return _rootNode;
            }
        }

        #endregion
    }
}
