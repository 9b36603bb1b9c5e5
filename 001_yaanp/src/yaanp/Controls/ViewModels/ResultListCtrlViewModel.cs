using yaanp.DataStructures;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace yaanp.Controls.ViewModels
{
    /// <summary>
    /// ViewModel for ResultListCtrl
    /// </summary>
    public class ResultListCtrlViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// WeightInfo values for viewModel
        /// </summary>
        public ObservableCollection<RealtimeWeightInfo> _weightInfos;

        /// <summary>
        /// WeightInfo values for viewModel
        /// </summary>
        public ObservableCollection<RealtimeWeightInfo> WeightInfos
        {
            get
            {
                return _weightInfos;
            }
            set
            {
                // The collection itself is replaced, not its items, so bound views must be told to
                // rebind. The event is raised on every assignment, even when the same collection
                // or null is assigned again.
                this._weightInfos = value;

                // Trigger propertychanged event for viewModel property
                OnPropertyChanged("WeightInfos");
            }
        }

        /// <summary>
        /// Show the weight of cluster column?
        /// </summary>
        private bool _showWeightOfClusterColumn;

        /// <summary>
        /// Show the weight of cluster column?
        /// </summary>
        public bool ShowWeightOfClusterColumn
        {
            get
            {
                return _showWeightOfClusterColumn;
            }
            set
            {
                // The event is raised on every assignment, even when the value is unchanged, so
                // each set refreshes the column visibility in bound views.
                this._showWeightOfClusterColumn = value;

                // Trigger propertychanged event for viewModel property
                OnPropertyChanged("ShowWeightOfClusterColumn");
            }
        }

        /// <summary>
        /// PropertyChangedEvent for viewModel
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Creates the PropertyChanged event for the viewModel
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The event is null until the first handler subscribes. Raising it without this check
            // would throw while nothing is bound yet.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Constructor for viewModel object
        /// </summary>
        /// <param name="weightInfos"></param>
        /// <param name="showWeightOfClusterColumn"></param>
        public ResultListCtrlViewModel(ObservableCollection<RealtimeWeightInfo> weightInfos, bool showWeightOfClusterColumn)
        {
            // Set weightinfo and column visibility values
            WeightInfos = weightInfos;
            // Both values are assigned through the properties, but no handler can be attached
            // during construction, so these change events reach nobody.
            ShowWeightOfClusterColumn = showWeightOfClusterColumn;
        }

        /// <summary>
        /// Constructor for the viewModel
        /// </summary>
        public ResultListCtrlViewModel()
        {
            // Init new weightinfo list and apply viewModel to corresponding ResultListCtrl
            WeightInfos = new ObservableCollection<RealtimeWeightInfo>();
            // The new control is given this view model, but the reference to the control is not
            // kept here.
            new ResultListCtrl(this);
        }
    }
}
