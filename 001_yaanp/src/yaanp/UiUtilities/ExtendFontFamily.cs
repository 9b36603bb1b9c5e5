/*
 * Adds a FontFamily extension that returns the family's zh-cn name if it has one, and otherwise
 * its ToString text.
 */
using System.Windows.Media;
using System.Windows.Markup;

namespace yaanp.UiUtilities
{
    public static class ExtendFontFamily
    {
        public static string FontNameZhcn(this FontFamily fontFamily)
        {
            string fontNameZhcn;
            if (fontFamily.FamilyNames.TryGetValue(XmlLanguage.GetLanguage("zh-cn"), out fontNameZhcn))
            {
                return fontNameZhcn;
            }
            return fontFamily.ToString();
        }
    }
}
