/*
 * Checks whether diagram shapes belong to a container shape, judging membership by shape Id rather
 * than by object reference. The two membership tests scan the container's Items and ignore
 * anything that isn't a RadDiagramShape. The connection check walks the diagram's connections and,
 * for each one, asks the set-membership test whether both of its ends sit in the cluster.
 */
using AnpLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.ViewModels;

namespace yaanp.Controls
{
    /// <summary>
    /// Interaction logic for ResultChartCtrl.xaml
    /// </summary>
    public partial class ResultChartCtrl : UserControl
    {
        /// <summary>
        /// Returns false when the cluster holds no shape items or none has a matching Id.
        /// </summary>
        private bool IsShapeInCluster(RadDiagramContainerShape cluster, RadDiagramShape shape)
        {
            foreach (object sh in cluster.Items)
            {
                if (sh is RadDiagramShape)
                {
                    if (((RadDiagramShape)sh).Id.Equals(shape.Id))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only if every shape's Id is found among the cluster's shape items, stopping
        /// at the first missing one; an empty list gives true.
        /// </summary>
        private bool IsShapesInACluster(RadDiagramContainerShape cluster, List<RadDiagramShape> shapes)
        {
            bool isSame = true;
            foreach (RadDiagramShape shape in shapes)
            {
                bool isExisting = false;
                foreach (object sh in cluster.Items)
                {
                    if (sh is RadDiagramShape)
                    {
                        if (((RadDiagramShape)sh).Id.Equals(shape.Id))
                        {
                            isExisting = true;
                            break;
                        }
                    }
                }
                if (!isExisting)
                {
                    isSame = false;
                    break;
                }
            }
            return isSame;
        }

        private bool HasConnectionInCluster(RadDiagram diagramMain, RadDiagramContainerShape cluster)
        {
            List<RadDiagramShape> shapes = new List<RadDiagramShape>();
            foreach (IConnection connection in diagramMain.Connections)
            {
                // Connections with a non-shape end are skipped.
                if (connection.Target is RadDiagramShape && connection.Source is RadDiagramShape)
                {
                    shapes.Add((RadDiagramShape)connection.Target);
                    shapes.Add((RadDiagramShape)connection.Source);
                    if (IsShapesInACluster(cluster, shapes))
                    {
                        return true;
                    }
                    // Starts a new list so each connection is judged only on its own two ends;
                    // without it, the ends of every earlier connection would also have to be in
                    // the cluster.
                    shapes = new List<RadDiagramShape>();
                }
            }
            return false;
        }
    }
}
