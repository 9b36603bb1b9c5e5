using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using yaanp.Controls.ViewModels;
using System.Collections.ObjectModel;
using yaanp.DataStructures;

namespace yaanp.Controls
{
    /// <summary>
    /// Interaction logic for ResultListCtrl.xaml
    /// </summary>
    public partial class ResultListCtrl : UserControl
    {
        #region Dependency Property
        public static readonly DependencyProperty WeightInfosProperty;

        [Category("Common Properties")]
        [Description("Get or set the WeightInfos.")]
        public ObservableCollection<RealtimeWeightInfo> WeightInfos
        {
            get => (ObservableCollection<RealtimeWeightInfo>)GetValue(WeightInfosProperty);
            set
            {
                SetValue(WeightInfosProperty, value);
                // Values set by binding, style or SetValue skip the setter and go straight to the
                // callback, which also updates the view model and raises WeightInfosUpdated.
                _viewModel.WeightInfos = value;
            }
        }

        private static void WeightInfoPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            // The callbacks are registered for ResultListCtrl only, so this guard returns only for
            // a sender of another type.
            if (sender == null || !(sender is ResultListCtrl))
                return;
            if ((sender as ResultListCtrl)._viewModel != null)
                (sender as ResultListCtrl)._viewModel.WeightInfos = (ObservableCollection<RealtimeWeightInfo>)arg.NewValue;
            (sender as ResultListCtrl).OnWeightInfoUpdated(
                (ObservableCollection<RealtimeWeightInfo>)arg.OldValue,
                (ObservableCollection<RealtimeWeightInfo>)arg.NewValue);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs after the WeightInfos propertie updated!
        /// </summary>
        [Description("Occurs after the WeightInfos propertie updated!")]
        public event RoutedPropertyChangedEventHandler<ObservableCollection<RealtimeWeightInfo>> WeightInfosUpdated
        {
            add { AddHandler(WeightInfosUpdatedEvent, value); }
            remove { RemoveHandler(WeightInfosUpdatedEvent, value); }
        }

        public static readonly RoutedEvent WeightInfosUpdatedEvent =
            EventManager.RegisterRoutedEvent("WeightInfosUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<ObservableCollection<RealtimeWeightInfo>>), typeof(ResultListCtrl));
        /// <summary>
        /// Called when WeightInfosUpdated propertie updated.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnWeightInfoUpdated(ObservableCollection<RealtimeWeightInfo> oldValue, ObservableCollection<RealtimeWeightInfo> newValue)
        {
            // The event bubbles, so ancestors can handle it without subscribing to this control
            // directly. It is raised only when the value actually changes, because WPF does not
            // call the callback for an equal value.
            var arg = new RoutedPropertyChangedEventArgs<ObservableCollection<RealtimeWeightInfo>>(oldValue, newValue, WeightInfosUpdatedEvent);
            RaiseEvent(arg);
        }
        #endregion

        #region Dependency Property
        /// <summary>
        /// Gets or sets ShowWeightOfClusterColumn Value
        /// </summary>
        [Category("Common Properties")]
        [Description("Get or set the ShowWeightOfClusterColumn.")]
        public bool ShowWeightOfClusterColumn
        {
            get => (bool)GetValue(ShowWeightOfClusterColumnProperty);
            set
            {
                // Setting the property, the view model flag and the column visibility together
                // keeps all three in step. The callback does the same for values set by binding,
                // style or SetValue.
                SetValue(ShowWeightOfClusterColumnProperty, value);
                _viewModel.ShowWeightOfClusterColumn = value;
                ColumnWeightOfCluster.IsVisible = value;
            }
        }
        public static readonly DependencyProperty ShowWeightOfClusterColumnProperty;

        //Call when ShowWeightOfClusterColumn property value changed
        private static void ShowWeightOfClusterColumnPropertyChangedCallback(object sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender == null || !(sender is ResultListCtrl))
                return;
            if ((sender as ResultListCtrl)._viewModel != null)
            {
                (sender as ResultListCtrl)._viewModel.ShowWeightOfClusterColumn = (bool)arg.NewValue;
                (sender as ResultListCtrl).ColumnWeightOfCluster.IsVisible = (bool)arg.NewValue;
            }
            (sender as ResultListCtrl).OnShowWeightOfClusterColumnUpdated((bool)arg.OldValue, (bool)arg.NewValue);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs after the ShowWeightOfClusterColumn propertie updated!
        /// </summary>
        [Description("Occurs after the ShowWeightOfClusterColumn propertie updated!")]
        public event RoutedPropertyChangedEventHandler<bool> ShowWeightOfClusterColumnUpdated
        {
            add { AddHandler(ShowWeightOfClusterColumnUpdatedEvent, value); }
            remove { RemoveHandler(ShowWeightOfClusterColumnUpdatedEvent, value); }
        }

        public static readonly RoutedEvent ShowWeightOfClusterColumnUpdatedEvent =
            EventManager.RegisterRoutedEvent("ShowWeightOfClusterColumnUpdated", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(ResultListCtrl));
        /// <summary>
        /// Called when ShowWeightOfClusterColumnUpdated propertie updated.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void OnShowWeightOfClusterColumnUpdated(bool oldValue, bool newValue)
        {
            var arg = new RoutedPropertyChangedEventArgs<bool>(oldValue, newValue, ShowWeightOfClusterColumnUpdatedEvent);
            RaiseEvent(arg);
        }
        #endregion

        #region Fields And Properties
        ResultListCtrlViewModel _viewModel;
        #endregion

        #region Constructor
        /// <summary>
        /// The RoutedEvent fields use initializers, which run before this body. The dependency
        /// properties are registered here, before any instance exists.
        /// </summary>
        static ResultListCtrl()
        {
            // The registered default collection is created once here; each control replaces it
            // with its own instance in the instance constructor.
            WeightInfosProperty = DependencyProperty.Register("WeightInfos", typeof(ObservableCollection<RealtimeWeightInfo>), typeof(ResultListCtrl), new FrameworkPropertyMetadata(
                new ObservableCollection<RealtimeWeightInfo>(),
                new PropertyChangedCallback(WeightInfoPropertyChangedCallback)));
            ShowWeightOfClusterColumnProperty = DependencyProperty.Register("ShowWeightOfClusterColumn", typeof(bool), typeof(ResultListCtrl), new FrameworkPropertyMetadata(
                false,
                new PropertyChangedCallback(ShowWeightOfClusterColumnPropertyChangedCallback)));
        }

        public ResultListCtrl()
        {
            InitializeComponent();
            SetCurrentValue(WeightInfosProperty, new ObservableCollection<RealtimeWeightInfo>());
            // The view model starts with the values the properties hold right after
            // InitializeComponent. Normally these are this control's own empty collection and
            // false.
            _viewModel = new ResultListCtrlViewModel(WeightInfos, ShowWeightOfClusterColumn);
            // The grid's ItemsSource binding resolves WeightInfos against this view model, not
            // against the control's own dependency property.
            DataContext = _viewModel;
        }

        /// <summary>
        /// Shows the rows of the given view model (ResultListCtrlViewModel or QuickWeightViewModel,
        /// both with WeightInfos), as their constructors hand themselves to a new control.
        /// </summary>
        public ResultListCtrl(INotifyPropertyChanged viewModel) : this()
        {
            _viewModel = viewModel as ResultListCtrlViewModel ?? _viewModel;
            DataContext = viewModel;
        }
        #endregion

        #region Methods
        public void GroupByCluster(bool isGroup)
        {
            // Existing groups are cleared first so repeated calls never stack descriptors. Passing
            // false leaves the grid ungrouped.
            RadGridViewMain.GroupDescriptors.Clear();
            if (!isGroup)
                return;

            var c1 = new Telerik.Windows.Controls.GridView.ColumnGroupDescriptor();
            // Columns[0] is ColumnWeightOfCluster, the first column declared in the XAML. Rows are
            // grouped by that column's values, so reordering the declared columns changes what is
            // grouped.
            c1.Column = RadGridViewMain.Columns[0];
            RadGridViewMain.GroupDescriptors.Add(c1);
        }
        #endregion
    }
}
