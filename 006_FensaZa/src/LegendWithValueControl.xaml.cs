/*
 * Code-behind for the legend list, where InitLegend hands a list of LegendItemData to the view
 * model as an observable collection.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using FensaZa.DataStructure;

namespace FensaZa
{
    public partial class LegendWithValueControl : UserControl
    {
        public LegendWithValueControl()
        {
            InitializeComponent();
        }

        public void InitLegend(System.Collections.Generic.List<LegendItemData> data)
        {
            // The list is copied into a new collection, so later changes to the caller's list are
            // not shown, and a null list makes the collection constructor throw.
            if (this.DataContext is LegendWithValueControlViewModel)
            {
                ((LegendWithValueControlViewModel)this.DataContext).Data = new System.Collections.ObjectModel.ObservableCollection<LegendItemData>(data);
            }
        }


    }
}
