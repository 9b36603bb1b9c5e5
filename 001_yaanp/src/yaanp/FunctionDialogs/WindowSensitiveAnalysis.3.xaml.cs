using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using FensaZa;
using yaanp.Models;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    ///     WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {

        /// <summary>
        /// True when the alternative cluster's id equals clusterText and one of its nodes has
        /// MainText equal to text.
        /// </summary>
        private bool IsNodeInAlternativeClusterByText(string text, string clusterText,
            AlternativeCluster alternativeCluster)
        {
            // The cluster id is compared with clusterText, so this only matches when the
            // integrator puts the id in that field.
            if (!string.Equals(alternativeCluster.ClusterId, clusterText))
                return false;
            foreach (var itemOfNodeIds in alternativeCluster.NodeIds)
            {
                ModelElement modelElement = null;
                try
                {
                    // Lookup failures and non-ModelElement entries are skipped, so one bad id
                    // never stops the search through the other nodes.
                    modelElement = (ModelElement) _model.AnpModelData.GetElementById(itemOfNodeIds);
                    if (modelElement == null)
                        continue;
                    if (modelElement.MainText.Equals(text))
                        return true;
                }
                catch (Exception)
                {
                    // ignored
                }
            }
            return false;
        }
    }
}
