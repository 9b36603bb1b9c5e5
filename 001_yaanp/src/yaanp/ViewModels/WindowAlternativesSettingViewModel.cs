/*
 * A view model that holds the data an alternatives-settings window binds to: an ANP model plus
 * observable collections of group infos, cluster infos and alternative clusters. Each setter
 * replaces the stored reference and raises a change notification named after its property, so
 * bound views re-read the value. Adding or removing items inside a collection is reported by the
 * collection itself, not by these setters.
 */
using System.Collections.ObjectModel;
using AnpLib.DataStructure;
using Telerik.Windows.Controls;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    public class WindowAlternativesSettingViewModel:ViewModelBase
    {
        private AnpModel _anpModel;
        private ObservableCollection<IdNameGroupIndex4AlternativeSetting> _groupInfos;
        private ObservableCollection<ClusterInfo4Settings> _clusters;
        private ObservableCollection<AlternativeCluster> _alternativeClusters;

        public AnpModel AnpModel
        {
            get { return _anpModel; }
            set
            {
                _anpModel = value;
                // The notification string must match the property name exactly, or bound views
                // will not refresh.
                OnPropertyChanged("AnpModel");
            }
            
        }

        public ObservableCollection<IdNameGroupIndex4AlternativeSetting> GroupInfos
        {
            get { return _groupInfos; }
            set
            {
                // Assigning a new collection notifies bindings; views bound to the old instance
                // stop seeing its later changes.
                _groupInfos = value;
                OnPropertyChanged("GroupInfos");
            }
        }

        public ObservableCollection<ClusterInfo4Settings> Clusters
        {
            get { return _clusters; }
            set
            {
                _clusters = value;
                OnPropertyChanged("Clusters");
            }
        }

        public ObservableCollection<AlternativeCluster> AlternativeClusters
        {
            get { return _alternativeClusters; }
            set
            {
                _alternativeClusters = value;
                OnPropertyChanged("AlternativeClusters");
            }
        }
    }
}
