/*
 * Finds nodes in the matrix tree and opens dialogs, PDF help pages and bundled example projects
 * for ribbon and wizard buttons. Both lookups walk each top-level MatrixItemOfTree in _matrixTree
 * depth-first through a private recursive helper. They return the first match in pre-order, or
 * null. Every help handler builds its PDF path the same way: application root, then the help
 * folder, then a file name. It passes that path to PdfHelpWndHelper.ShowHelpWnd together with
 * _model, the operating-system number as a string and a page constant. The example handlers pass a
 * file under InnerFolderUri to OpenInner.
 */
#region

using System.Windows;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.FunctionDialogs;
using yaanp.Models;

#endregion

namespace yaanp.ViewModels
{
    // ReSharper disable once ClassNeverInstantiated.Global, InconsistentNaming
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Returns the first node, in depth-first order across the top-level items, whose Id equals
        /// upperid. When ownerClusterId is non-null, the node's IdOfOwner must also equal it;
        /// otherwise the owner is ignored. Items that are not MatrixItemOfTree are skipped, and
        /// null comes back when nothing matches.
        /// </summary>
        private MatrixItemOfTree GetTreeNodeByUpperIdAndOwnerClusterId(string upperid, string ownerClusterId)
        {
            foreach (var e in _matrixTree.Items)
            {
                if (!(e is MatrixItemOfTree node)) continue;
                var r = GetChildNodeByUpperIdAndOwnerClusterId(node, upperid, ownerClusterId);
                if (r != null) return r;
            }
            return null;
        }
        /// <summary>
        /// Checks node itself first, then walks its children in order. A child with a null Id is
        /// never a match, but it is still descended into, so nodes without an Id do not hide
        /// matches below them. Example: with ownerClusterId "C1", a child with Id "A" and owner
        /// "C2" is passed over and its subtree is still searched. With ownerClusterId null, the
        /// first "A" found is returned whatever its owner.
        /// </summary>
        private MatrixItemOfTree GetChildNodeByUpperIdAndOwnerClusterId(MatrixItemOfTree node, string upperid, string ownerClusterId)
        {
            if (node.Id != null)
            {
                // A null ownerClusterId means the match is on Id alone.
                if (ownerClusterId == null)
                {
                    if (node.Id == upperid)
                    {
                        return node;
                    }
                }
                else if (node.Id == upperid && node.IdOfOwner == ownerClusterId)
                {
                    return node;
                }
            }
            foreach (var n in node.Children)
            {
                if (n.Id == null)
                {
                    // Leaves with no child list or an empty one are not recursed into, which also
                    // keeps the recursive call from iterating a null Children.
                    if (n.Children == null || n.Children.Count <= 0) continue;
                    var j = GetChildNodeByUpperIdAndOwnerClusterId(n, upperid, ownerClusterId);
                    if (j != null)
                    {
                        return j;
                    }
                }
                else if (ownerClusterId == null)
                {
                    if (n.Id == upperid)
                    {
                        return n;
                    }
                    if (n.Children == null || n.Children.Count <= 0) continue;
                    // The recursive call re-checks n before its children; that check fails here
                    // because n already did not match.
                    var k = GetChildNodeByUpperIdAndOwnerClusterId(n, upperid, ownerClusterId);
                    if (k != null)
                    {
                        return k;
                    }
                }
                else
                {
                    if (n.Id == upperid && n.IdOfOwner == ownerClusterId)
                    {
                        return n;
                    }
                    if (n.Children == null || n.Children.Count <= 0) continue;
                    var m = GetChildNodeByUpperIdAndOwnerClusterId(n, upperid, ownerClusterId);
                    if (m != null)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Works like the Id lookup but matches on Uuid; the first match in depth-first order wins.
        /// </summary>
        private MatrixItemOfTree GetTreeNodeByUuid(string uuid)
        {
            foreach (var e in _matrixTree.Items)
            {
                if (!(e is MatrixItemOfTree node)) continue;
                var r = GetChildNodeByUuid(node, uuid);
                if (r != null) return r;
            }
            return null;
        }

        /// <summary>
        /// Both the node check and the child check need a non-null Uuid before comparing, so a null
        /// uuid never matches and the search returns null. Children with a null Uuid are only
        /// descended into.
        /// </summary>
        private MatrixItemOfTree GetChildNodeByUuid(MatrixItemOfTree node, string uuid)
        {
            if (node.Uuid != null && node.Uuid == uuid)
            {
                return node;
            }
            foreach (var n in node.Children)
            {
                if (n.Uuid == null)
                {
                    if (n.Children == null || n.Children.Count <= 0) continue;
                    var f = GetChildNodeByUuid(n, uuid);
                    if (f != null)
                    {
                        return f;
                    }
                }
                else
                {
                    if (n.Uuid == uuid)
                    {
                        return n;
                    }
                    if (n.Children != null)
                    {
                        if (n.Children.Count > 0)
                        {
                            var get = GetChildNodeByUuid(n, uuid);
                            if (get != null)
                            {
                                return get;
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Opens the group analysis window on the current model, owned by the main window so it
        /// stays above it. ShowDialog blocks until the window is closed.
        /// </summary>
        public void RibbonGroupDataAnalysisClick()
        {
            var dialog = new WindowGroupAnalysis(_model);
            dialog.Owner = AppWindowMain;
            dialog.ShowDialog();
        }



        /// <summary>
        /// Shows the integer formula help. The three handlers below differ only in the file name
        /// and page constants they pass.
        /// </summary>
        public void HelpButtonIntegerFormulaClick()
        {
            var operatingSystemNumber = CmmFunctions.GetOperatingSystemNumber().ToString();
            var applicationBasePath = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
            PdfHelpWndHelper.ShowHelpWnd(_model, operatingSystemNumber, applicationBasePath + Urls.HelpFilenameOfIntegerFormula, Urls.HelpPageOfIntegerFormula);
        }

        public void HelpButtonAlternativesClick()
        {
            var operatingSystemNumber = CmmFunctions.GetOperatingSystemNumber().ToString();
            var applicationBasePath = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
            PdfHelpWndHelper.ShowHelpWnd(_model, operatingSystemNumber, applicationBasePath + Urls.HelpFilenameOfAlternatives, Urls.HelpPageOfAlternatives);
        }

        public void HelpButtonRelationSettingClick()
        {
            var operatingSystemNumber = CmmFunctions.GetOperatingSystemNumber().ToString();
            var applicationBasePath = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
            PdfHelpWndHelper.ShowHelpWnd(_model, operatingSystemNumber, applicationBasePath + Urls.HelpFilenameOfRelationSettings, Urls.HelpPageOfRelationSetting);
        }

        public void RibbonCommentOfLimitMatrixCalcMethodsClick()
        {
            var operatingSystemNumber = CmmFunctions.GetOperatingSystemNumber().ToString();
            var applicationBasePath = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
            PdfHelpWndHelper.ShowHelpWnd(_model, operatingSystemNumber, applicationBasePath + Urls.HelpFilenameOfLimitMatrixCalcMethods, Urls.HelpPageOfLimitMatrixCalcMethods);
        }

        /// <summary>
        /// Picks the help file and page from the wizard page currently shown. Pages 2 and 3 both
        /// open the third-step help, page 4 the advanced settings, page 5 the summary and page 7
        /// the data settings. Index 6 and any index not listed open nothing. Each branch returns,
        /// so at most one help window is shown per call.
        /// </summary>
        public void WjxWizardHelp(NavigationButtonsEventArgs e)
        {
            if (e.SelectedPageIndex == 0)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalGenFirstStep, Urls.HelpPageOfFceNormalGenFirstStep);
                return;
            }
            if (e.SelectedPageIndex == 1)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalGenSecondStep, Urls.HelpPageOfFceNormalGenSecondStep);
                return;
            }
            if (e.SelectedPageIndex == 2)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalGenThirdStep, Urls.HelpPageOfFceNormalGenThirdStep);
                return;
            }
            if (e.SelectedPageIndex == 3)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalGenThirdStep, Urls.HelpPageOfFceNormalGenThirdStep);
                return;
            }
            if (e.SelectedPageIndex == 4)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalAdvSetting, Urls.HelpPageOfFceNormalAdvSetting);
                return;
            }
            if (e.SelectedPageIndex == 5)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalSummary, Urls.HelpPageOfFceNormalSummary);
                return;
            }
            if (e.SelectedPageIndex == 7)
            {
                var sn = CmmFunctions.GetOperatingSystemNumber().ToString();
                var ap = CmmFunctions.GetApplicationRootPath() + Urls.HelpFolderUri;
                PdfHelpWndHelper.ShowHelpWnd(_model, sn, ap + Urls.HelpFilenameOfFceNormalWjxSettingData, Urls.HelpPageOfFceNormalWjxSettingData);
            }
        }

        /// <summary>
        /// Opens a bundled example project stored under InnerFolderUri through OpenInner, passing
        /// false for both flags. The three handlers below do the same with other example files.
        /// </summary>
        public void ExamplesGuoHeShouYiAhp()
        {
            OpenInner(InnerFolderUri + @"\兵士国家守卫战(AHP).apwj", false, false);
        }

        public void ExamplesGuoHeShouYiAnp()
        {
            OpenInner(InnerFolderUri + @"\兵士国家守卫战(ANP).apwj", false, false);
        }

        public void ExamplesYiDongTaoCan()
        {
            OpenInner(InnerFolderUri + @"\移动套餐选择.apwj", false, false);
        }

        public void ExamplesWaiBaoKaiFa()
        {
            OpenInner(InnerFolderUri + @"\软件外包开发.apwj", false, false);
        }
    }
}
