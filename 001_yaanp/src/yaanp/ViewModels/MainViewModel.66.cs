/*
 * Keeps diagram shapes numbered by stacking order and shows those numbers as small label shapes
 * drawn over the diagram. ResetSortIndex sorts the shapes and container shapes with
 * LineShapeSortIndexComparer and rewrites their ZIndex as 1, 2, 3 and so on, raising Dirty and
 * ModelDirty only when a value changes. CreateSortIndexShapeForDiagram adds one label per item,
 * showing its current ZIndex, gives every label ZIndex 301 and records it in _sortIndexShapes.
 * DeleteSortIndexShapeFromDiagram finds labels by that 301 value, removes them and clears the
 * list, so it must run before labels are created again.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Assigns consecutive ZIndex values starting at 1 in the comparer's order. An empty
        /// diagram leaves everything unchanged and the flags untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetSortIndex(RadDiagram diagram)
        {
            var shapes = new List<RadDiagramItem>();
            foreach (var item in diagram.Shapes)
            {
                if (item is RadDiagramShape || item is RadDiagramContainerShape)
                {
                    shapes.Add((RadDiagramItem)item);
                }
            }
            shapes.Sort((l, r) => LineShapeSortIndexComparer.Default.Compare(l, r));
            int i = 0;
            while (true)
            {
                if (i >= shapes.Count)
                {
                    break;
                }
                // Only differing values are written, so a diagram already numbered 1..n does not
                // become dirty. Example: if the sorted order has ZIndex 1, 3, 3, the second
                // becomes 2, the third keeps 3, and both flags are set.
                if (shapes[i].ZIndex != i + 1)
                {
                    shapes[i].ZIndex = i + 1;
                    Dirty = true;
                    ModelDirty = true;
                }
                i++;
            }
        }

        /// <summary>
        /// Removes every RadDiagramShape item whose ZIndex is 301, whether or not it was created as
        /// a label, then empties _sortIndexShapes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteSortIndexShapeFromDiagram(RadDiagram diagram)
        {
            if (diagram != null && diagram.Items != null)
            {
                // Matches are gathered first and removed afterwards so diagram.Items is not
                // changed while it is being enumerated.
                List<RadDiagramShape> shapes = new List<RadDiagramShape>();
                foreach (var item in diagram.Items)
                {
                    if (item is RadDiagramShape)
                    {
                        RadDiagramShape shape = item as RadDiagramShape;
                        if (shape.ZIndex == 301)
                        {
                            shapes.Add(shape);
                        }
                    }
                }
                foreach (var shape in shapes)
                {
                    diagram.RemoveShape(shape, false);
                }
                _sortIndexShapes.Clear();
            }
        }

        /// <summary>
        /// Each label is a 19 by 16 rectangle with bold text of size 12, filled and stroked with
        /// the sort-index colours from Const.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateSortIndexShapeForDiagram(RadDiagram diagram)
        {
            var width = 19.0;
            var height = 16.0;
            var fontSize = 12.0;

            if (diagram == null || diagram.Items == null)
            {
                return;
            }

            var containers = new List<RadDiagramContainerShape>();
            var lines = new List<RadDiagramShape>();

            // Items are gathered into lists before any label is added, because adding to
            // diagram.Items inside this loop would change the collection being enumerated. Labels
            // already present are RadDiagramShape items too and would get labels of their own,
            // which is why deletion must come first.
            foreach (var item in diagram.Items)
            {
                if (item is RadDiagramContainerShape)
                {
                    containers.Add(item as RadDiagramContainerShape);
                }
                if (item is RadDiagramShape)
                {
                    lines.Add(item as RadDiagramShape);
                }
            }

            foreach (var shape in lines)
            {
                var sortIndexShape = new RadDiagramShape();
                var sortIndexTb = new System.Windows.Controls.TextBlock();
                var sortIndexRect = new Rect(0, 0, width, height);
                sortIndexTb.FontWeight = FontWeights.Bold;
                sortIndexTb.FontSize = fontSize;
                // The text is the ZIndex at creation time and is not updated if ResetSortIndex
                // later renumbers, so labels must be recreated to stay current.
                sortIndexTb.Text = shape.ZIndex.ToString();
                // Negative top and bottom margins of 3 shrink the text's vertical footprint inside
                // the 16-unit-high box.
                sortIndexTb.Margin = new System.Windows.Thickness(0, -3, 0, -3);
                sortIndexShape.Content = sortIndexTb;
                sortIndexShape.Geometry = new RectangleGeometry(sortIndexRect);
                sortIndexShape.Stroke = new System.Windows.Media.SolidColorBrush(Const.SortIndexStrokeColor);
                sortIndexShape.BorderBrush = new System.Windows.Media.SolidColorBrush(Const.SortIndexStrokeColor);
                sortIndexShape.StrokeThickness = 2;
                sortIndexShape.Fill = new System.Windows.Media.SolidColorBrush(Const.SortIndexBackgroundColor);
                sortIndexShape.Foreground = new System.Windows.Media.SolidColorBrush(Const.SortIndexForegroundColor);
                // Copying Position, Visibility and RotationAngle puts the label at the item's
                // position, hides it along with a hidden item and turns it with a rotated one.
                sortIndexShape.Position = shape.Position;
                sortIndexShape.Visibility = shape.Visibility;
                sortIndexShape.RotationAngle = shape.RotationAngle;
                // 301 is the marker DeleteSortIndexShapeFromDiagram searches for, and it stays
                // above the 1..n range ResetSortIndex assigns while there are fewer than 301
                // items.
                sortIndexShape.ZIndex = 301;
                _sortIndexShapes.Add(sortIndexShape);
                diagram.Items.Add(sortIndexShape);
            }
            // Container labels are built the same way and added after all shape labels.
            foreach (var container in containers)
            {
                var sortIndexShape = new RadDiagramShape();
                var sortIndexTb = new System.Windows.Controls.TextBlock();
                var sortIndexRect = new Rect(0, 0, width, height);
                sortIndexTb.FontWeight = FontWeights.Bold;
                sortIndexTb.FontSize = fontSize;
                sortIndexTb.Text = container.ZIndex.ToString();
                sortIndexTb.Margin = new System.Windows.Thickness(0, -3, 0, -3);
                sortIndexShape.Content = sortIndexTb;
                sortIndexShape.Geometry = new RectangleGeometry(sortIndexRect);
                sortIndexShape.Stroke = new System.Windows.Media.SolidColorBrush(Const.SortIndexStrokeColor);
                sortIndexShape.BorderBrush = new System.Windows.Media.SolidColorBrush(Const.SortIndexStrokeColor);
                sortIndexShape.StrokeThickness = 2;
                sortIndexShape.Fill = new System.Windows.Media.SolidColorBrush(Const.SortIndexBackgroundColor);
                sortIndexShape.Foreground = new System.Windows.Media.SolidColorBrush(Const.SortIndexForegroundColor);
                sortIndexShape.Position = container.Position;
                sortIndexShape.Visibility = container.Visibility;
                sortIndexShape.RotationAngle = container.RotationAngle;
                sortIndexShape.ZIndex = 301;
                _sortIndexShapes.Add(sortIndexShape);
                diagram.Items.Add(sortIndexShape);
            }
        }
    }
}
