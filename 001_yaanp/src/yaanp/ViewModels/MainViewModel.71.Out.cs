// Out of the build: members of MainViewModel.71, moved unchanged.
// - InvalidateLicense: invalidates the licence through ResimportSerializer.LoadInvalidLicense, which nothing declares
//   (a licence operation: not written). Cuts the licence transfer (MainViewModel.Ribbon.Out.cs ButtonTransferLicense).
// - AddChildrenToItem4Sensitive: reads MainModel.TranslationTable (element id -> resource key) and calls
//   MatrixItemOfTree.SetItemName, which nothing declares and whose meaning the callers don't show. Cuts the children
//   of the sensitivity tree (its caller, MainViewModel.15, builds that tree on other undeclared members).
using Caliburn.Micro;

namespace yaanp.ViewModels {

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

    public partial class MainViewModel : Screen {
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddChildrenToItem4Sensitive(AhpTreeNode node, MatrixItemOfTree miParent, bool isAhp) {
            if (node == null)
                return;

            List<AhpTreeNode> children = _model.AhpTree.GetChildren(node);
            if (children == null || children.Count <= 0)
                return;
            
            foreach (AhpTreeNode t in children) {
                // In AHP mode, alternatives are left out of the sensitivity tree.
                if (isAhp && t.IsAlternative()) {
                    continue;
                }
                bool found = false;
                foreach (string intree in _elementsInSensitiveTree) {
                    if (intree.Equals(t.ElementId)) {
                        found = true;
                        break;
                    }
                }

                if (!found) {
                    string name;
                    // A missing translation key or resource results in an empty name, not a
                    // failure.
                    try {
                        name = (string) Properties.Resources.ResourceManager.GetObject(_model.TranslationTable[t.ElementId]);
                    } catch (Exception) {
                        name = "";
                    }

                    MatrixItemOfTree newChild = new MatrixItemOfTree((string) t.ElementId, (string) node.ElementId, null, name, -1, MatrixStatus.Consistent);
                    newChild.SetItemName(name);
                    // The element is recorded before recursing, so a descendant that refers back
                    // to it is skipped.
                    _elementsInSensitiveTree.Add((string) t.ElementId);
                    AddChildrenToItem4Sensitive(t, newChild, isAhp);
                    miParent.Children.Add(newChild);
                }
            }
        }
    }
}
