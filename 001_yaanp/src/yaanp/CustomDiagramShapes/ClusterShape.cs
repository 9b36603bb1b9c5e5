/*
 * Provides a diagram container shape that accepts drops and keeps the diagram outline in step with
 * its contents. Whenever its child items change, or non-cluster items are dropped on a cluster, it
 * asks the diagram's MainViewModel to rebuild the outline. Drops from the drag manager go through
 * only when they carry serialization data whose info string contains "Operator"; otherwise they
 * are cancelled. Dragging one cluster onto another calls Undo on the owning YaanpDiagram before
 * base handling.
 */
using System.Collections.Specialized;
using yaanp.ViewModels;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.DragDrop;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls;
using System;

namespace yaanp.CustomDiagramShapes
{
    public class ClusterShape : RadDiagramContainerShape
    {
        public ClusterShape()
        {
            IsDropEnabled = true;
        }

        protected override void OnDragEnter(DragItemsEventArgs args)
        {
            foreach (var diagramItem in args.Items)
            {
                ClusterShape cluster = diagramItem as ClusterShape;
            }
            base.OnDragEnter(args);
        }

        protected override void OnDragLeave(DragItemsEventArgs args)
        {
            base.OnDragLeave(args);
        }

        protected override void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Refreshes the outline first, so it is rebuilt for every add, remove or reset of the
            // container's items.
            this.UpdateOutline(this);
            base.OnItemsCollectionChanged(sender, args);
        }

        protected override void OnManagerDrop(object sender, DragEventArgs args)
        {
            // Starts as allowed; any case below that clears it rejects the drop.
            bool flag = true;
            object dataObject = ((System.Windows.DataObject)args.Data).GetData("SerializationData");
            if (dataObject != null)
            {
                DiagramDropInfo dropInfo = (DiagramDropInfo)dataObject;
                string str = dropInfo.Info.GetString();
                // For example, an info string containing "Operator" clears the flag; any other
                // string leaves it set.
                if (str != null && str.IndexOf("Operator") >= 0)
                {
                    flag = false;
                }
            }
            else
            {
                // Data without a "SerializationData" entry cannot be checked, so it is rejected.
                flag = false;
            }
            if (!flag)
            {
                // Marking the event handled and returning stops the base class from adding the
                // dropped items.
                args.Handled = true;
                if (sender is ClusterShape)
                {
                    ClusterShape cluster = (ClusterShape)sender;
                    // Passes null as the event arguments, because the rejected drop has no items
                    // to report.
                    cluster.OnDragLeave(null);
                }
                return;
            }
            args.Handled = false;
            base.OnManagerDrop(sender, args);
        }

        protected override void OnDrop(DragItemsEventArgs args)
        {
            // Stays true only while no dragged item is itself a ClusterShape.
            bool flag = true;
            foreach (var item in args.Items)
            {
                if (item is ClusterShape)
                {
                    flag = false;
                    continue;
                }
            }
            if (flag)
            {
                if (args.DragOverShape is ClusterShape)
                {
                    ClusterShape cluster = (ClusterShape)args.DragOverShape;
                    this.UpdateOutline(cluster);
                }
            }
            else if (args.DragOverShape is ClusterShape)
            {
                ClusterShape cluster = (ClusterShape)args.DragOverShape;
                if (cluster.Diagram != null && cluster.Diagram is YaanpDiagram)
                {
                    YaanpDiagram diagram = (YaanpDiagram)cluster.Diagram;
                    if (diagram != null)
                    {
                        // Runs only when a cluster is dropped onto another cluster.
                        diagram.Undo();
                    }
                }
            }
            base.OnDrop(args);
        }

        /// <summary>
        /// Does nothing unless the shape belongs to a YaanpDiagram whose DataContext is a
        /// MainViewModel.
        /// </summary>
        private void UpdateOutline(ClusterShape shape)
        {
            YaanpDiagram diagram = null;
            if (shape != null)
            {
                if (shape.Diagram is YaanpDiagram)
                {
                    diagram = (YaanpDiagram)shape.Diagram;
                }
            }
            if (diagram != null)
            {
                if (diagram.DataContext is MainViewModel)
                {
                    ((MainViewModel)diagram.DataContext).UpdateDiagramOutlineByCluster(diagram, false);
                }
            }
        }
    }
}
