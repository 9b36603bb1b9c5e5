/*
 * Bindable state for one legend row, made up of a bar brush, a value text and an item name, each
 * raising a change notification when set.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace FensaZa
{
    public class LegendItemViewModel : ViewModelBase
    {
        public LegendItemViewModel()
        {
            // Starting with empty strings and a black brush means bound views show a blank row
            // rather than null values until SetLegendData runs.
            _valueText = "";
            _itemName = "";

            _legendBarBrush = new SolidColorBrush(Colors.Black);

        }


        Brush _legendBarBrush;
        /// <summary>
        /// Each setter notifies even when the value has not changed, and the name strings must
        /// match the property names for bindings to update.
        /// </summary>
        public Brush LegendBarBrush { get { return _legendBarBrush; } set { _legendBarBrush = value; OnPropertyChanged("LegendBarBrush"); } }

        String _valueText;
        public String ValueText { get { return _valueText; } set { _valueText = value; OnPropertyChanged("ValueText"); } }

        String _itemName;
        public String ItemName { get { return _itemName; } set { _itemName = value; OnPropertyChanged("ItemName"); } }


    }
}
