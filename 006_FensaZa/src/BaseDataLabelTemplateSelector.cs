/*
 * Holds one data-label template that XAML can assign through a settable property on this
 * DataTemplateSelector.
 */
using Telerik.Charting;
using System.Windows;
using System.Windows.Controls;

namespace FensaZa
{
    public class BaseDataLabelTemplateSelector : DataTemplateSelector
    {
        public DataTemplate BaseDataLabelTemplate { get; set; }

        public BaseDataLabelTemplateSelector()
        {
        }
    }

}
