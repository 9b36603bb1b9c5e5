/*
 * Keeps two pieces of main-window UI in step with the model: the status-bar version text and the
 * diagram outline list. UpdateDiagramOutline rebuilds the whole outline in `_diagramData` from a
 * RadDiagram. It first turns each group into a header entry with its visible members as children,
 * then adds every visible item not already listed under a group, and finally sorts the combined
 * list. Labels come from `_model.GetAnpResource`. Fallback colours come from the `_default*Brush`
 * fields. The `_isShowOutline`, `_isAutoRefreshOutline` and `_showConnectionsInOutline` flags
 * decide whether the outline is rebuilt and what it includes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using AnpLib;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Window = System.Windows.Window;
using yaanp.Models;
using Common;
using static AnpLib.Constants;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region ステータスバー

        /// <summary>
        /// ステータスバーのバージョン表示文字列を反映する
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyChangeToVersionTextOfStatusBar()
        {
            try
            {
                // The model stores a resource key, not display text. If the localized string is
                // exactly "None", the status bar shows an empty string instead of that word.
                VersionMessageTextOfStatusBar = UiLanguageResourceManager.ResourceManager.GetString(_model.StatusVersionText).Equals("None")
                    ? ""
                    : UiLanguageResourceManager.ResourceManager.GetString(_model.StatusVersionText);
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the assignment is shown in an error box owned
                // by `_mainViewWindow` and is not rethrown, so the status bar keeps its previous
                // text.
                MessageBox.Show(_mainViewWindow, "An error occurred: " + ex.Message + "\r\n" + ex.StackTrace, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region ダイアグラム

        #region アウトライン

        #region アウトライン更新処理

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// アウトライン更新処理
        /// </summary>
        /// <param name="diagram">アウトラインの対象とするダイアグラム</param>
        /// <param name="forceRefresh">自動更新の設定に関わらず更新するか</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateDiagramOutline(RadDiagram diagram, bool forceRefresh = false)
        {
            // The order of the checks matters. A hidden outline is never rebuilt, even when
            // forced. Each early return leaves `_diagramData` as it was, so the outline keeps its
            // last contents.
            if (!_isShowOutline)
            {
                return;
            }

            // `forceRefresh` only bypasses the auto-refresh setting; it does not bypass the
            // visibility check above.
            if (!forceRefresh && !_isAutoRefreshOutline)
            {
                return;
            }

            if (diagram == null)
            {
                return;
            }

            // `itemList` gathers the top-level outline rows, meaning group headers and ungrouped
            // items. `groupList` collects every child row created under a group, so the second
            // pass can recognise items already shown inside a group.
            var itemList = new List<DiagramItem>();
            var groupList = new List<DiagramItem>();

            #region グループ

            if (diagram.Groups != null)
            {
                foreach (var group in diagram.Groups)
                {
                    // A group is skipped when it has no items or when `GetVisibleDiagramItemCount`
                    // returns 0. Its members then go into no `groupList` entry, so the second pass
                    // does not exclude them.
                    var gZorder = GetVisibleDiagramItemCount(group);
                    if (group.Items.Count() == 0 || gZorder == 0)
                    {
                        continue;
                    }

                    var groupOutlineItem = new DiagramItem();
                    // The header's margin comes from `GetMaxZorderOfGroup`, while each child's
                    // margin below comes from that child's own `GetGroupZOrder`.
                    groupOutlineItem.SetMargin(GetMaxZorderOfGroup(group));
                    groupOutlineItem.SetForegroundBrush(Colors.Black);

                    string groupText = "";
                    // `cnt` counts only the members that pass the visibility and connection
                    // filters. A group with three visible shapes and one hidden one gets the
                    // header text "capElement:3".
                    int cnt = 0;
                    var childList = new ObservableCollection<DiagramItem>();
                    foreach (var item in group.Items)
                    {
                        var addList = new List<DiagramItem>();
                        if (item is RadDiagramItem)
                        {
                            RadDiagramItem scrItem = item as RadDiagramItem;

                            // Connections are left out when the outline is set to hide them, and
                            // items that are not visible are always left out. Members that are not
                            // RadDiagramItem create no row either.
                            if ((scrItem is IConnection && !_showConnectionsInOutline) || !scrItem.IsVisible)
                            {
                                continue;
                            }

                            cnt++;

                            // The header's StackId is taken from the group ID of the first member
                            // that passes the filters. It stays an empty string if no member
                            // passes.
                            if (groupText.LengthB() == 0)
                            {
                                groupText = (string)scrItem.GetGroupID();
                            }

                            var outlineItem = new DiagramItem();

                            var text = scrItem.GetText()?.ToString();
                            if (text != null)
                            {
                                // The placeholder names "Unnamed Shape" and "Unnamed Connection"
                                // are replaced with the localized unnamed-item message.
                                if (text.EqualsWithCase("Unnamed Shape") || text.EqualsWithCase("Unnamed Connection"))
                                {
                                    text = _model.GetAnpResource("MessageOfUnnamedItem").ToString();;
                                }
                            }

                            // Null text, or text for which `LengthB` returns zero or less, gets a
                            // placeholder label chosen by item kind instead of the item's text.
                            if (text == null || text.LengthB() <= 0)
                            {
                                if (scrItem is IShape)
                                {
                                    string noText = _model.GetAnpResource("MessageOfNoShapeText").ToString(); ;
                                    // Every label is wrapped in full-width spaces, both for
                                    // placeholders and for real text.
                                    outlineItem.SetText("　" + noText + "　");
                                }
                                else if (scrItem is IConnection)
                                {
                                    string noText;
                                    string directionedConnnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheDirectionedConnection").ToString();
                                    string reflexiveConnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheReflexiveConnection").ToString();
                                    string undirectedConnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheUndirectedConnection").ToString();

                                    // A connection's label starts with a localized word for its
                                    // direction type. Any ConnectionType other than Reflexive or
                                    // Undirected falls back to the directed wording.
                                    switch (((IConnection)scrItem).ConnectionType)
                                    {
                                        case ConnectionType.Directed:
                                            noText = directionedConnnectionText;
                                            break;
                                        case ConnectionType.Reflexive:
                                            noText = reflexiveConnectionText;
                                            break;
                                        case ConnectionType.Undirected:
                                            noText = undirectedConnectionText;
                                            break;
                                        default:
                                            noText = directionedConnnectionText;
                                            break;
                                    }
                                    string hyphen = _model.GetAnpResource("MessageOfNoConnectionChildTextOutlineItemToTheConnection").ToString();
                                    // A connection with no text shows its type label and, on the
                                    // next line, the localized placeholder resource.
                                    outlineItem.SetText("　" + noText + Consts.EnterNewLineChars + hyphen + "　");
                                }
                                else
                                {
                                    // Items that are neither shapes nor connections get a label
                                    // made only of two full-width spaces.
                                    outlineItem.SetText("　　");
                                }
                            }
                            else
                            {
                                if (scrItem is IShape)
                                {
                                    // Shape text is passed through `CutString` with the shape
                                    // limit; connection text below uses the separate connection
                                    // limit.
                                    outlineItem.SetText("　" + text.CutString(Const.OutlineShapeTextMaxLength) + "　");
                                }
                                else if (scrItem is IConnection)
                                {
                                    string directionedConnnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheDirectionedConnection").ToString();
                                    string reflexiveConnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheReflexiveConnection").ToString();
                                    string undirectedConnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheUndirectedConnection").ToString();
                                    string noText;
                                    switch (((IConnection)scrItem).ConnectionType)
                                    {
                                        case ConnectionType.Directed:
                                            noText = directionedConnnectionText;
                                            break;
                                        case ConnectionType.Reflexive:
                                            noText = reflexiveConnectionText;
                                            break;
                                        case ConnectionType.Undirected:
                                            noText = undirectedConnectionText;
                                            break;
                                        default:
                                            noText = directionedConnnectionText;
                                            break;
                                    }
                                    // A connection with text shows the type label on the first
                                    // line and its text, cut to the connection limit, on the
                                    // second.
                                    outlineItem.SetText("　" + noText + Consts.EnterNewLineChars + text.CutString(Const.OutlineConnectionTextMaxLength) + "　");
                                }
                            }


                            // A solid background is copied as hex. A gradient uses the hex of its
                            // first stop, and no background is set when there are no stops. Any
                            // other brush, including a null one, gives white.
                            if (scrItem.GetBackground() is SolidColorBrush)
                            {
                                outlineItem.SetBackroundBrush(((SolidColorBrush)scrItem.GetBackground()).ToHex());
                            }
                            else if (scrItem.GetBackground() is GradientBrush)
                            {
                                if (((GradientBrush)scrItem.GetBackground()).GetGradientStopsHex().Count() >= 1)
                                {
                                    outlineItem.SetBackroundBrush(((GradientBrush)scrItem.GetBackground()).GetGradientStopsHex()[0]);
                                }
                            }
                            else
                            {
                                outlineItem.SetBackroundBrush(Colors.White);
                            }


                            // A non-null foreground is read as a SolidColorBrush; a missing one
                            // falls back to black.
                            if (scrItem.GetForeground() != null)
                            {
                                outlineItem.SetForegroundBrush(((SolidColorBrush)scrItem.GetForeground()).ToHex());
                            }
                            else
                            {
                                outlineItem.SetForegroundBrush(Colors.Black);
                            }

                            if (scrItem.GetBorder() != null)
                            {
                                outlineItem.SetBorderBrush(((SolidColorBrush)scrItem.GetBorder()).ToHex());
                            }
                            else
                            {
                                // A missing border gets this fixed fallback colour. Ungrouped
                                // items below use `_defaultShapeBordBrush` instead.
                                outlineItem.SetBorderBrush(Color.FromRgb(103, 124, 147));
                            }


                            // StackId holds the item's group ID. The second pass compares against
                            // this value to skip members already shown under a group.
                            outlineItem.SetStackId(((IGroupable)scrItem).GetGroupID());
                            outlineItem.SetMargin(((IGroupable)scrItem).GetGroupZOrder());

                            addList.Add(outlineItem);
                            // The same row object goes both into the group's children and into
                            // `groupList`.
                            groupList.Add(outlineItem);
                        }



                        // Each member's row is sorted and appended to the group's children.
                        // Children therefore keep the order in which `group.Items` enumerates
                        // them.
                        addList.Sort();
                        foreach (var x in addList)
                        {
                            childList.Add(x);

                        }
                    }


                    string capElement = _model.GetAnpResource("MessageOfCapElementType").ToString();
                    // The header reads as the localized element caption, a colon, and the filtered
                    // member count, followed by a full-width space.
                    groupOutlineItem.SetText($"{capElement}:{cnt.ToString()}　");
                    groupOutlineItem.SetStackId(groupText);
                    // Assigning the children after the loop means the header is complete before it
                    // enters `itemList`.
                    groupOutlineItem.Children = childList;


                    itemList.Add(groupOutlineItem);
                }
            }

            #endregion

            #region シェイプ、コネクタ

            // This pass covers every diagram item, grouped or not. The foreach casts each item to
            // RadDiagramItem.
            foreach (RadDiagramItem item in diagram.Items)
            {
                if (item is IConnection && !_showConnectionsInOutline )
                {
                    continue;
                }

                if (!item.IsVisible)
                {
                    continue;
                }

                var addFlag = false;
                // An item is skipped when its group ID equals the StackId of any row already
                // created under a group. This stops grouped members from appearing twice.
                foreach (var x in groupList)
                {
                    if (x.StackId == item.GetGroupID())
                    {
                        addFlag = true;
                        break;
                    }
                }

                if (addFlag)
                {
                    continue;
                }

                var outlineItem = new DiagramItem();

                var text = item.GetText()?.ToString();
                if (text != null)
                {
                    if (text.EqualsWithCase("Unnamed Shape") || text.EqualsWithCase("Unnamed Connection"))
                    {
                        text = _model.GetAnpResource("MessageOfUnnamedItem").ToString();
                    }
                }



                if (text == null || text.LengthB() <= 0)
                {
                    if (item is IShape)
                    {
                        string noText = _model.GetAnpResource("MessageOfNoShapeText").ToString();
                        outlineItem.SetText("　" + noText + "　");
                    }
                    else if (item is IConnection)
                    {
                        string noText;
                        string directionedConnnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheDirectionedConnection").ToString();
                        string reflexiveConnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheReflexiveConnection").ToString();
                        string undirectedConnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheUndirectedConnection").ToString();

                        switch (((IConnection)item).ConnectionType)
                        {
                            case ConnectionType.Directed:
                                noText = directionedConnnectionText;
                                break;
                            case ConnectionType.Reflexive:
                                noText = reflexiveConnectionText;
                                break;
                            case ConnectionType.Undirected:
                                noText = undirectedConnectionText;
                                break;
                            default:
                                noText = directionedConnnectionText;
                                break;
                        }
                        string hyphen = _model.GetAnpResource("MessageOfNoConnectionChildTextOutlineItemToTheConnection").ToString();
                        outlineItem.SetText("　" + noText + Consts.EnterNewLineChars + hyphen + "　");
                    }
                    else
                    {
                        outlineItem.SetText("　　");
                    }
                }
                else
                {
                    if (item is IShape)
                    {
                        outlineItem.SetText("　" + text.CutString(Const.OutlineShapeTextMaxLength) + "　");
                    }
                    else if (item is IConnection)
                    {
                        string directionedConnnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheDirectionedConnection").ToString();
                        string reflexiveConnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheReflexiveConnection").ToString();
                        string undirectedConnectionText = _model.GetAnpResource("MessageOfNoConnectionTextOutlineItemToTheUndirectedConnection").ToString();
                        string noText;
                        switch (((IConnection)item).ConnectionType)
                        {
                            case ConnectionType.Directed:
                                noText = directionedConnnectionText;
                                break;
                            case ConnectionType.Reflexive:
                                noText = reflexiveConnectionText;
                                break;
                            case ConnectionType.Undirected:
                                noText = undirectedConnectionText;
                                break;
                            default:
                                noText = directionedConnnectionText;
                                break;
                        }
                        outlineItem.SetText("　" + noText + Consts.EnterNewLineChars + text.CutString(Const.OutlineConnectionTextMaxLength) + "　");
                    }
                }

                // Unlike the group pass, a null background here falls back to
                // `_defaultShapeBackGroundBrush`, using its solid colour or its first gradient
                // stop.
                if (item.GetBackground() == null)
                {
                    if (_defaultShapeBackGroundBrush is SolidColorBrush)
                    {
                        outlineItem.SetBackroundBrush(((SolidColorBrush)_defaultShapeBackGroundBrush).ToHex());
                    }
                    else if (_defaultShapeBackGroundBrush is GradientBrush)
                    {
                        outlineItem.SetBackroundBrush(((GradientBrush)_defaultShapeBackGroundBrush).GetGradientStopsHex()[0]);
                    }
                }
                else if (item.GetBackground() is SolidColorBrush)
                {
                    outlineItem.SetBackroundBrush(((SolidColorBrush)item.GetBackground()).ToHex());
                }
                else if (item.GetBackground() is GradientBrush)
                {
                    if (((GradientBrush)item.GetBackground()).GetGradientStopsHex().Count() >= 1)
                    {
                        outlineItem.SetBackroundBrush(((GradientBrush)item.GetBackground()).GetGradientStopsHex()[0]);
                    }
                }
                else
                {
                    // Brush types other than solid or gradient still fall back to white.
                    outlineItem.SetBackroundBrush(Colors.White);
                }



                // A missing foreground falls back to `_defaultShapeForegroundBrush` here, not to
                // black as in the group pass.
                if (item.GetForeground() == null)
                {
                    outlineItem.SetForegroundBrush(_defaultShapeForegroundBrush.ToHex());
                }
                else
                {
                    outlineItem.SetForegroundBrush(((SolidColorBrush)item.GetForeground()).ToHex());
                }

                if (item.GetBorder() == null)
                {
                    outlineItem.SetBorderBrush(((SolidColorBrush)_defaultShapeBordBrush).ToHex());
                }
                else
                {
                    outlineItem.SetBorderBrush(((SolidColorBrush)item.GetBorder()).ToHex());
                }


                // Ungrouped rows also carry their group ID and z-order, so the final sort can use
                // them like the group rows.
                outlineItem.SetStackId(((IGroupable)item).GetGroupID());
                outlineItem.SetMargin(((IGroupable)item).GetGroupZOrder());

                itemList.Add(outlineItem);
            }

            #endregion

            // The bound collection is cleared and refilled in place rather than replaced, so
            // anything bound to `_diagramData` sees the new rows.
            _diagramData.Clear();
            {
                // `List.Sort` uses DiagramItem's default comparison. The final order of headers
                // and ungrouped rows is therefore set by that type, not by the order of the
                // diagram's collections.
                itemList.Sort();
                foreach (var x in itemList)
                {
                    _diagramData.Add(x);
                }
            }
        }
    }
}
