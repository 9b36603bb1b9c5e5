/*
 * Turns the open diagram into a node-by-node influence matrix, lets the user edit it in a dialog,
 * and writes the edits back as links on _model.DiagramMain. Nodes are the plain shapes, identified
 * by their Content. Links count only when their ZIndex is 901, one way from source to target, or
 * 902, both ways. After the dialog is confirmed, the original and edited matrices are compared
 * cell by cell: cleared cells weaken or remove links, and newly set cells upgrade or add them. Any
 * such change marks the model Dirty.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AnpLib.Common;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.UiUtilities;
using Action = System.Action;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;

#endregion

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public void ElementInfluenceModeClicked()
        {
            List<IdTextPair> lstIdTextPairs;
            IdTextPair[] idTextPairs;
            bool[,] directRelationships;
            lstIdTextPairs = new List<IdTextPair>();
            // Without an open diagram there is nothing to analyse, so only a warning box is shown.
            if (_model.DiagramMain == null)
            {
                string txtNotification = Application.Current.Resources["PlzOpenNetworkFirst"].ToString();
                string txtCaption = Application.Current.Resources["LabelOfWarning"].ToString();
                MessageBox.Show(txtNotification, txtCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            foreach (var item in _model.DiagramMain.Shapes)
            {
                // Containers and text labels are not network elements, so only plain shapes become
                // nodes. Their Content is cast to string, so it must be a string, and it serves as
                // both id and display text.
                if (item is RadDiagramContainerShape || item is RadDiagramTextShape) continue;
                if (!(item is RadDiagramShape)) continue;
                var idTextPair = new IdTextPair((string)item.Content, ((RadDiagramShape)item).Content.ToString(), "");
                lstIdTextPairs.Add(idTextPair);
            }

            // A matrix needs at least two nodes. With zero or one, a five-second desktop alert is
            // shown instead.
            if (lstIdTextPairs.Count <= 1)
            {
                string labelOfNotification = Application.Current.Resources["LabelOfNotification"].ToString();
                UiUtilities.UiUtilities.ShowDesktopAlert(Application.Current.Resources["PlzAddMoreElements"].ToString(), labelOfNotification, 5000, null, MessageLevel.Information, true, true, null, AlertScreenPosition.TopLeft);
                return;
            }
            idTextPairs = lstIdTextPairs.ToArray();
            // Row i, column j true means node i directly influences node j. Indices follow the
            // order of lstIdTextPairs, and every cell starts false.
            directRelationships = new bool[idTextPairs.Length, idTextPairs.Length];
            for (int i = 0; i < idTextPairs.Length; i++)
            {
                for (int j = 0; j < idTextPairs.Length; j++)
                {
                    directRelationships[i, j] = false;
                }
            }

            foreach (var item in _model.DiagramMain.Connections)
            {
                if (!(item is RadDiagramConnection)) continue;
                var connection = (RadDiagramConnection)item;
                if (connection.Source == null || connection.Target == null) continue;
                if (connection.Source is RadDiagramTextShape || connection.Target is RadDiagramTextShape) continue;
                // Only ZIndex 901 and 902 mark influence links; any other value is ignored. 901
                // records source to target, and 902 also records target to source. Example: with
                // nodes A, B, C, a 902 link A–B sets [0,1] and [1,0], while a 901 link B→C sets
                // only [1,2].
                if (connection.ZIndex != 902 && connection.ZIndex != 901) continue;
                string source = (string)connection.Source.Content;
                string target = (string)connection.Target.Content;

                SetInfluenceByNodeIds(idTextPairs, directRelationships, source, target);
                if (connection.ZIndex != 902) continue;
                SetInfluenceByNodeIds(idTextPairs, directRelationships, target, source);
            }

            // Confirms the matrix is n by n for the n collected nodes before it is handed to the
            // dialog.
            if (directRelationships.GetUpperBound(0) != idTextPairs.Length - 1 ||
                directRelationships.GetUpperBound(1) != idTextPairs.Length - 1)
            {
                MessageBox.Show("The analysis was failed.", "Notification", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // directRelationships keeps the state before editing. The comparison below reads it
            // against dlg.InfluenceMatrix, and the dialog receives only this copy.
            var copyOfDirectRelationships = new bool[idTextPairs.Length, idTextPairs.Length];
            for (int i = 0; i < idTextPairs.Length; i++)
            {
                for (int j = 0; j < idTextPairs.Length; j++)
                {
                    copyOfDirectRelationships[i, j] = directRelationships[i, j];
                }
            }

            var dlg = new WindowElementInfluenceOfNetwork(idTextPairs, copyOfDirectRelationships, ColorOfAccentBrush);
            dlg.Owner = _mainViewWindow;
            bool? result = dlg.ShowDialog();
            // Closing the dialog without confirming leaves the diagram untouched.
            if (result != true)
            {
                return;
            }
            bool isChanged = false;
            // The returned matrix must be square and match the node count. For example, with 3
            // nodes, IdOfNodes needs length 3 and both upper bounds must be 2; otherwise the user
            // is asked to run the analysis first.
            if (dlg.IdOfNodes == null || dlg.InfluenceMatrix == null ||
                dlg.IdOfNodes.Length - 1 != dlg.InfluenceMatrix.GetUpperBound(0) ||
                dlg.IdOfNodes.Length - 1 != dlg.InfluenceMatrix.GetUpperBound(1) ||
                dlg.IdOfNodes.Length != idTextPairs.Length)
            {
                string txtNotification = "Please analyse the network first.\rThen click on this button again.";
                MessageBox.Show(txtNotification, "Notification", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            var lstRedundancyConstraintBreakUpConnections = new List<Connection2Operate>();
            var lstRedundancyConstraintBuildUpConnections = new List<Connection2Operate>();

            for (int rowPosition = 0; rowPosition < idTextPairs.Length; rowPosition++)
            {
                for (int colPosition = 0; colPosition < idTextPairs.Length; colPosition++)
                {
                    // The diagonal, self-influence, is never turned into links.
                    if (rowPosition == colPosition) continue;
                    Connection2Operate cRatio;

                    // A cell that was true and is now false becomes a break-up entry. A cell that
                    // was false and is now true becomes a build-up entry. Unchanged cells produce
                    // nothing.
                    if (directRelationships[rowPosition, colPosition] &&
                        !dlg.InfluenceMatrix[rowPosition, colPosition])
                    {
                        cRatio = new Connection2Operate(idTextPairs[rowPosition], idTextPairs[colPosition],
                                                                     false);
                        lstRedundancyConstraintBreakUpConnections.Add(cRatio);
                    }
                    if (directRelationships[rowPosition, colPosition] ||
                        !dlg.InfluenceMatrix[rowPosition, colPosition]) continue;
                    var confrimedConnection = new Connection2Operate(idTextPairs[rowPosition], idTextPairs[colPosition],
                                                                     true);
                    lstRedundancyConstraintBuildUpConnections.Add(confrimedConnection);
                }
            }

            // Removals are collected here and applied after the scan, because removing a link
            // while enumerating the diagram's Connections would change the collection being iterated.
            var lstConnections2Remove = new List<RadDiagramConnection>();
            foreach (var item in lstRedundancyConstraintBreakUpConnections)
            {
                foreach (var diagramConnection in _model.DiagramMain.Connections)
                {
                    if (!(diagramConnection is RadDiagramConnection)) continue;
                    var connection = (RadDiagramConnection)diagramConnection;
                    if (connection.Source == null || connection.Target == null) continue;
                    if (connection.Source is RadDiagramTextShape || connection.Target is RadDiagramTextShape) continue;
                    // For a link drawn from source to target, a one-way 901 link is queued for
                    // removal. A two-way 902 link keeps only the reverse direction: it becomes 901
                    // and its ends are swapped, so its target arrow points at the old source. Any
                    // other ZIndex leaves the link as it is. Example: 902 A–B with A→B cleared
                    // becomes 901 B→A.
                    if (Equals(connection.Source.Content, item.SourceNode.Id) &&
                        Equals(connection.Target.Content, item.TargetNode.Id))
                    {
                        if (connection.ZIndex == 901)
                        {
                            lstConnections2Remove.Add(connection);
                            break;
                        }
                        if (connection.ZIndex != 902) break;
                        connection.ZIndex = 901;
                        connection.SourceCapType = CapType.None;
                        var formerSource = connection.Source;
                        connection.Source = connection.Target;
                        connection.Target = formerSource;
                        connection.SourceCapType = CapType.None;
                        isChanged = true;
                        break;
                    }
                    // A link drawn the other way carries this influence only through its source
                    // arrow. A 902 link therefore drops to 901 with no source cap, and a 901 link
                    // here does not carry this direction, so it is left alone.
                    if (!Equals(connection.Source.Content, item.TargetNode.Id) ||
                        !Equals(connection.Target.Content, item.SourceNode.Id)) continue;
                    if (connection.ZIndex == 902)
                    {
                        connection.ZIndex = 901;
                        connection.SourceCapType = CapType.None;
                        isChanged = true;
                    }
                    break;
                }
            }

            // Queued links are removed only after every scan over Connections has finished.
            foreach (var connection in lstConnections2Remove)
            {
                _model.DiagramMain.RemoveConnection(connection, false);
                isChanged = true;
            }

            foreach (var item in lstRedundancyConstraintBuildUpConnections)
            {
                RadDiagramShape source = null;
                RadDiagramShape target = null;
                // Nodes are looked up by Content. If several shapes share the same Content, the
                // last one in Shapes is used.
                foreach (var shape in _model.DiagramMain.Shapes)
                {
                    if (shape is RadDiagramContainerShape || shape is RadDiagramTextShape) continue;
                    if (!(shape is RadDiagramShape)) continue;
                    if (Equals(shape.Content, item.SourceNode.Id)) source = (RadDiagramShape)shape;
                    if (Equals(shape.Content, item.TargetNode.Id)) target = (RadDiagramShape)shape;
                }

                bool isConnected = false;
                foreach (var diagramConnection in _model.DiagramMain.Connections)
                {
                    if (!(diagramConnection is RadDiagramConnection)) continue;
                    var connection = (RadDiagramConnection)diagramConnection;
                    if (connection.Source == null || connection.Target == null) continue;
                    if (connection.Source is RadDiagramTextShape || connection.Target is RadDiagramTextShape) continue;
                    // An existing link in the same direction already expresses the influence,
                    // whatever its ZIndex.
                    if (Equals(connection.Source.Content, source.Content) &&
                        Equals(connection.Target.Content, target.Content))
                    {
                        isConnected = true;
                        break;
                    }
                    // A reverse link is upgraded to two-way: ZIndex 902 with a filled arrow at its
                    // source end.
                    if (!Equals(connection.Source.Content, target.Content) ||
                        !Equals(connection.Target.Content, source.Content)) continue;
                    connection.ZIndex = 902;
                    connection.SourceCapType = CapType.Arrow1Filled;
                    isConnected = true;
                    isChanged = true;
                    break;
                }

                // Otherwise a new one-way link is drawn with ZIndex 901, an arrow only at the
                // target, and the colour from Const.GetConnectionColor(). Nothing is added if
                // either node was not found.
                if (isConnected || source == null || target == null) continue;
                var connector = new RadDiagramConnection();
                connector.ZIndex = 901;
                connector.Source = source;
                connector.Target = target;
                connector.Stroke = new SolidColorBrush(Const.GetConnectionColor());
                connector.SourceCapType = CapType.None;
                connector.TargetCapType = CapType.Arrow1Filled;
                _model.DiagramMain.AddConnection(connector, false);
                isChanged = true;
            }
            // Dirty is set only when at least one link was removed, added or changed.
            if (!isChanged)
            {
                return;
            }
            Dirty = true;
        }
    }
}
