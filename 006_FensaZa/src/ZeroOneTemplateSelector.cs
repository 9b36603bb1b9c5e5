using System.Windows;
using System.Windows.Controls;

namespace FensaZa
{
    /// <summary>
    /// Holds the two axis label templates MdLinerChartControl builds: the normal one and a
    /// transparent one. Like BaseDataLabelTemplateSelector, it adds no selection logic of its own.
    /// </summary>
    public class ZeroOneTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TemplateNormal { get; set; }

        public DataTemplate TemplateTransparent { get; set; }
    }
}
