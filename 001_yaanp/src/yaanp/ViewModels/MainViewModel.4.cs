#region

using System.Windows;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.FunctionDialogs;
using yaanp.Models;

#endregion

namespace yaanp.ViewModels
{
    // ReSharper disable once ClassNeverInstantiated.Global, InconsistentNaming
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Walks every root of the matrix tree in display order and returns the first node that
        /// matches; returns null if no root holds a match. Root items that are not MatrixItemOfTree
        /// are ignored.
        /// </summary>
        private MatrixItemOfTree GetTreeNodeByUpperIdAndOwnerClusterId(string upperid, string ownerClusterId)
        {
            foreach (var e in _matrixTree.Items)
            {
                if (!(e is MatrixItemOfTree node)) continue;
                var r = GetChildNodeByUpperIdAndOwnerClusterId(node, upperid, ownerClusterId);
                if (r != null) return r;
            }
            return null;
        }
        /// <summary>
        /// Depth-first, pre-order search; the first match wins, so with duplicate upper ids the
        /// node earliest in tree order is returned. Nodes whose UpperId is null are never matched
        /// themselves, but their children are still searched.
        /// </summary>
        private MatrixItemOfTree GetChildNodeByUpperIdAndOwnerClusterId(MatrixItemOfTree node, string upperid, string ownerClusterId)
        {
            if (node.Id != null)
            {
                // A null ownerClusterId matches on UpperId alone; otherwise both UpperId and
                // ClusterId must be equal.
                if (ownerClusterId == null)
                {
                    if (node.Id == upperid)
                    {
                        return node;
                    }
                }
                else if (node.Id == upperid && node.IdOfOwner == ownerClusterId)
                {
                    return node;
                }
            }
            foreach (var n in node.Children)
            {
                if (n.Id == null)
                {
                    // Children that have no children of their own are skipped here without
                    // recursing, because a null or empty Children collection has nothing more to
                    // search.
                    if (n.Children == null || n.Children.Count <= 0) continue;
                    var j = GetChildNodeByUpperIdAndOwnerClusterId(n, upperid, ownerClusterId);
                    if (j != null)
                    {
                        return j;
                    }
                }
                else if (ownerClusterId == null)
                {
                    if (n.Id == upperid)
                    {
                        return n;
                    }
                    if (n.Children == null || n.Children.Count <= 0) continue;
                    var k = GetChildNodeByUpperIdAndOwnerClusterId(n, upperid, ownerClusterId);
                    if (k != null)
                    {
                        return k;
                    }
                }
                else
                {
                    if (n.Id == upperid && n.IdOfOwner == ownerClusterId)
                    {
                        return n;
                    }
                    if (n.Children == null || n.Children.Count <= 0) continue;
                    return GetChildNodeByUpperIdAndOwnerClusterId(n, upperid, ownerClusterId);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first node in tree order whose UUID equals the given value, or null if there
        /// is none. Root items of other types are skipped.
        /// </summary>
        private MatrixItemOfTree GetTreeNodeByUuid(string uuid)
        {
            foreach (var e in _matrixTree.Items)
            {
                if (!(e is MatrixItemOfTree node)) continue;
                var r = GetChildNodeByUuid(node, uuid);
                if (r != null) return r;
            }
            return null;
        }

        /// <summary>
        /// Depth-first search by UUID, checking the node itself before its children. Nodes with a
        /// null UUID never match, but their subtrees are still searched.
        /// </summary>
        private MatrixItemOfTree GetChildNodeByUuid(MatrixItemOfTree node, string uuid)
        {
            // The null check keeps a null uuid argument from matching nodes that have no UUID.
            if (node.Uuid != null && node.Uuid == uuid)
            {
                return node;
            }
            foreach (var n in node.Children)
            {
                if (n.Uuid == null)
                {
                    if (n.Children == null || n.Children.Count <= 0) continue;
                    var f = GetChildNodeByUuid(n, uuid);
                    if (f != null)
                    {
                        return f;
                    }
                }
                else
                {
                    if (n.Uuid == uuid)
                    {
                        return n;
                    }
                    if (n.Children != null)
                    {
                        if (n.Children.Count > 0)
                        {
                            var get = GetChildNodeByUuid(n, uuid);
                            if (get != null)
                            {
                                return get;
                            }
                        }
                    }
                }
            }
            return null;
        }
        public void RibbonGroupDataAnalysisClick()
        {
            // Modal dialog owned by the main window, so it stays on top of that window and blocks
            // input to it until closed.
            var dialog = new WindowGroupAnalysis(_model);
            dialog.Owner = AppWindowMain;
            dialog.ShowDialog();
        }


    }
}
