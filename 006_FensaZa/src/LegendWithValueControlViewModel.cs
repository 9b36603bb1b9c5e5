/*
 * Holds the legend items for the list control, and assigning a new Data collection raises a change
 * notification.
 */
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;
using FensaZa.DataStructure;

namespace FensaZa
{
    public class LegendWithValueControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until InitLegend assigns a collection.
        /// </summary>
        ObservableCollection<LegendItemData> _data;
        public ObservableCollection<LegendItemData> Data { get { return _data; } set { _data = value; OnPropertyChanged("Data"); } }

    }
}
