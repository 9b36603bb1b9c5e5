/*
 * A one-way WPF binding converter that turns an element id into that element's main text, looking
 * the element up in an AnpModel passed as the converter parameter. Without a model parameter the
 * id itself is returned, and ConvertBack is not supported.
 */
using System.Windows.Data;
using AnpLib;
using AnpLib.DataStructure;
using System;

namespace yaanp.UiUtilities
{
    [ValueConversion(typeof(string), typeof(string))]
    public class ElementIdToElementTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string id;

            if (targetType != typeof(string))
            {
                throw new InvalidOperationException("The target must be a string");
            }


            // The value must be non-null, since ToString is called on it before any other check.
            id = value.ToString();

            if(!(parameter is AnpModel))
                return id;

            ModelElement element = ((AnpModel) parameter).GetElementById(id);
            // An id the model does not know yields null, not the id.
            if (element == null)
                return null;

            return element.MainText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
