/*
 * Holds the list of diagram info objects for a weight distribution view and raises PropertyChanged
 * only when the whole list is replaced, leaving item changes to the ObservableCollection.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using yaanp.Annotations;
using JetBrains.Annotations;

namespace yaanp.Controls.ViewModels
{
    public class WeightDistributionCtrlViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<Models.DiagramInfo> _diagramInfos;

        public ObservableCollection<Models.DiagramInfo> DiagramInfos
        {
            get => _diagramInfos;
            set
            {
                _diagramInfos = value;
                OnPropertyChanged(nameof(DiagramInfos));
            }
        }


        /// <summary>
        /// Each read builds a new brush from the palette's current accent color, and no change
        /// notification is raised for it.
        /// </summary>
        public System.Windows.Media.SolidColorBrush AccentBrush => new System.Windows.Media.SolidColorBrush(Telerik.Windows.Controls.Office2016Palette.Palette.AccentColor);

        public event PropertyChangedEventHandler PropertyChanged;


        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public WeightDistributionCtrlViewModel()
        {
        }

    }
}
