/*
 * A one-way WPF converter that shows a FontFamily by its zh-cn family name, using the same lookup
 * as the FontFamily extension. The lookup runs only when the thread culture is EN-US and the value
 * is a FontFamily. Otherwise the converter shows the value's ToString text.
 */
using System;
using System.Threading;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;

namespace yaanp.UiUtilities
{
    public class FontFamilyToFontNameZhcnConverter:IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            FontFamily fontFamily = value as FontFamily;
            // The culture name is upper-cased before the comparison, so "en-US" and "EN-US" both
            // match.
            if (!Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("EN-US"))
            {
                return value.ToString();
            }
            if(fontFamily == null)
            {
                return value.ToString();
            }
            return GetFontNameZhcn(fontFamily);
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private string GetFontNameZhcn(FontFamily fontFamily)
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
