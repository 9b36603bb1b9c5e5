/*
 * Utility members of the main view model that work on a diagram, a model of networks, clusters and
 * elements, a formula and an AHP tree. ReCalcSortIndexOfDiagram renumbers shapes and writes each
 * SortIndex into the shape's TextBlock, and it sets both ModelDirty and Dirty. Lookups read
 * _model.Networks, their clusters and the elements of each cluster. Two members handle the file at
 * _invalidLicenseFileName: one deletes it and one loads its content. AddChildrenToItem4Sensitive
 * builds a MatrixItemOfTree hierarchy recursively and keeps _elementsInSensitiveTree as shared
 * state between calls, so an element already listed there is not added again.
 */
using License;
using Caliburn.Micro;

namespace yaanp.ViewModels {
    #region using

    using AnpLib.Common;
    using AnpLib.DataStructure;
    using AnpLib.DataStructures;
    using AnpLib.JudgementMatrix;
    using Jace;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Diagrams;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Controls.VirtualGrid;
    using Telerik.Windows.Data;
    using Telerik.Windows.Diagrams.Core;
    using Common;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using yaanp.Models;
    using yaanp.Views;
    using yaanp.Properties;
    using AnpLib;
    using System.Runtime.InteropServices;
    using System.Reflection.Emit;
    #endregion

    public partial class MainViewModel : Screen {

        #region Utility functions
        /// <summary>
        /// Finds the shape with SortIndex 301, then handles one of two cases. A container only gets
        /// the labels of its children refreshed. Any other shape has its siblings renumbered, and a
        /// gap is opened at theSortIndex. Returns false when there is no shape, the shape is the
        /// anchor itself, no anchor is found or no diagram can be resolved. Returns true once the
        /// labels are written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ReCalcSortIndexOfDiagram(RadDiagramItem selectedShape, RadDiagram diagram, int theSortIndex) {
            RadDiagramItem parent = null;
            List<RadDiagramItem> selectedShapes;
            if (selectedShape == null)
                return false;

            // Set before every early return below, so a call that returns false still marks the
            // model changed.
            ModelDirty = true;

            if (selectedShape.SortIndex == 301)
                return false;

            // Without a diagram, the selected shape serves as the anchor. With a diagram, the last
            // shape with SortIndex 301 in diagram.Shapes wins.
            if (diagram == null)
                parent = selectedShape;
            else {
                foreach (RadDiagramShape shape in diagram.Shapes)
                    if (shape.SortIndex == 301)
                        parent = shape;
            }

            if (parent == null)
                return false;

            selectedShapes = new List<RadDiagramItem>();

            if (selectedShape is RadDiagramContainerShape) {
                // This path reads diagram.Shapes directly, so it falls back to the anchor's own
                // diagram when none was passed in.
                if (diagram == null)
                    diagram = parent.ParentDiagram as RadDiagram;
                if (diagram == null)
                    return false;
                // Any container whose ParentDiagramShape has the selected shape's Id replaces
                // selectedShape. If there are several matches, the last one wins.
                foreach (IShape item in diagram.Shapes) {
                    if (!(item is RadDiagramContainerShape))
                        continue;
                    RadDiagramContainerShape container = (RadDiagramContainerShape)item;
                    if (container.ParentDiagramShape != null) {
                        if (container.ParentDiagramShape.Id == selectedShape.Id)
                            selectedShape = container;
                    }
                }
                RadDiagramContainerShape selected = (RadDiagramContainerShape)selectedShape;
                foreach (IShape shape in diagram.Shapes) {
                    if (!(shape is RadDiagramShape))
                        continue;
                    RadDiagramShape node = (RadDiagramShape)shape;
                    if (node.SortIndex == 301)
                        continue;
                    // A top-level shape has no parent, so it is no child of the container.
                    if (node.ParentDiagramShape == null)
                        continue;
                    if (selected.Id != node.ParentDiagramShape.Id)
                        continue;
                    if (!(node is RadDiagramContainerShape)) {
                        TextBlock textBlock = node.Content as TextBlock;
                        if (textBlock != null) {
                            textBlock.Text = node.SortIndex.ToString();
                        }
                        continue;
                    }
                    // A child container replaces selected, so only shapes later in diagram.Shapes
                    // are matched against that new container.
                    selected = (RadDiagramContainerShape)(IShape)node;
                }
                Dirty = true;
                return true;
            }
            else {
                RadDiagram localDiagram = diagram;
                if (localDiagram == null)
                    localDiagram = parent.ParentDiagram as RadDiagram;
                if (localDiagram == null)
                    return false;
                // Moves selectedShape to the last non-container shape that has the same parent Id.
                // Containers and top-level shapes are skipped.
                foreach (IShape item in localDiagram.Shapes) {
                    if (!(item is RadDiagramShape))
                        continue;
                    RadDiagramShape node = (RadDiagramShape)item;
                    if (node.SortIndex == 301)
                        continue;
                    if (selectedShape.ParentDiagramShape == null || node.ParentDiagramShape == null)
                        continue;
                    if (!(node is RadDiagramContainerShape)) {
                        if (selectedShape.ParentDiagramShape.Id != node.ParentDiagramShape.Id)
                            continue;
                        selectedShape = node;
                        continue;
                    }
                }
                // The siblings' common parent. A shape with no parent ends the call here with
                // false.
                selectedShape = selectedShape.ParentDiagramShape;
                if (selectedShape == null)
                    return false;
                RadDiagramItem siblingsParent = selectedShape;
                foreach (IShape item in localDiagram.Shapes) {
                    if (!(item is RadDiagramShape))
                        continue;
                    RadDiagramShape node = (RadDiagramShape)item;
                    if (node.SortIndex == 301)
                        continue;
                    if (node.ParentDiagramShape == null)
                        continue;
                    if (!(node is RadDiagramContainerShape)) {
                        // Non-container shapes whose parent is that common parent are
                        // collected for renumbering.
                        if (siblingsParent.Id != node.ParentDiagramShape.Id)
                            continue;
                        selectedShapes.Add(node);
                    }
                    else {
                        // A child container of the current parent replaces selectedShape. The
                        // collected siblings are always matched against the common parent.
                        if (selectedShape.Id != node.ParentDiagramShape.Id)
                            continue;
                        selectedShape = (RadDiagramContainerShape)(IShape)node;
                    }
                }

                // Sorts by the current SortIndex, truncated to int, so the renumbering keeps the
                // existing order. List.Sort is unstable, so equal indices keep no guaranteed
                // order.
                selectedShapes.Sort((n1, n2) => { int n1SortIndex = (int)n1.SortIndex; int n2SortIndex = (int)n2.SortIndex; return n1SortIndex.CompareTo(n2SortIndex); });

                // Makes the indices dense, for example 2, 5, 9 become 1, 2, 3, before the gap is
                // opened.
                for (int x = 0; x < selectedShapes.Count; x++)
                    selectedShapes[x].SortIndex = (x + 1);

                // Every sibling from list position theSortIndex - 1 onward is shifted up by one.
                // With three siblings and theSortIndex 2, indices 1, 2, 3 become 1, 3, 4. A
                // theSortIndex beyond the sibling count shifts nothing.
                int y = theSortIndex - 1;
                while (y >= 0 && y < selectedShapes.Count) {
                    RadDiagramItem item = selectedShapes[y];
                    item.SortIndex = item.SortIndex + 1;
                    y++;
                }

                // Refreshes the labels of every shape in the diagram except the anchor, not only
                // the siblings.
                foreach (IShape item in localDiagram.Shapes) {
                    if (!(item is RadDiagramShape))
                        continue;
                    RadDiagramShape node = (RadDiagramShape)item;
                    if (node.SortIndex == 301)
                        continue;

                    TextBlock textBlock = node.Content as TextBlock;
                    if (textBlock != null) {
                        textBlock.Text = node.SortIndex.ToString();
                    }
                }
                Dirty = true;
                return true;
            }
        }

        /// <summary>
        /// Walks the networks, clusters and elements in order. Returns the Id of the first cluster
        /// that holds an element with this id, or null when the model is missing or nothing
        /// matches. Null networks, clusters and elements are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetClusterIdOfElement(string elementId) {
            if (_model == null || _model.Networks == null)
                return null;

            foreach (AnpNetwork net in _model.Networks) {
                if (net == null || net.Clusters == null)
                    continue;
                foreach (ModelElement cluster in net.Clusters) {
                    if (cluster == null || cluster.ElementsOfCluster == null)
                        continue;
                    foreach (ModelElement element in cluster.ElementsOfCluster) {
                        if (element == null)
                            continue;
                        if (element.Id.Equals(elementId))
                            return (string)cluster.Id;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true only if the file existed and File.Delete did not throw. A failed delete
        /// just yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InvalidateLicenseDeleteFile() {
            bool retVal = false;
            if (File.Exists(_invalidLicenseFileName)) {
                try {
                    File.Delete(_invalidLicenseFileName);
                    retVal = true;
                } catch (Exception) {
                    // do nothing
                }
            }
            return retVal;
        }

        /// <summary>
        /// Checks the pairs against the formula, then rewrites the pairs in place. The counts must
        /// be equal, and each formula variable's ElementId must equal the part of some pair's Id
        /// after its first underscore. The second pass sets Prefix and swaps the actor for the
        /// variable's NameInFormula. The caller's IdTextPair objects are changed, not copied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckFormulaWithCtrlCriteria(List<IdTextPair> criteria, CtrlCriteriaIntegerFormula formula) {
            if (criteria == null || formula == null)
                return false;
            if (criteria.Count != formula.VariableNames.Count)
                return false;

            // Look up for the formula variables including the given criteria

            foreach (VariableOfFormula variableName in formula.VariableNames) {
                bool found = false;
                foreach (IdTextPair cp in criteria) {
                    // IndexOf returns -1 when there is no underscore, so Substring(0) compares the
                    // whole Id.
                    int i = cp.Id.IndexOf('_');
                    if (cp.Id.Substring(i + 1).Equals(variableName.ElementId)) {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return false;
            }


            // Fill the prefix members with the variables of the CrieriaFormula

            foreach (IdTextPair cp in criteria) {
                // An id without an underscore has an empty actor.
                int i = cp.Id.IndexOf('_');
                string actor = i < 0 ? "" : cp.Id.Substring(0, i);
                string crit = cp.Id.Substring(i + 1);

                foreach (VariableOfFormula variableName in formula.VariableNames) {
                    if (crit.Equals(variableName.ElementId)) {
                        // A pair whose actor already equals NameInFormula is left unchanged.
                        if (actor.Equals(variableName.NameInFormula)) {
                            break;
                        }
                        // Example: Id "A_c1" and a variable with ElementId "c1" and NameInFormula
                        // "x" give Prefix "x" and Id "x_c1". Replace changes every occurrence of
                        // the actor in Id and Text, not only the leading one.
                        cp.Prefix = variableName.NameInFormula;
                        if (actor.Length > 0) {
                            cp.Id = cp.Id.Replace(actor, variableName.NameInFormula);
                            cp.Text = cp.Text.Replace(actor, variableName.NameInFormula);
                        }
                        break; // check the next given criteria
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true if elementId equals a network's CtrlCriterionId, a cluster Id or an element
        /// Id. Networks with no clusters are skipped, and so is their CtrlCriterionId. This expects
        /// _model, its networks, their clusters and the elements to be non-null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValidateIdInModel(string elementId) {
            if (elementId == null)
                return false;
            foreach (AnpNetwork net in _model.Networks) {
                if (net.Clusters == null || net.Clusters.Count <= 0)
                    continue;

                if (net.CtrlCriterionId.Equals(elementId)) {
                    return true;
                }
                foreach (ModelElement cluster in net.Clusters) {
                    if (cluster.Id.Equals(elementId)) {
                        return true;
                    }
                    foreach (ModelElement element in cluster.ElementsOfCluster) {
                        if (element.Id.Equals(elementId)) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// The cast to string happens inside the try, so a failed load or a result that is not a
        /// string both return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string InvalidateLicense() {
            string licenseFile = null;

            try {
                licenseFile = (string)ResimportSerializer.LoadInvalidLicense(_invalidLicenseFileName);
            } catch (Exception) {
                // do nothing
            }
            return licenseFile;
        }

        /// <summary>
        /// Depth-first walk of _model.AhpTree below node. Each child not yet in
        /// _elementsInSensitiveTree becomes a MatrixItemOfTree with node's ElementId as parent, -1
        /// and MatrixStatus.Consistent. Its subtree is built before it is appended to miParent.
        /// When isAhp is set, alternatives and everything below them are left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddChildrenToItem4Sensitive(AhpTreeNode node, MatrixItemOfTree miParent, bool isAhp) {
            if (node == null)
                return;

            List<AhpTreeNode> children = _model.AhpTree.GetChildren(node);
            if (children == null || children.Count <= 0)
                return;
            
            foreach (AhpTreeNode t in children) {
                if (isAhp && t.IsAlternative()) {
                    continue;
                }
                bool found = false;
                // Linear search of the shared list. An element reached through a second parent is
                // skipped there, so it appears only under the first.
                foreach (string intree in _elementsInSensitiveTree) {
                    if (intree.Equals(t.ElementId)) {
                        found = true;
                        break;
                    }
                }

                if (!found) {
                    string name;
                    // The element's text; a node without an element gets an empty name, not a
                    // failure.
                    try {
                        name = t.Element.Name;
                    } catch (Exception) {
                        name = "";
                    }

                    MatrixItemOfTree newChild = new MatrixItemOfTree((string) t.ElementId, (string) node.ElementId, null, name, -1, MatrixStatus.Consistent);
                    newChild.SetItemName(name);
                    // Recorded before the recursion, so the same element found again inside its
                    // own subtree is not added a second time.
                    _elementsInSensitiveTree.Add((string) t.ElementId);
                    AddChildrenToItem4Sensitive(t, newChild, isAhp);
                    miParent.Children.Add(newChild);
                }
            }
        }
    }
}
