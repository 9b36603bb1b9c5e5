/*
 * A DataTemplateSelector subclass that only adds one settable DataTemplate property; the choice of
 * template is left to the base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Charting;
using Telerik.Windows.Controls.Chart;


namespace FensaZa
{
    public class BaseDataLabelTemplateSelector : DataTemplateSelector
    {
        #region Public Properties

        public DataTemplate BaseDataLabelTemplate
        {
            get;
            set;
        }

        #endregion Public Properties
    }
}
