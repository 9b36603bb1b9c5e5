/*
 * Holds four bindable properties for a view to bind to: a model object and three observable
 * collections, with no logic tying them together. Each setter stores the value and raises
 * PropertyChanged with the property's name as a literal string, so renaming a property without
 * updating that string stops bound views from refreshing. Replacing a whole collection is
 * announced here, while additions and removals inside it are reported by ObservableCollection
 * itself. Setters notify even when the same instance is assigned again.
 */
using Telerik.Windows.Controls;
using Caliburn.Micro;
using System.Windows;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using yaanp.DataStructures;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Xml.Serialization;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using FensaZa;
using yaanp.Properties;
using yaanp.Models.CalcRelated;
using Microsoft.Win32;


namespace yaanp.ViewModels
{
    public class WindowAlternativesSettingWithoutWizardViewModel : ViewModelBase
    {
        private AnpModel               _anpModel ;
        private ObservableCollection<IdNameGroupIndex4AlternativeSetting> _groupInfos ;
        private ObservableCollection<ClusterInfo4Settings> _clusters ;
        private ObservableCollection<AlternativeCluster> _alternativeClusters ;

        public AnpModel AnpModel
        {
            get 
            {                 
                return _anpModel;
            }

            set 
            { 
                _anpModel = value;
                OnPropertyChanged("AnpModel") ;
            }
        }


        public ObservableCollection<IdNameGroupIndex4AlternativeSetting> GroupInfos
        {
            get
            {
                return _groupInfos;
            }

            set
            {
                _groupInfos = value;
                OnPropertyChanged("GroupInfos");
            }
        }

        public ObservableCollection<ClusterInfo4Settings> Clusters
        {
            get
            {
                return _clusters;
            }

            set
            {
                _clusters = value;
                OnPropertyChanged("Clusters");
            }
        }
        public ObservableCollection<AlternativeCluster> AlternativeClusters
        {
            get
            {
                return _alternativeClusters;
            }

            set
            {
                _alternativeClusters = value;
                OnPropertyChanged("AlternativeClusters");
            }
        }

        /// <summary>
        /// Leaves all four fields null, so bound controls show nothing until each collection is
        /// assigned.
        /// </summary>
        public WindowAlternativesSettingWithoutWizardViewModel()
        {
        }

    }
}
