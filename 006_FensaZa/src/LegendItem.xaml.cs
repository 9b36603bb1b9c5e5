/*
 * Code-behind for one legend row, whose SetLegendData pushes a brush, a value text and a name into
 * the row's view model so its bindings refresh.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;


namespace FensaZa
{
    public partial class LegendItem : UserControl
    {
        public LegendItem()
        {
            InitializeComponent();
        }

        public void SetLegendData(Brush brush, string valString, string itemName)
        {
            // If DataContext is null or not a LegendItemViewModel, the call does nothing, so the
            // DataContext must be set before calling this.
            if (this.DataContext is LegendItemViewModel)
            {
                LegendItemViewModel vm = (LegendItemViewModel) this.DataContext;
                vm.LegendBarBrush = brush;
                vm.ValueText = valString;
                vm.ItemName = itemName;
            }
        }
    }
}
