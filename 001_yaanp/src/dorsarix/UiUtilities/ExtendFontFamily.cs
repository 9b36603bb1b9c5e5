/*
 * Looks up a font family's name registered for the zh-cn language, falling back to the family's
 * Source string when there is no such name.
 */
using System.Windows;
using System.Windows.Media;

namespace dorsarix.UiUtilities
{
    public class ExtendFontFamily
    {
        #region "获取中文字体名称"

        public static object FontNameZhcn(FontFamily ff)
        {
            var dic = (LanguageSpecificStringDictionary)ff.FamilyNames;
            dic.TryGetValue(System.Windows.Markup.XmlLanguage.GetLanguage("zh-cn"), out string str);
            return str ?? ff.Source;
        }

        #endregion
    }
}
