using System.Collections.Generic;
using System.Linq;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using yaanp.Models;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// The id the horizontal sensitivity analysis (WindowSensitiveAnalysis.10) keys an item by: a tree item's
    /// element, the element a calculated matrix is for, a network's control criterion.
    /// </summary>
    internal static class CommonController
    {
        public static object GetPath(object item)
        {
            if (item is MatrixItemOfTree treeItem) return treeItem.Uuid;
            if (item is JudgementMatrix4Calc matrix) return matrix.UpperElementID;
            if (item is AnpNetwork network) return network.CtrlCriterionId;
            return null;
        }
    }

    /// <summary>
    /// The comparisons and the result lookup of the horizontal sensitivity analysis (WindowSensitiveAnalysis.10).
    /// </summary>
    internal static class ModelCommon
    {
        /// <summary>
        /// Whether a is b, or b's element text as the analysis labels it with a's own cluster: "text(cluster)", or the
        /// relation's name (text, prefix, cluster, suffix). Ids have no such part and compare whole.
        /// </summary>
        public static bool EffectModelStringCompare(string a, string b, string cluster = null)
        {
            return a != null && (a.Equals(b) || b != null && cluster != null
                && (a.Equals(b + "(" + cluster + ")")
                    || a.Equals(b + Const.PrefixStringOfElementAndCluster + cluster + Const.SuffixStringOfElementAndCluster)));
        }

        /// <summary>
        /// The results of the network with the given id; throws when there is none.
        /// </summary>
        public static SuperMatricesOfNetwork ChangeActiveElement(List<SuperMatricesOfNetwork> results, object networkId)
        {
            return results.First(r => EffectModelStringCompare(r.NetworkId, networkId as string));
        }
    }

    /// <summary>
    /// Whether an element's parent is a cluster of one of the model's networks (WindowSensitiveAnalysis.10).
    /// </summary>
    internal static class ModelController
    {
        public static bool CheckParentIsCluster(MainModel model, object parentId)
        {
            return model.Networks != null && model.Networks.Any(n => n.Clusters != null
                && n.Clusters.Any(c => ModelCommon.EffectModelStringCompare(c.Id, parentId as string)));
        }
    }
}
