/*
 * Supplies fixed Chinese text for a set of Telerik control resource keys by overriding the
 * localization manager's lookup. A control asks for a key, the override's switch returns the
 * literal string for a matching key, and any other key is handed to the base lookup. The class
 * holds no state, so each call depends only on its key argument.
 */
using Telerik.Windows.Controls;


namespace yaanp.UiUtilities
{
    /// <summary>
    /// Deriving from the Telerik LocalizationManager lets the override replace the lookup for
    /// chosen keys while the base class still handles every key the switch does not list.
    /// </summary>
    public class ZhcnLocalizationManager:LocalizationManager
    {
        /// <summary>
        /// Gets its result by exact key match: a listed key returns its literal at once, and
        /// anything else, including keys that differ only in letter case, reaches the base call at
        /// the end.
        /// </summary>
        public override string GetStringOverride(string key)
        {

            // A C# switch on a string compares with ordinal, case-sensitive equality, and the
            // compiler rejects duplicate case labels, so each key here has exactly one answer. A
            // null key matches no case and falls through to the base call.
            switch (key)
            {

                #region etc1

                // Each case ends in a return, so no break is needed and no case can run into the
                // next one.
                case "ShowingEntriesFromGrouping":
                    return "1";
                case "Layout":
                    return "2";
                // The returned text is used as given, spaces included, so changing it changes what
                // the pager shows for this key.
                case "Pager_ItemsPerPage":
                    return "页面 每页的项目";
                case "PagerPanel_First":
                    return "4";
                case "LoadingIndicatorMessage":
                    return "5";
                case "AddRow":
                    return "6";

                // The hyperlink dialogs, the grid's search, filter and pager panels and the other controls.
                case "HyperlinkEdit_Navigation": { return "导航到目标";}
                // The braces around these returns only form a block scope and change nothing. The
                // return inside still ends the method for that key.
                case "HyperlinkEdit_UseRelativeUri": { return "使用相对URI";}
                case "HyperlinkEdit_NavigationWithoutLink": { return "不带链接";}
                case "HyperlinkEdit_NavigationTarget": { return "目标:";}
                case "HyperlinkEdit_HyperlinkTarget": { return "链接address";}
                case "HyperlinkEdit_Open": { return "打开";}
                case "HyperlinkEdit_Edit": { return "编辑";}
                case "HyperlinkEdit_ToolTip": { return "工具提示:";}
                case "HyperlinkButtonDialog_ExpandDirection": { return "扩展方向:";}
                case "HyperlinkButtonDialog_Down": { return "向下";}
                case "HyperlinkButtonDialog_Left": { return "左";}
                case "HyperlinkButtonDialog_LeftDown": { return "向下左";}
                case "HyperlinkButtonDialog_LeftUp": { return "左上";}
                case "HyperlinkButtonDialog_Right": { return "右";}
                case "HyperlinkButtonDialog_RightDown": { return "右下";}
                case "HyperlinkButtonDialog_RightUp": { return "右上";}
                case "HyperlinkButtonDialog_Up": { return "向上";}
                case "HyperlinkButtonDialog_EditText": { return "文本:";}
                case "HyperlinkButtonDialog_AddButton": { return "添加按钮";}
                case "HyperlinkButtonDialog_Name": { return "名称:";}
                case "Common_SelectImage": { return "选择图片";}
                case "Common_NoImage": { return "没有图像";}
                case "AdvancedSearch_SearchByText": { return "按文本搜索";}
                case "AdvancedSearch_SearchByFormatting": { return "按格式搜索";}
                // The escaped quotes put literal double-quote characters into the returned text
                // around the word they enclose.
                case "AdvancedSearch_FormatPreview": { return "点击\"格式...\"创建搜索格式";}
                case "AdvancedSearch_SearchButton": { return "搜索";}
                case "AdvancedSearch_ReplaceButton": { return "取代";}
                case "AdvancedSearch_ReplaceAllButton": { return "替换全部";}
                // The trailing space after the word is part of the returned string and reaches the
                // control unchanged.
                case "Cepstrum":
                    return "倒谱 ";
                case "Decathlon":
                    return "8";
                case "BodyBevel":
                    return "主体斜面";
                case "GroupingPanelRemoveDragHint":
                    return "10";
                case "CustomSelfSignHint":
                    return "自定义自签名提示";
                // This key and PagerPanel_LoadMoreButtonContent further down are separate labels.
                // Each has its own answer, and editing one does not affect the other.
                case "Pager_LoadMoreButtonContent":
                    return "页面 加载 更多 按钮 内容 ";
                case "ExcelFilteringWindow_ValueFilterItemCount":
                    return "13";
                case "ItemAppearing_Positional":
                    return "14";
                case "GroupHavingClause":
                    return "15";
                case "DragCursor":
                    return "拖动游标";
                case "CommitOnLostFocus":
                    return "失去焦点时提交";
                case "SelectFramesFor":
                    return "18";
                case "CollapseComments":
                    return "19";
                case "StartFrom":
                    return "20";
                case "CrossXorPerform":
                    return "21";
                case "AlgebraicTransformations":
                    return "22";
                case "ListBoxDoubleClickMode_DoubleClick":
                    return "列表框双击模式_双击";
                case "Advancement":
                    return "进步";
                case "SelectionModelCheckBoxes_Content_RemoveSelection_Tooltip":
                    return "选择模式复选框_内容_移除选择_提后";
                case "PageSizeSettingPath":
                    return "26";
                case "PreviousAndNextMonthLeaps":
                    return "上个月和下个月飞跃";
                case "Highlight":
                    return "29";
                case "BackgroundSnapLines":
                    return "31";
                case "SelectionModelCheckBoxes_Content_AddSelection_ToolTip":
                    return "选择模式复选框_内容_添加选择_提后";
                case "ColorSelector_NewBrush":
                    return "颜色选择器_新建笔刷";
                case "RenderProgressPrimaryMessage":
                    return "35";
                case "FilteringControl_NumericCountText":
                    return "37";
                case "DateTimeFormat12HourTime":
                    return "39";
                case "VersionFilter":
                    return "40";
                case "ParameterCountHint":
                    return "参数数量工具提示";
                case "MonochromeBlurRadiusPath":
                    return "单色模糊半径路";
                case "VersionMea":
                    return "测量机";
                // Returning the key itself means the control displays the key's own name for this
                // entry rather than base text.
                case "ToListConverterToStringFormat":
                    return "ToListConverterToStringFormat";
                case "Forensics":
                    return "鉴定学";
                case "PrefixVectorPath":
                    return "83";
                case "Flora":
                    return "植物群";
                case "GroupHeaderBorderHoverBrushKey":
                    return "组头边框悬停笔刷键";
                case "PropertyGridValueAreaWidth":
                    return "属性网格值区域宽度";
                case "VersionMen":
                    // Like the case above, this returns the key name as the display text. Deleting
                    // the case would send the key to the base lookup instead.
                    return "VersionMen";

                #endregion

                #region etc2

                // The region markers only group lines for the editor. Both regions belong to one
                // switch, so a key added in either region behaves the same way.
                case "SelectionPreventNoSelected":
                    return "选择 防止 未 选中 ";
                case "EmptyDurationError":
                    return "空持续时间错误";
                case "RightClickHint":
                    return "右键单击工具提示";
                case "PreviousHandler":
                    return "之前的处理程序 ";
                case "MonochromeApexSelfSignHint":
                    return "亮橙单色字体自签名热键";
                case "SearchTextPanel_FindingText":
                    return "60";
                case "ShowProgressButtons":
                    return "61";
                case "VersionKza":
                    return "卡扎";
                case "SneakPeekConfigurationPath":
                    return "偷偷窥视设置路径";
                case "RelayerExhaustiveFilter":
                    return "中继器穷举过滤器";
                case "PagerPanel_LoadMoreButtonContent":
                    // This returns its own key name, unlike Pager_LoadMoreButtonContent, which
                    // returns translated words.
                    return "PagerPanel_LoadMoreButtonContent";
                case "Conditions_SelectionEquals":
                    return "条件_选择_等于";
                case "ExcelFilteringWindow_ValueFilterItemSelected":
                    // The mixed Latin and Chinese text is returned exactly as written. The control
                    // does not translate it any further.
                    return "Excel 过滤窗口_值过滤器项目_已选择";
                case "VersionAera":
                    return "时代";
                case "MonochromeIntensityPowerPath":
                    return "单色强度功率(路径)";
                case "PipeSectionRecordsLocated":
                    return "70";
                case "Ordering":
                    return "排序";
                case "DateTimePicker_ClockViewMeridiem_AM_Text":
                    return "73";
                case "FormatChartProcessingTime":
                    return "处理时间格式化图表";
                case "DateTimeFormatNumericNarrowHeader_YearOffset":
                    return "日期时间格式-数字-窄标题-年份偏移量";
                case "VersionGazDisplay":
                    // Another key that returns its own name as display text, so this entry keeps
                    // its name in the interface.
                    return "VersionGazDisplay";
                case "MinimalerApog":
                    return "77";
                case "PropertyGridSetAsOptionalText":
                    return "属性网格设为可选文本";
                case "VersionGasPath":
                    return "气体路径";
                case "PropertyGridResetText":
                    return "属性网格重置文本";
                case "SemiInteractiveCompilation":
                    return "半交互编译";
                case "PrefabInvocation":
                    return "82";

                #endregion

            }


            // Reached only when no case matched. Handing the key to the base implementation keeps
            // the default text for every resource this class does not list, so adding a case is
            // the only way to change one key's text without touching the others.
            return base.GetStringOverride(key);

        }



    }

}
