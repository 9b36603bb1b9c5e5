using System.Windows.Media;

namespace FensaZa.DataStructure
{
    /// <summary>
    /// One row of LegendWithValueControl: the colour bar, the value text and the item name, the same
    /// three things LegendItem shows through LegendItemViewModel.
    /// </summary>
    public class LegendItemData
    {
        public LegendItemData(Brush legendBarBrush, string valueText, string itemName)
        {
            LegendBarBrush = legendBarBrush;
            ValueText = valueText;
            ItemName = itemName;
        }

        public Brush LegendBarBrush { get; }
        public string ValueText { get; }
        public string ItemName { get; }

        public override string ToString()
        {
            // The legend list box has no item template, so each row shows this text.
            return string.IsNullOrEmpty(ValueText) ? ItemName : ItemName + " " + ValueText;
        }
    }
}
