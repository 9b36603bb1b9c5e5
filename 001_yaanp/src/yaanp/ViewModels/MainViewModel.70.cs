/*
 * Lays out the shapes inside diagram container shapes and counts the shapes and links of the
 * focused diagram. Each single-cluster realign method collects the cluster's direct
 * RadDiagramShape children and sorts them by current position. It then sets new positions relative
 * to the cluster's Bounds, leaving a 30-unit band at the top, 10-unit margins and 20-unit gaps,
 * and finishes by calling UpdateLayout on the cluster. RealignNodesOfClustersGridded applies the
 * grid layout to a whole list of clusters. The counting method writes its totals to ShapeNumber
 * and ConnectionNumber.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using AnpLib;
using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 自动排列图形

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RealignNodesOfClustersGridded(List<RadDiagramContainerShape> clusters)
        {
            // A null or empty list does nothing; otherwise clusters are laid out one at a time in
            // list order.
            if (clusters == null || clusters.Count <= 0) return;
            foreach (var cluster in clusters)
            {
                RealignNodesOfClusterGridded(cluster);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RealignNodesOfClusterVertically(RadDiagramContainerShape cluster)
        {
            if (cluster == null) return;
            if (cluster.Children.Count == 0) return;
            var shapeList = new List<RadDiagramShape>();
            foreach (var o in cluster.Children)
            {
                if (o is RadDiagramShape)
                {
                    shapeList.Add((RadDiagramShape) o);
                }
            }
            // Only RadDiagramShape children are moved and other child kinds are ignored; if none
            // remain, the method returns before changing any position or Dirty.
            if (shapeList.Count <= 0) return;
            // Sorting by current Y keeps the shapes' existing top-to-bottom order in the new
            // stack.
            shapeList.Sort((a, b) => a.Bounds.Y.CompareTo(b.Bounds.Y));
            var outterBound = cluster.Bounds;
            double x = outterBound.X;
            double y = outterBound.Y + 30;
            double offset = 10;
            for (int i = 0; i < shapeList.Count; i++)
            {
                // The first shape lands at (X+10, Y+40), and each later one moves down by the
                // previous Height plus 20; with first heights 50 and 30, the first three tops are
                // Y+40, Y+110 and Y+160.
                shapeList[i].Position = new Point(x + 10, y + offset);
                offset += shapeList[i].Height + 20;
            }
            cluster.UpdateLayout();
            Dirty = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RealignNodesOfClusterHorizontally(RadDiagramContainerShape cluster)
        {
            if (cluster == null) return;
            if (cluster.Children.Count == 0) return;
            var shapeList = new List<RadDiagramShape>();
            foreach (var o in cluster.Children)
            {
                if (o is RadDiagramShape)
                {
                    shapeList.Add((RadDiagramShape)o);
                }
            }
            if (shapeList.Count <= 0) return;
            shapeList.Sort((a, b) => a.Bounds.X.CompareTo(b.Bounds.X));
            var outterBound = cluster.Bounds;
            double x = outterBound.X;
            double y = outterBound.Y + 30;
            double offset = 10;
            for (int i = 0; i < shapeList.Count; i++)
            {
                // This uses the same scheme along X: tops stay at Y+40, and lefts start at X+10
                // and advance by each Width plus 20.
                shapeList[i].Position = new Point(x + offset, y + 10);
                offset += shapeList[i].Width + 20;
            }
            cluster.UpdateLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RealignNodesOfClusterGridded(RadDiagramContainerShape cluster)
        {
            if (cluster == null) return;
            if (cluster.Children.Count == 0) return;
            var shapeList = new List<RadDiagramShape>();
            foreach (var o in cluster.Children)
            {
                if (o is RadDiagramShape)
                {
                    shapeList.Add((RadDiagramShape) o);
                }
            }
            if (shapeList.Count <= 0) return;
            // Shapes are ordered by X and filled into the grid row by row, so the leftmost shapes
            // take the first row.
            shapeList.Sort((a, b) => a.Bounds.X.CompareTo(b.Bounds.X));

            // Rows are always floor(root)+1, and columns are floor(root)+1 only when the root's
            // fractional part exceeds 0.5, else floor(root). For example, 5 shapes give root 2.24
            // and 3 rows by 2 columns, while 7 shapes give root 2.65 and 3 by 3.
            var sqrt = Math.Sqrt(shapeList.Count);
            int n = (int) sqrt, x, y;
            if (sqrt > n + 0.5)
            {
                y = n + 1;
                x = n + 1;
            }
            else
            {
                y = n + 1;
                x = n;
            }

            var shapesMatrix = new RadDiagramShape[y][];
            for (var i = 0; i < y; i++)
            {
                shapesMatrix[i] = new RadDiagramShape[x];
            }
            var j = 0;
            for (var row = 0; row < y; row++)
            {
                for (var col = 0; col < x; col++)
                {
                    // Cells past the last shape stay null, so nulls can only trail the row-major
                    // order.
                    shapesMatrix[row][col] = j < shapeList.Count ? shapeList[j] : null;
                    j++;
                }
            }

            // Each row's height is its tallest shape, so rows do not overlap whatever mix of
            // heights they hold; a row with no shapes gets 0.
            double[] maxHeight = new double[y];
            for (var row = 0; row < y; row++)
            {
                double lastMaxHeight = 0;
                for (var col = 0; col < x; col++)
                {
                    if (shapesMatrix[row][col] == null) continue;
                    if (shapesMatrix[row][col].Height > lastMaxHeight)
                        lastMaxHeight = shapesMatrix[row][col].Height;
                }
                maxHeight[row] = lastMaxHeight;
            }

            var outterBound = cluster.Bounds;
            var top = outterBound.Y + 30 + 10;
            var height = top;
            for (var row = 0; row < y; row++)
            {
                var width = outterBound.X + 10;
                for (var col = 0; col < x; col++)
                {
                    // Because nulls only trail the order, the first null ends the row and every
                    // later cell.
                    if (shapesMatrix[row][col] == null) break;
                    shapesMatrix[row][col].Position = new Point(width, height);
                    width += shapesMatrix[row][col].Width + 20;
                }
                // The next row's top is recomputed as top plus each finished row's max height plus
                // 20; row heights 40 and 60 give row tops Y+40, Y+100 and Y+180.
                height = top;
                for (var i = 0; i <= row; i++)
                {
                    height += maxHeight[i] + 20;
                }
            }
            cluster.UpdateLayout();
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshShapeAndConnNumberOfCurrentFocusedDiagram()
        {
            // Both counts become 0 when no diagram has focus or its collection is null.
            var shapes = 0;
            if (_currentFocusDiagram != null)
            {
                if ((_currentFocusDiagram).Shapes != null)
                {
                    foreach (var s in (_currentFocusDiagram).Shapes)
                    {
                        // Shapes with ZIndex 301 are left out of the shape count.
                        if (s is RadDiagramShape && ((RadDiagramShape) s).ZIndex == 301) continue;
                        shapes++;
                    }
                }
            }
            ShapeNumber = shapes;
            var conns = 0;
            if (_currentFocusDiagram != null)
            {
                if (_currentFocusDiagram.Connections != null)
                {
                    foreach (var c in _currentFocusDiagram.Connections)
                    {
                        if (!(c is RadDiagramConnection)) continue;
                        // Connections with ZIndex 910, and anything that is not a
                        // RadDiagramConnection, are left out of the link count.
                        if (((RadDiagramConnection) c).ZIndex == 910) continue;
                        conns++;
                    }
                }
            }
            ConnectionNumber = conns;
        }
    }
}
