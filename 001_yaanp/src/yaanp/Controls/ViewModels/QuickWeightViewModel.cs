using yaanp.DataStructures;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace yaanp.Controls.ViewModels
{
    /// <summary>
    /// ViewModel for the quick weight display
    /// </summary>
    public class QuickWeightViewModel : INotifyPropertyChanged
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
                // Assigning a new collection replaces the whole list. The event fires on every
                // set, including a repeat of the same collection or null.
                this._weightInfos = value;

                // Trigger propertychanged event for viewModel property
                OnPropertyChanged("WeightInfos");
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
            // The event is null while nothing is subscribed, for example during construction. The
            // check keeps the raise from throwing then.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Constructor for viewModel object
        /// </summary>
        /// <param name="weightInfos"></param>
        public QuickWeightViewModel(ObservableCollection<RealtimeWeightInfo> weightInfos)
        {
            // Set weightinfo values
            WeightInfos = weightInfos;
        }

        /// <summary>
        /// Constructor for the viewModel
        /// </summary>
        public QuickWeightViewModel()
        {
            // Init new weightinfo list and apply viewModel to corresponding ResultListCtrl
            WeightInfos = new ObservableCollection<RealtimeWeightInfo>();
            // This view model is handed to a new control whose reference is not kept in this
            // class.
            new ResultListCtrl(this);
        }
    }
}
