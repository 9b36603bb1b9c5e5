// Out of the build: WeightsDistributionCtrl.GetDiagramData, moved unchanged from WeightsDistributionCtrl.xaml.cs.
// It calls DiagramXmlHelper.GetDiagramDataString, and DiagramXmlHelper stays out because it needs the hidden-string
// decoder. Nothing in the program calls GetDiagramData (it gave a weight-distribution diagram's data as text).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using AnpLib.Common;
using AnpLib.DataStructure;
using yaanp.Helper;
using yaanp.Controls.Models;

namespace yaanp.Controls
{
    public partial class WeightsDistributionCtrl
    {
        /// <summary>
        /// 获取网络对应的图示数据，用于保存项目
        /// </summary>
        /// <param name="networkId">指定网络的 Id</param>
        /// <returns>对应网络的图示数据</returns>
        public string GetDiagramData(string networkId)
        {
            // A null id stands for the hierarchy diagram; any other id is looked up among the
            // network diagrams.
            if(networkId == null)
            {
                if(_ctrlWeightDistributionDiagram != null)
                {
                    return DiagramXmlHelper.GetDiagramDataString(_ctrlWeightDistributionDiagram.DiagramMain);
                }
                else
                {
                    // An empty string is returned when there is no hierarchy diagram, so callers
                    // still get a string to save.
                    return "";
                }
            }
            else
            {
                if(_networkWeightDistributionDiagrams != null)
                {
                    //  查找对应网络的图示，
                    foreach(WeightDistributionDiagramCtrl wdd in _networkWeightDistributionDiagrams)
                    {
                        // This throws if a diagram's NetworkId was never set, that is, if
                        // NetworkLayersDiagramData was not assigned after InitDiagrams.
                        if(wdd.NetworkId.Equals(networkId))
                        {
                            return DiagramXmlHelper.GetDiagramDataString(wdd.DiagramMain);
                        }
                    }
                }
            }

            // An empty string is also returned when no network has the given id.
            return "";
        }
    }
}
