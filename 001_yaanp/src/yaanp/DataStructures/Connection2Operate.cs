/*
 * Describes one connection change between a source node and a target node, each an IdTextPair,
 * with a flag saying whether the connection is to be added.
 */
using AnpLib.Common;

namespace yaanp.DataStructures
{
    public class Connection2Operate
    {
        private IdTextPair _sourceNode;
        private IdTextPair _targetNode;
        /// <summary>
        /// Set only in the constructor and exposed through getters alone, so the change cannot be
        /// altered afterwards.
        /// </summary>
        private bool _isAddConnect;

        public IdTextPair SourceNode
        {
            get { return _sourceNode; }
        }

        public IdTextPair TargetNode
        {
            get { return _targetNode; }
        }

        public bool IsAddConnect { get { return _isAddConnect; } }

        public Connection2Operate(IdTextPair srcNode, IdTextPair targetNode, bool isAdd)
        {
            _sourceNode = srcNode;
            _targetNode = targetNode;
            _isAddConnect = isAdd;
        }
    }
}
