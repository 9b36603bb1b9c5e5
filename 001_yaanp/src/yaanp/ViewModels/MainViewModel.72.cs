/*
 * Builds the toolbox gallery entries for the network and control-layer diagrams, counts
 * control-layer shapes, and keeps the criterion matrix in step when control-layer criteria are
 * deleted. The two gallery builders each return a new ObservableCollection of newly made shapes.
 * Each shape is named and tooltipped from application resources and tagged with a node type
 * number. BeforeDeleteItem and AfterDeleteItem surround a deletion on the control-layer diagram.
 * The first counts criteria, may ask for confirmation, removes matrix rows and columns and sets a
 * ref flag; the second acts only when that flag is true and resets, recalculates or loads a
 * network depending on how many criteria remain.
 */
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
            // A new collection and new shape objects are created on every call, so no shape
            // instance is shared between calls.
            ObservableCollection<ShapeGalleryItem> collection = new ObservableCollection<ShapeGalleryItem>();

            ShapeGalleryItem clusterShapeGalleryItem = new ShapeGalleryItem();
            // The resource indexer returns null for an absent key and ToString then throws, so
            // every key read here must be defined in the application resources.
            clusterShapeGalleryItem.Name = Application.Current.Resources["ClusterShapeGalleryItemName"].ToString();
            clusterShapeGalleryItem.Tooltip = Application.Current.Resources["ClusterShapeGalleryItemTooltip"].ToString();
            clusterShapeGalleryItem.Shape = new ClusterShape();
            // TypeNumber is how shapes on the diagram are later recognised, as in the deletion
            // counts above, so it has to match the node type code the rest of the code compares
            // against.
            clusterShapeGalleryItem.Shape.TypeNumber = AnpLib.NodeType.AnpCluster;
            // The shape shows the same localized text as its gallery entry.
            clusterShapeGalleryItem.Shape.Content = clusterShapeGalleryItem.Name;
            StyleManager.SetTheme(clusterShapeGalleryItem.Shape, new Windows7Theme());
            // The cluster's background colour, height and width come from view model fields, while
            // the criterion shape below gets literal colours.
            clusterShapeGalleryItem.Shape.Background = new SolidColorBrush(_anpClusterBackGround);
            clusterShapeGalleryItem.Shape.Height = _clusterShapeHeight;
            clusterShapeGalleryItem.Shape.Width = _clusterShapeWidth;
            ((ClusterShape)clusterShapeGalleryItem.Shape).IsCollapsible = true;

            // The cluster entry is added first, so it comes before the criterion entry in the
            // returned collection.
            collection.Add(clusterShapeGalleryItem);

            ShapeGalleryItem criterionShapeGalleryItem = new ShapeGalleryItem();
            criterionShapeGalleryItem.Name = Application.Current.Resources["NetworkCriterionShapeGalleryItemName"].ToString();
            criterionShapeGalleryItem.Tooltip = Application.Current.Resources["NetworkCriterionShapeGalleryItemTooltip"].ToString();
            criterionShapeGalleryItem.Shape = new RadDiagramShape();
            // AnpNode marks a criterion of the network layer, a different type number from the
            // control-layer criterion built in GetAnpControlGalleryShapes.
            criterionShapeGalleryItem.Shape.TypeNumber = AnpLib.NodeType.AnpNode;
            criterionShapeGalleryItem.Shape.Content = criterionShapeGalleryItem.Name;

            // With RelativeToBoundingBox, the centre and origin (0.323, -0.003) sit about a third
            // of the way across, just above the top edge. Radii of 1.712 widths and 1.062 heights
            // reach to about the bottom corners, so the offset 0 colour lies near the top and the
            // shading moves toward the offset 0.997 colour lower down. Pad paints any area past
            // the last stop with that stop's colour.
            RadialGradientBrush backgroundBrush = new RadialGradientBrush();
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
            // The foreground is fully opaque and the same value is used for every gallery shape.
            SolidColorBrush foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 1));

            criterionShapeGalleryItem.Shape.Background = backgroundBrush;
            criterionShapeGalleryItem.Shape.BorderBrush = borderBrush;
            criterionShapeGalleryItem.Shape.Foreground = foreground;
            criterionShapeGalleryItem.Shape.Height = _anpShapeHeight;
            criterionShapeGalleryItem.Shape.Width = _anpShapeWidth;
            // The network criterion gets a rectangle geometry, while the control-layer goal uses
            // an ellipse.
            criterionShapeGalleryItem.Shape.Geometry = ShapeFactory.CommonGeometries[CommonShapeType.RectangleShape];
            
            collection.Add(criterionShapeGalleryItem);

            return collection;
        }
        private ObservableCollection<ShapeGalleryItem> GetAnpControlGalleryShapes()
        {
            // As in the network builder, every call returns new shapes in a new collection.
            ObservableCollection<ShapeGalleryItem> collection = new ObservableCollection<ShapeGalleryItem>();

            ShapeGalleryItem goalShapeGalleryItem = new ShapeGalleryItem();
            goalShapeGalleryItem.Name = Application.Current.Resources["AnpGoalShapeGalleryItemName"].ToString();
            goalShapeGalleryItem.Tooltip = Application.Current.Resources["AnpGoalShapeGalleryItemTooltip"].ToString();
            goalShapeGalleryItem.Shape = new RadDiagramShape();
            // AnpCtrlGoal is one of the two type numbers that GetControlLayerShapeCount counts
            // separately.
            goalShapeGalleryItem.Shape.TypeNumber = AnpLib.NodeType.AnpCtrlGoal;
            goalShapeGalleryItem.Shape.Content = goalShapeGalleryItem.Name;
            // The goal uses the same radial layout as the network criterion, but with its own
            // colour stops and border.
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
            // The goal is drawn larger than the other ANP shapes: for example, with
            // _anpShapeHeight 40 and _anpShapeWidth 100 it becomes 49 by 106.
            goalShapeGalleryItem.Shape.Height = _anpShapeHeight + 9;
            goalShapeGalleryItem.Shape.Width = _anpShapeWidth + 6;
            goalShapeGalleryItem.Shape.Geometry = ShapeFactory.CommonGeometries[CommonShapeType.EllipseShape];

            // The goal entry is added before the control-layer criterion, which fixes their order
            // in the gallery.
            collection.Add(goalShapeGalleryItem);

            ShapeGalleryItem criterionShapeGalleryItem = new ShapeGalleryItem();
            criterionShapeGalleryItem.Name = Application.Current.Resources["AnpCriterionShapeGalleryItemName"].ToString();
            criterionShapeGalleryItem.Tooltip = Application.Current.Resources["AnpCriterionShapeGalleryItemTooltip"].ToString();
            criterionShapeGalleryItem.Shape = new RadDiagramShape();
            // AnpCtrlCriterion is the second type number that GetControlLayerShapeCount counts on
            // its own.
            criterionShapeGalleryItem.Shape.TypeNumber = AnpLib.NodeType.AnpCtrlCriterion;
            criterionShapeGalleryItem.Shape.Content = criterionShapeGalleryItem.Name;

            // The brush, stop collection and border variables are given new objects rather than
            // changed, so the goal shape keeps the brushes already assigned to it.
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
            // This shape shares the rectangle geometry of the network criterion and is told apart
            // by its colours and TypeNumber.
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
            // Local counters are copied to the out parameters only at the end, and every return
            // path assigns both out parameters first, as C# requires.
            int shapeCounts = 0, goalShapeCount = 0, ctrlCriterionCount_ = 0;
            if (_model.DiagramControlLayer == null)
            {
                goalCount = 0;
                ctrlCriterionCount = 0;
                return shapeCounts;
            }
            foreach (IShape item in _model.DiagramControlLayer.Shapes)
            {
                // Items that are not RadDiagramShape are skipped entirely and are not even part of
                // the total.
                if(item is RadDiagramShape shape)
                {
                    // The total is raised before the type tests, so a goal, two control criteria
                    // and one other shape give a result of 4 with goalCount 1 and
                    // ctrlCriterionCount 2.
                    shapeCounts = shapeCounts + 1;
                    if (shape.TypeNumber == AnpLib.NodeType.AnpCtrlGoal)
                    {
                        goalShapeCount = goalShapeCount + 1;
                        // After a goal match, continue skips the criterion test, so no shape adds
                        // to both counts.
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

        /// <summary>
        /// checks the control layer criteria about to be deleted, asks for confirmation when several are deleted
        /// and returns false when the user declines the deletion.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="deleteDoneAndMultiCriterionBeforeDelete"></param>
        /// <returns></returns>
        public bool BeforeDeleteItem(YaanpDiagram diagram, ref bool deleteDoneAndMultiCriterionBeforeDelete)
        {
            // Only the control-layer diagram carries control-layer criteria. Deletions on any other
            // diagram are always allowed with no further checks.
            if (diagram.Name != ControlDiagramName)
                return true;
            // The loop counts every control-layer criterion on the diagram, selected or not,
            // before anything is removed, so this is the total rather than the number being
            // deleted.
            int count = 0;
            foreach (var item in diagram.DiagramItems())
            {
                if (item is RadDiagramShape shape)
                {
                    if (shape.TypeNumber == (int)GalleryPositions.CriterionControlLayer)
                    {
                        count += 1;
                    }
                }
            }
            // With no criteria on the diagram there are no matrix rows to update, so the deletion
            // proceeds unchanged.
            if (count < 1)
                return true;
            // The list collects the Content of each selected control-layer criterion; the string
            // cast requires that Content to be a string or null.
            List<string> list = new List<string>();
            foreach (object obj in diagram.SelectedItems)
            {
                if (obj is RadDiagramShape)
                {
                    if (((RadDiagramShape)obj).TypeNumber == (int)GalleryPositions.CriterionControlLayer)
                    {
                        list.Add((string)((RadDiagramShape)obj).Content);
                    }
                }
            }
            // When the diagram holds exactly one criterion, there is no prompt. If that criterion
            // is selected, its row and column are removed under "OrfhResource" and the rows and
            // cells are rebuilt for that resource. This branch does not check ModelType and leaves
            // the ref flag untouched.
            if (count == 1)
            {
                if (list.Count == 1)
                {
                    _model.OrfhDeleteRowAndColumn(list[0], "OrfhResource");
                    _model.OrfhCriterionRowsCells("OrfhResource");
                }
                return true;
            }
            // When there are several criteria, the prompt appears only if at least one is selected
            // and the model is not AnpNetwork. Otherwise execution falls through to return true
            // with the flag unchanged. Example: three criteria with two selected in an AnpModel
            // project lead to the prompt, and on Yes both rows and columns are removed.
            if (list.Count > 0 && ModelType != ProjectType.AnpNetwork)
            {
                var orfhRes = Application.Current.Resources["OrfhResource"].ToString();
                var multiDelete = Application.Current.Resources["orfhMultiDeleteCriterion"].ToString();
                var toDelete = Application.Current.Resources["userConfirmationDeletingItem"].ToString();
                // The message joins two resource strings with a space and uses the OrfhResource
                // text as the title, with Yes and No buttons.
                var deleteRes = System.Windows.MessageBox.Show(multiDelete + " " + toDelete,
                                 orfhRes, MessageBoxButton.YesNo, MessageBoxImage.Question);
                // Answering No cancels the whole deletion before any matrix row or column has been
                // removed.
                if (deleteRes == MessageBoxResult.No)
                    return false;

                foreach (string criterion in list)
                {
                    // This uses the one-argument overload, while the single-criterion branch
                    // passes the resource name explicitly.
                    _model.OrfhDeleteRowAndColumn(criterion);
                }
                // The flag is only ever set to true here, so the caller must start it as false.
                // AfterDeleteItem returns at once unless the flag it receives is true.
                deleteDoneAndMultiCriterionBeforeDelete = true;
                // The rows and cells are rebuilt with a null argument, unlike the single-criterion
                // branch, which passes "OrfhResource".
                _model.OrfhCriterionRowsCells(null);
                IsNetworkDiagramReview = false;
            }
            return true;
        }


        /// <summary>
        /// tasks that should be performed after the deletion of items 
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="deleteDoneAndMultiCriterionBeforeDelete"></param>
        public void AfterDeleteItem(YaanpDiagram diagram, ref bool deleteDoneAndMultiCriterionBeforeDelete)
        {
            // These three early exits match the conditions under which BeforeDeleteItem sets the
            // flag: not AnpNetwork, the control diagram, and a confirmed multi-criterion delete.
            if (ModelType == ProjectType.AnpNetwork)
                return;
            if (diagram.Name != ControlDiagramName)
                return;
            if (!deleteDoneAndMultiCriterionBeforeDelete)
                return;

            int ctrlCriterionCount = 0;
            string remainingCriterionId = null;
            // Run after the deletion, this loop counts the criteria that remain;
            // remainingCriterionId keeps the last match's Id, which is meaningful only when
            // exactly one remains.
            foreach (var item in diagram.DiagramItems())
            {
                if (item is RadDiagramShape rdShape)
                {
                    if (rdShape.TypeNumber == (int)GalleryPositions.CriterionControlLayer)
                    {
                        ctrlCriterionCount += 1;
                        remainingCriterionId = rdShape.Id;
                    }
                }
            }
            if (ctrlCriterionCount <= 0)
            {
                // With no criteria left, the matrix is reset for "OrfhResource" under the selected
                // diagram's name. Min and max cell values are then recalculated before the save,
                // refresh and row rebuild.
                _model.OrfhResetMatrix("OrfhResource", _model.SelectedDiagram.Name);
                CalculateOrfhMatrixmaxMinCellValues();
                SaveModelToDisk();
                _model.RefreshOrfhMatrix();
                _model.OrfhCriterionRowsCells(null);
                // Only these three project types re-enable the network diagram; other types skip
                // it.
                if (ModelType == ProjectType.OrfhDecisionMatrix || ModelType == ProjectType.ORIENTEDRANDOMFORESTH || ModelType == ProjectType.AnpModel)
                {
                    EnableNetworkDiagram();
                }
                return;
            }
            // With two or more criteria left, the matrix is recalculated, saved and refreshed
            // without a reset, and no network is loaded.
            if (ctrlCriterionCount != 1)
            {
                CalculateOrfhMatrixmaxMinCellValues();
                SaveModelToDisk();
                _model.RefreshOrfhMatrix();
                _model.OrfhCriterionRowsCells(null);
                return;
            }
            // Exactly one criterion remains, so its network is loaded by its id, the key it was
            // kept under when the criterion was drawn.
            try
            {
                // The header text is set only if LoadNetwork returns without throwing, because it
                // comes after the call inside the try.
                LoadNetwork(remainingCriterionId);
                var lk = Application.Current.Resources["NetworkTab"].ToString();
                NetworkLayerHeaderText = lk;
            }
            catch (NoCorrespondingDataFoundException ex)
            {
                // A missing-data error is shown with its own message plus the resource text, and
                // the method still continues to the re-enable step. Exception types other than
                // these two propagate to the caller.
                var ph = Application.Current.Resources["NoClusterFoundExceptionReport"].ToString();
                var title = Application.Current.Resources["OrfhResource"].ToString();
                MessageBox.Show($"{ex.Message} {ph}",
                title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch(LoadDiagramException)
            {
                // This message comes entirely from a resource string, and the exception object is
                // not used.
                var message = Application.Current.Resources["NetworkLoadDiagramException reporting from ZoomIntoViewDefaultClicked"].ToString();
                var title = Application.Current.Resources["OrfhResource"].ToString();
                MessageBox.Show(message,
                title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // This is reached after a successful load or either handled exception. Unlike the
            // other two outcomes, this path does not call SaveModelToDisk.
            if (ModelType == ProjectType.OrfhDecisionMatrix || ModelType == ProjectType.ORIENTEDRANDOMFORESTH || ModelType == ProjectType.AnpModel)
            {
                EnableNetworkDiagram();
            }
        }
    }
}
