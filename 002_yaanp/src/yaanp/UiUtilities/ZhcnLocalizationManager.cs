/*
 * Supplies Simplified Chinese text for a fixed set of Telerik string keys covering hyperlink
 * editing, hyperlink button dialogs, image picking and advanced search, by overriding the
 * localization manager's lookup. Any key not listed falls through to the base manager, so only
 * these entries change.
 */
namespace yaanp.UiUtilities
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// 自定义Telerik默认本地化管理类
    /// </summary>
    public class ZhcnLocalizationManager : LocalizationManager
    {
        #region Public Methods
        /// <summary>
        /// 改写默认获取文本方法
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>返回字符串</returns>
        public override string GetStringOverride(string key)
        {
            // The switch matches each key exactly and case-sensitively, so a key spelled
            // differently from the one the controls request reaches the default branch instead of
            // its translation.
            switch(key)
            {
                case "HyperlinkEdit_Navigation": { return "导航到目标";}
                case "HyperlinkEdit_UseRelativeUri": { return "使用相对URI";}
                case "HyperlinkEdit_NavigationWithoutLink": { return "不带链接";}
                case "HyperlinkEdit_NavigationTarget": { return "目标:";}
                case "HyperlinkEdit_HyperlinkTarget": { return "链接address";}
                case "HyperlinkEdit_Open": { return "打开";}
                case "HyperlinkEdit_Edit": { return "编辑";}
                case "HyperlinkEdit_ToolTip": { return "工具提示:";}
                // Expand-direction choices for the hyperlink button dialog, mapped one-to-one to
                // direction keys.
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
                // The escaped quotes put literal quotation marks around the format button name in
                // the displayed hint.
                case "AdvancedSearch_FormatPreview": { return "点击\"格式...\"创建搜索格式";}
                case "AdvancedSearch_SearchButton": { return "搜索";}
                case "AdvancedSearch_ReplaceButton": { return "取代";}
                case "AdvancedSearch_ReplaceAllButton": { return "替换全部";}

                // Unlisted keys, and a null key, which matches no case, keep the base manager's
                // text, so adding a translation only needs a new case above.
                default: { return base.GetStringOverride(key); }
            }
        }
        #endregion
    }
}
