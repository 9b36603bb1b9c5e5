// Out of the build: BeforeDeleteItem and AfterDeleteItem of MainViewModel.72, moved unchanged. They keep another program's
// ORFH decision matrix in step with deleted control-layer criteria: MainModel.OrfhDeleteRowAndColumn/OrfhCriterionRowsCells/
// OrfhResetMatrix/RefreshOrfhMatrix/SelectedDiagram, CalculateOrfhMatrixmaxMinCellValues, SaveModelToDisk, YaanpDiagram.DiagramItems
// and GalleryPositions are declared nowhere, and what the matrix holds can't be worked out. Their caller is the view's delete
// command (Views/MainView.DiagramCommands.cs OnDiagramDeleteCommandExecute); for this program's diagrams (named DiagramMain and
// DiagramControlLayer, never "YaanpDiagram") BeforeDeleteItem returns true at once and AfterDeleteItem returns at once.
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
        /// <summary>
        /// checks the control layer criteria about to be deleted, asks for confirmation when several are deleted
        /// and returns false when the user declines the deletion.
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="deleteDoneAndMultiCriterionBeforeDelete"></param>
        /// <returns></returns>
        public bool BeforeDeleteItem(YaanpDiagram diagram, ref bool deleteDoneAndMultiCriterionBeforeDelete)
        {
            // Only the main diagram carries control-layer criteria. Deletions on any other diagram
            // are always allowed with no further checks.
            if (diagram.Name != "YaanpDiagram")
                return true;
            // This counts every control-layer criterion on the diagram, selected or not, so the
            // branches below depend on how many will exist before the deletion.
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
            // With no control-layer criteria on the diagram, nothing in the matrix needs to
            // change.
            if (count < 1)
                return true;
            List<string> list = new List<string>();
            foreach (object obj in diagram.SelectedItems)
            {
                if (obj is RadDiagramShape)
                {
                    if (((RadDiagramShape)obj).TypeNumber == (int)GalleryPositions.CriterionControlLayer)
                    {
                        // The shape content is cast straight to string. The criterion's displayed
                        // text is used as the key for its matrix row and column.
                        list.Add((string)((RadDiagramShape)obj).Content);
                    }
                }
            }
            // Exactly one control-layer criterion is on the diagram, so it is removed from the
            // matrix without asking, and only when that single criterion is also among the
            // selected items.
            if (count == 1)
            {
                if (list.Count == 1)
                {
                    _model.OrfhDeleteRowAndColumn(list[0], "OrfhResource");
                    _model.OrfhCriterionRowsCells("OrfhResource");
                }
                return true;
            }
            // Several control-layer criteria exist. The user is asked to confirm only when at
            // least one of them is selected and the model is not a plain ANP network. Otherwise
            // the deletion goes ahead with no matrix change.
            if (list.Count > 0 && ModelType != ProjectType.AnpNetwork)
            {
                var orfhRes = Application.Current.Resources["OrfhResource"].ToString();
                var multiDelete = Application.Current.Resources["orfhMultiDeleteCriterion"].ToString();
                var toDelete = Application.Current.Resources["userConfirmationDeletingItem"].ToString();
                var deleteRes = System.Windows.MessageBox.Show(multiDelete + " " + toDelete,
                                 orfhRes, MessageBoxButton.YesNo, MessageBoxImage.Question);
                // Returning false tells the caller to cancel the deletion. The matrix rows and
                // columns are left untouched because nothing has been removed yet.
                if (deleteRes == MessageBoxResult.No)
                    return false;

                foreach (string criterion in list)
                {
                    // Each selected criterion loses its row and column one at a time. The
                    // criterion row cells are then rebuilt once, after the loop, rather than after
                    // every removal.
                    _model.OrfhDeleteRowAndColumn(criterion);
                }
                // This flag is the only signal AfterDeleteItem uses to run its matrix clean-up. If
                // it is not set, the after-delete step does nothing.
                deleteDoneAndMultiCriterionBeforeDelete = true;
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
            if (ModelType == ProjectType.AnpNetwork)
                return;
            if (diagram.Name != "YaanpDiagram")
                return;
            // The clean-up runs only after a confirmed multi-criterion deletion in
            // BeforeDeleteItem. Single-criterion and declined deletions skip it.
            if (!deleteDoneAndMultiCriterionBeforeDelete)
                return;

            // This is a recount after the deletion, so it reflects how many control-layer criteria
            // are left.
            int ctrlCriterionCount = 0;
            foreach (var item in diagram.DiagramItems())
            {
                if (item is RadDiagramShape rdShape)
                {
                    if (rdShape.TypeNumber == (int)GalleryPositions.CriterionControlLayer)
                    {
                        ctrlCriterionCount += 1;
                    }
                }
            }
            // With no control-layer criteria left, the whole matrix is reset for the selected
            // diagram. The min and max cell values are then recalculated before the model is
            // saved, and the view is refreshed from the saved state.
            if (ctrlCriterionCount <= 0)
            {
                _model.OrfhResetMatrix("OrfhResource", _model.SelectedDiagram.Name);
                CalculateOrfhMatrixmaxMinCellValues();
                SaveModelToDisk();
                _model.RefreshOrfhMatrix();
                _model.OrfhCriterionRowsCells(null);
                if (ModelType == ProjectType.OrfhDecisionMatrix || ModelType == ProjectType.ORIENTEDRANDOMFORESTH || ModelType == ProjectType.AnpModel)
                {
                    EnableNetworkDiagram();
                }
                return;
            }
            // Two or more criteria remain, so the network layer stays as it is and only the matrix
            // values, the saved file and the view are updated.
            if (ctrlCriterionCount != 1)
            {
                CalculateOrfhMatrixmaxMinCellValues();
                SaveModelToDisk();
                _model.RefreshOrfhMatrix();
                _model.OrfhCriterionRowsCells(null);
                return;
            }
            // Exactly one criterion remains, so the first network diagram is loaded by its header.
            // This assumes NetworkDiagrams holds at least one entry.
            try
            {
                // The header is cast straight to string and used as the name of the network to
                // load.
                LoadNetwork((string)_model.NetworkDiagrams[0].Header);
                var lk = Application.Current.Resources["NetworkTab"].ToString();
                NetworkLayerHeaderText = lk;
            }
            catch (NoCorrespondingDataFoundException ex)
            {
                var ph = Application.Current.Resources["NoClusterFoundExceptionReport"].ToString();
                var title = Application.Current.Resources["OrfhResource"].ToString();
                MessageBox.Show($"{ex.Message} {ph}",
                title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch(LoadDiagramException)
            {
                var message = Application.Current.Resources["NetworkLoadDiagramException reporting from ZoomIntoViewDefaultClicked"].ToString();
                var title = Application.Current.Resources["OrfhResource"].ToString();
                MessageBox.Show(message,
                title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // This runs even when loading the network failed, because both exceptions are reported
            // and then swallowed.
            if (ModelType == ProjectType.OrfhDecisionMatrix || ModelType == ProjectType.ORIENTEDRANDOMFORESTH || ModelType == ProjectType.AnpModel)
            {
                EnableNetworkDiagram();
            }
        }
    }
}
