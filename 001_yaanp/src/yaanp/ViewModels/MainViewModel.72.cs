using System.Collections.ObjectModel;
using Telerik.Windows.Controls;
using Telerik.Windows;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;

using AnpLib.Exceptions;
using AnpLib;
using AnpLib.Common;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Documents.SpreadsheetStreaming;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Microsoft.Win32;
using FensaZa;
using yaanp.CustomDiagramShapes;
using Caliburn.Micro;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region ToolbarAndRibbonbarCommanding

        #region ToolboxCommands

        /// <summary>
        /// returns ObservableCollection(ShapeGalleryItem) of Gallery shapes for ANP Network Diagram
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<ShapeGalleryItem> GetAnpNetworkGalleryShapes()
        {
            // This builds a new collection with new shape instances on every call, so toolbox
            // items are never shared between callers.
            ObservableCollection<ShapeGalleryItem> collection = new ObservableCollection<ShapeGalleryItem>();

            ShapeGalleryItem clusterShapeGalleryItem = new ShapeGalleryItem();
            clusterShapeGalleryItem.Name = Application.Current.Resources["ClusterShapeGalleryItemName"].ToString();
            clusterShapeGalleryItem.Tooltip = Application.Current.Resources["ClusterShapeGalleryItemTooltip"].ToString();
            clusterShapeGalleryItem.Shape = new ClusterShape();
            // TypeNumber is how shapes on the diagram are later recognised, as in the deletion
            // counts above, so it has to match the node type code the rest of the code compares
            // against.
            clusterShapeGalleryItem.Shape.TypeNumber = AnpLib.NodeType.AnpCluster;
            clusterShapeGalleryItem.Shape.Content = clusterShapeGalleryItem.Name;
            StyleManager.SetTheme(clusterShapeGalleryItem.Shape, new Windows7Theme());
            clusterShapeGalleryItem.Shape.Background = new SolidColorBrush(_anpClusterBackGround);
            clusterShapeGalleryItem.Shape.Height = _clusterShapeHeight;
            clusterShapeGalleryItem.Shape.Width = _clusterShapeWidth;
            ((ClusterShape)clusterShapeGalleryItem.Shape).IsCollapsible = true;

            collection.Add(clusterShapeGalleryItem);

            ShapeGalleryItem criterionShapeGalleryItem = new ShapeGalleryItem();
            criterionShapeGalleryItem.Name = Application.Current.Resources["NetworkCriterionShapeGalleryItemName"].ToString();
            criterionShapeGalleryItem.Tooltip = Application.Current.Resources["NetworkCriterionShapeGalleryItemTooltip"].ToString();
            criterionShapeGalleryItem.Shape = new RadDiagramShape();
            criterionShapeGalleryItem.Shape.TypeNumber = AnpLib.NodeType.AnpNode;
            criterionShapeGalleryItem.Shape.Content = criterionShapeGalleryItem.Name;

            RadialGradientBrush backgroundBrush = new RadialGradientBrush();
            // The stop at offset 0 is the light centre colour and the stop at 0.997 is the darker
            // edge colour. Because the origin and centre sit near the top edge, the shape is
            // lighter at the top.
            GradientStopCollection backgroundBrushGradientStops = new GradientStopCollection(2);
            backgroundBrushGradientStops.Add(new GradientStop() { Color = Color.FromRgb(233, 230, 187), Offset = 0.997 });
            backgroundBrushGradientStops.Add(new GradientStop() { Color = Color.FromRgb(251, 250, 243), Offset = 0.000 });
            backgroundBrush.GradientStops = backgroundBrushGradientStops;
            backgroundBrush.GradientOrigin = new System.Windows.Point(0.323, -0.003);
            backgroundBrush.RadiusX = 1.712;
            backgroundBrush.RadiusY = 1.062;
            backgroundBrush.Center = new System.Windows.Point(0.323, -0.003);
            backgroundBrush.SpreadMethod = GradientSpreadMethod.Pad;
            backgroundBrush.ColorInterpolationMode = ColorInterpolationMode.SRgbLinearInterpolation;
            backgroundBrush.MappingMode = BrushMappingMode.RelativeToBoundingBox;
            SolidColorBrush borderBrush = new SolidColorBrush(Color.FromRgb(192, 183, 110));
            SolidColorBrush foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 1));

            criterionShapeGalleryItem.Shape.Background = backgroundBrush;
            criterionShapeGalleryItem.Shape.BorderBrush = borderBrush;
            criterionShapeGalleryItem.Shape.Foreground = foreground;
            criterionShapeGalleryItem.Shape.Height = _anpShapeHeight;
            criterionShapeGalleryItem.Shape.Width = _anpShapeWidth;
            criterionShapeGalleryItem.Shape.Geometry = ShapeFactory.CommonGeometries[CommonShapeType.RectangleShape];
            
            collection.Add(criterionShapeGalleryItem);

            return collection;
        }
        private ObservableCollection<ShapeGalleryItem> GetAnpControlGalleryShapes()
        {
            ObservableCollection<ShapeGalleryItem> collection = new ObservableCollection<ShapeGalleryItem>();

            ShapeGalleryItem goalShapeGalleryItem = new ShapeGalleryItem();
            goalShapeGalleryItem.Name = Application.Current.Resources["AnpGoalShapeGalleryItemName"].ToString();
            goalShapeGalleryItem.Tooltip = Application.Current.Resources["AnpGoalShapeGalleryItemTooltip"].ToString();
            goalShapeGalleryItem.Shape = new RadDiagramShape();
            goalShapeGalleryItem.Shape.TypeNumber = AnpLib.NodeType.AnpCtrlGoal;
            goalShapeGalleryItem.Shape.Content = goalShapeGalleryItem.Name;
            RadialGradientBrush backgroundBrush = new RadialGradientBrush();
            GradientStopCollection backgroundBrushGradientStops = new GradientStopCollection(2);
            backgroundBrushGradientStops.Add(new GradientStop() { Color = Color.FromRgb(235, 185, 185), Offset = 0.997 });
            backgroundBrushGradientStops.Add(new GradientStop() { Color = Color.FromRgb(255, 246, 243), Offset = 0.000 });
            backgroundBrush.GradientStops = backgroundBrushGradientStops;
            backgroundBrush.GradientOrigin = new System.Windows.Point(0.323, -0.003);
            backgroundBrush.RadiusX = 1.712;
            backgroundBrush.RadiusY = 1.062;
            backgroundBrush.Center = new System.Windows.Point(0.323, -0.003);
            backgroundBrush.SpreadMethod = GradientSpreadMethod.Pad;
            backgroundBrush.ColorInterpolationMode = ColorInterpolationMode.SRgbLinearInterpolation;
            backgroundBrush.MappingMode = BrushMappingMode.RelativeToBoundingBox;
            SolidColorBrush borderBrush = new SolidColorBrush(Color.FromRgb(182, 177, 177));
            SolidColorBrush foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 1));
            goalShapeGalleryItem.Shape.Background = backgroundBrush;
            goalShapeGalleryItem.Shape.BorderBrush = borderBrush;
            goalShapeGalleryItem.Shape.Foreground = foreground;
            // The goal shape is drawn larger than the criterion shapes: 9 units taller and 6 units
            // wider than the standard ANP shape size.
            goalShapeGalleryItem.Shape.Height = _anpShapeHeight + 9;
            goalShapeGalleryItem.Shape.Width = _anpShapeWidth + 6;
            goalShapeGalleryItem.Shape.Geometry = ShapeFactory.CommonGeometries[CommonShapeType.EllipseShape];

            collection.Add(goalShapeGalleryItem);

            ShapeGalleryItem criterionShapeGalleryItem = new ShapeGalleryItem();
            criterionShapeGalleryItem.Name = Application.Current.Resources["AnpCriterionShapeGalleryItemName"].ToString();
            criterionShapeGalleryItem.Tooltip = Application.Current.Resources["AnpCriterionShapeGalleryItemTooltip"].ToString();
            criterionShapeGalleryItem.Shape = new RadDiagramShape();
            // This type number is the one BeforeDeleteItem and AfterDeleteItem count, so only
            // shapes made from this gallery item take part in the matrix updates.
            criterionShapeGalleryItem.Shape.TypeNumber = AnpLib.NodeType.AnpCtrlCriterion;
            criterionShapeGalleryItem.Shape.Content = criterionShapeGalleryItem.Name;

            backgroundBrush = new RadialGradientBrush();
            backgroundBrushGradientStops = new GradientStopCollection(2);
            backgroundBrushGradientStops.Add(new GradientStop() { Color = Color.FromRgb(171, 198, 170), Offset = 0.997 });
            backgroundBrushGradientStops.Add(new GradientStop() { Color = Color.FromRgb(242, 255, 242), Offset = 0.000 });
            backgroundBrush.GradientStops = backgroundBrushGradientStops;
            backgroundBrush.GradientOrigin = new System.Windows.Point(0.323, -0.003);
            backgroundBrush.RadiusX = 1.712;
            backgroundBrush.RadiusY = 1.062;
            backgroundBrush.Center = new System.Windows.Point(0.323, -0.003);
            backgroundBrush.SpreadMethod = GradientSpreadMethod.Pad;
            backgroundBrush.ColorInterpolationMode = ColorInterpolationMode.SRgbLinearInterpolation;
            backgroundBrush.MappingMode = BrushMappingMode.RelativeToBoundingBox;
            borderBrush = new SolidColorBrush(Color.FromRgb(122, 145, 177));
            foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 1));
            criterionShapeGalleryItem.Shape.Background = backgroundBrush;
            criterionShapeGalleryItem.Shape.BorderBrush = borderBrush;
            criterionShapeGalleryItem.Shape.Foreground = foreground;
            criterionShapeGalleryItem.Shape.Height = _anpShapeHeight;
            criterionShapeGalleryItem.Shape.Width = _anpShapeWidth;
            criterionShapeGalleryItem.Shape.Geometry = ShapeFactory.CommonGeometries[CommonShapeType.RectangleShape];

            collection.Add(criterionShapeGalleryItem);

            return collection;
        }
        /// <summary>
        /// This returns the number of RadDiagramShape items on the control-layer diagram and reports the
        /// goal and control-layer criterion counts through the out parameters. Shapes of any other
        /// type number are still included in the total. With no control-layer diagram, all three counts
        /// are 0.
        /// </summary>
        private int GetControlLayerShapeCount(out int goalCount, out int ctrlCriterionCount)
        {
            int shapeCounts = 0, goalShapeCount = 0, ctrlCriterionCount_ = 0;
            if (_model.DiagramControlLayer == null)
            {
                goalCount = 0;
                ctrlCriterionCount = 0;
                return shapeCounts;
            }
            // Only RadDiagramShape instances are counted. Any other IShape on the diagram is not
            // included in the total.
            foreach (IShape item in _model.DiagramControlLayer.Shapes)
            {
                if(item is RadDiagramShape shape)
                {
                    shapeCounts = shapeCounts + 1;
                    if (shape.TypeNumber == AnpLib.NodeType.AnpCtrlGoal)
                    {
                        goalShapeCount = goalShapeCount + 1;
                        continue;
                    }
                    if (shape.TypeNumber == AnpLib.NodeType.AnpCtrlCriterion)
                    {
                        ctrlCriterionCount_ = ctrlCriterionCount_ + 1;
                        continue;
                    }
                }
            }
            goalCount = goalShapeCount;
            ctrlCriterionCount = ctrlCriterionCount_;
            return shapeCounts;
        }

        #endregion
        #endregion
    }
}
