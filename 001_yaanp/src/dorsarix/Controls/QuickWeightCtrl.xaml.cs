/*
 * Keeps a list of realtime weight entries as a dependency property, passes it to a view model that
 * serves as the data context, and reports each replacement through a bubbling routed event.
 * Assigning WeightInfos runs the static change callback, which first gives the new list to the
 * view model and then raises WeightInfosUpdated. A change made before the view model exists only
 * raises the event.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using yaanp.DataStructures;
using yaanp.Controls.ViewModels;

namespace yaanp.Controls
{
    /// <summary>
    /// QuickWeightCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class QuickWeightCtrl : UserControl
    {
        public QuickWeightCtrl()
        {
            InitializeComponent();
            // Each instance gets its own collection, so the view model starts with a list that no
            // other control shares.
            SetCurrentValue(WeightInfosProperty, new ObservableCollection<RealtimeWeightInfo>());
            // The SetCurrentValue call above already ran the change callback while _viewModel was
            // still null, so the view model gets the list here instead of through the callback.
            _viewModel = new QuickWeightViewModel(this.WeightInfos);
            this.DataContext = _viewModel;
        }


        #region WeightInfos

        /// <summary>
        /// Registers the routed event and the dependency property once for the type, and links
        /// every value change to WeightInfoPropertyChangedCallback.
        /// </summary>
        static QuickWeightCtrl()
        {
            WeightInfosUpdatedEvent = EventManager.RegisterRoutedEvent("WeightInfosUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<ObservableCollection<RealtimeWeightInfo>>), typeof(QuickWeightCtrl));
            WeightInfosProperty = DependencyProperty.Register("WeightInfos", typeof(ObservableCollection<RealtimeWeightInfo>),
                typeof(QuickWeightCtrl), new FrameworkPropertyMetadata(new ObservableCollection<RealtimeWeightInfo>(), WeightInfoPropertyChangedCallback));
        }

        [System.ComponentModel.Category("Common Properties"), System.ComponentModel.Description("Get or set the WeightInfos.")]
        public ObservableCollection<RealtimeWeightInfo> WeightInfos
        {
            get
            {
                return (ObservableCollection<RealtimeWeightInfo>)GetValue(WeightInfosProperty);
            }
            set
            {
                // The property changed callback updates the view model before it raises
                // WeightInfosUpdated, so handlers already see the new list in the view model.
                SetValue(WeightInfosProperty, value);
            }
        }

        public static readonly DependencyProperty WeightInfosProperty;



        [System.ComponentModel.Description("Occurs after the WeightInfos propertie updated!")]
        public event RoutedPropertyChangedEventHandler<ObservableCollection<RealtimeWeightInfo>> WeightInfosUpdated
        {
            add { AddHandler(WeightInfosUpdatedEvent, value); }
            remove { RemoveHandler(WeightInfosUpdatedEvent, value); }
        }
        public static readonly RoutedEvent WeightInfosUpdatedEvent;

        /// <summary>
        /// Raises the event from this control with both lists, so handlers on any ancestor element
        /// can react to a replaced list.
        /// </summary>
        protected virtual void OnWeightInfoUpdated(ObservableCollection<RealtimeWeightInfo> oldValue, ObservableCollection<RealtimeWeightInfo> newValue)
        {
            RoutedPropertyChangedEventArgs<ObservableCollection<RealtimeWeightInfo>> args = new RoutedPropertyChangedEventArgs<ObservableCollection<RealtimeWeightInfo>>(oldValue, newValue, WeightInfosUpdatedEvent);
            RaiseEvent(args);
        }

        private static void WeightInfoPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            QuickWeightCtrl ctrl = sender as QuickWeightCtrl;
            // This runs only when a different collection is assigned; adding or removing items in
            // the same collection does not reach this callback.
            if (ctrl?._viewModel != null) ctrl._viewModel.WeightInfos = arg.NewValue as ObservableCollection<RealtimeWeightInfo>;
            // If WeightInfos is set to null, the view model receives null and the event's new
            // value is null.
            ctrl?.OnWeightInfoUpdated(arg.OldValue as ObservableCollection<RealtimeWeightInfo>, arg.NewValue as ObservableCollection<RealtimeWeightInfo>);
        } 
        #endregion

        private QuickWeightViewModel _viewModel;
    }
}
