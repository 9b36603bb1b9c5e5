namespace FensaZa {
    using FensaZa.DataStructure;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;
    using Microsoft.Win32;
    using System.IO;
    using System.Text;
    using Telerik.Windows.Media.Imaging;
    using System.Windows.Media.Imaging;
    
    
    /// <summary>
    /// MdRangeChartControl
    /// </summary>
    public partial class MdRangeChartControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// _showLabel
        /// </summary>
        public bool _showLabel = true;
        
        private bool _horizonalBar;
        
        private string _fontFamily = "Segoe UI";
        
        private double _fontSize = 10;
        
        private CartesianSeries _barSeries;
        
        private ChartPalette _palette;

        /// <summary>
        /// _viewModel
        /// </summary>
        private readonly MdSingleBarChartViewModel _viewModel;
        
        private List<RangeData> _data;
        
        private List<RangeData> _dataCurrent;
        
        private ChartProp _chartProp;
        
        /// <summary>
        /// ChartMain
        /// </summary>
        internal Telerik.Windows.Controls.RadCartesianChart ChartMain;
        
        private bool _contentLoaded;
        
        public List<RangeData> Data {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this._data;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this._data = value;
                this._dataCurrent.Clear();
                foreach (RangeData sample in _data) {
                    RangeData entry = new RangeData(sample.Id, sample.Name, sample.Minmum, sample.Maximum, sample.Color, false);
                    this._dataCurrent.Add(entry);
                }
                this.ChartMain.Series.Clear();
                this._barSeries = this.ResetBarSeries(this._dataCurrent);
                this.ChartMain.Series.Add(this._barSeries);
                this._barSeries.DataContext = this._dataCurrent;
                if (_horizonalBar)
                {
                    this.ChartMain.VerticalAxis = (CartesianAxis) this.ResetAxis();
                }
                else
                {
                    this.ChartMain.HorizontalAxis = (CartesianAxis) this.ResetAxis();
                }
                ChartSeriesLabelDefinition label = new ChartSeriesLabelDefinition();
                Style style = new Style(typeof(TextBlock));
                style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
                style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
                style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));
                label.DefaultVisualStyle = style;
                label.Format = "{0}";
                if (_horizonalBar)
                {
                    label.VerticalAlignment = VerticalAlignment.Center;
                    label.HorizontalAlignment = HorizontalAlignment.Right;
                }
                else
                {
                    label.VerticalAlignment = VerticalAlignment.Top;
                    label.HorizontalAlignment = HorizontalAlignment.Center;
                }
                _barSeries.LabelDefinitions.Add(label);
                _barSeries.ShowLabels = ShowLabel;
                _barSeries.InvalidateVisual();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CartesianSeries ResetBarSeries(System.Collections.IEnumerable dataSource) {
            var ret = new RangeBarSeries();
            ret.CategoryBinding = new PropertyNameDataPointBinding("Name");
            ret.HighBinding = new PropertyNameDataPointBinding("Maximum");
            ret.LowBinding = new PropertyNameDataPointBinding("Minmum");
            ret.ItemsSource = dataSource;
            DataTemplate pointTemplate = (DataTemplate)System.Windows.Markup.XamlReader.Load(new MemoryStream(Encoding.UTF8.GetBytes(dataTemplate)));
            ret.PointTemplate = pointTemplate;
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CategoricalAxis ResetAxis() {
            CategoricalAxis axis = new CategoricalAxis();
            Binding label = new Binding("LabelFitMode");
            label.Source = _viewModel;
            BindingOperations.SetBinding(axis, Axis.LabelFitModeProperty, label);
            Binding title = new Binding("AxisTitleVerical");
            title.Source = _viewModel;
            BindingOperations.SetBinding(axis, Axis.TitleProperty, title);
            return axis;
        }

        public bool ShowLabel {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return _showLabel;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this._showLabel = value;
                _barSeries.ShowLabels = _showLabel;
            }
        }
        
        public string AxisTitleVerical {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this._viewModel.AxisTitleVerical;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this._chartProp.AxisTitleV = value;
                this._viewModel.AxisTitleVerical = value;
            }
        }
        
        public string AxisTitleHorizontal {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this._viewModel.AxisTitleHorizontal;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this._chartProp.AxisTitleH = value;
                this._viewModel.AxisTitleHorizontal = value;
            }
        }
        
        public Telerik.Charting.AxisLabelFitMode LabelFitMode {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this._viewModel.LabelFitMode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this._chartProp.LabelFitMode = value;
                this._viewModel.LabelFitMode = value;
            }
        }
        
        public bool HorizonalBar {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this._horizonalBar;
            }
        }
        
        public ChartPalette Palette {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this._palette;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this._palette = value;
                this._viewModel.Palette = this._palette;
                if ((this._data != null) && (this._dataCurrent != null)) {
                    int index = 0;
                    foreach (RangeData item in _data) {
                        // Fetch color from palette
                        System.Windows.Media.Brush b = this._palette.GlobalEntries[index % _palette.GlobalEntries.Count].Fill;
                        item.Color = b;
                        index++;
                    }
                    index = 0;
                    foreach (RangeData item in _dataCurrent) {
                        // Fetch color from palette
                        System.Windows.Media.Brush b = this._palette.GlobalEntries[index % _palette.GlobalEntries.Count].Fill;
                        item.Color = b;
                        index++;
                    }
                }
            }
        }
        
        public ChartProp ChartProperties {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this._chartProp;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                if ((this._chartProp != null))
                {
                    this._chartProp = value;
                    if ((this._viewModel != null))
                    {
                        this._viewModel.AxisTitleVerical = this._chartProp.AxisTitleV;
                        this._viewModel.AxisTitleHorizontal = this._chartProp.AxisTitleH;
                        this._viewModel.ChartOrientation = this._chartProp.ChartOrientation;
                        _viewModel.LabelFitMode = this._chartProp.LabelFitMode;
                        _viewModel.AxisMaxValue = this._chartProp.AxisMaxValue;
                        _viewModel.AxisStep = this._chartProp.AxisStep;
                        _viewModel.AxisLabelFormat = this._chartProp.AxisLabelFormat;
                        _viewModel.BarCombineMode = this._chartProp.BarCombineMode;
                        _viewModel.MajorLinesVisibility = this._chartProp.MajorLinesVisibility;
                        _viewModel.GapLength = this._chartProp.GapLength;
                        _viewModel.IsShowLabelsEnabled = this._chartProp.IsShowLabelsEnabled;
                        _viewModel.ShowLabels = this._chartProp.ShowLabels;
                    }
                }
            }
        }
        
        /// <summary>
        /// MdRangeChartControl
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MdRangeChartControl() {
            this.InitializeComponent();
            _palette = ChartPalettes.Material;
            this._viewModel = ((MdSingleBarChartViewModel)(this.DataContext));
            this._data = new List<RangeData>();
            this._dataCurrent = new List<RangeData>();
            this._chartProp = new ChartProp();
            this._barSeries = this.ChartMain.Series[0];
            _barSeries.DataContext = this._dataCurrent;
            _barSeries.ShowLabels = true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Sort(System.Nullable<bool> descend = true) {
            if (this._data == null) {
                return;
            }
            List<RangeData> adata = new List<RangeData>(_data.Count);
            foreach (RangeData sample in _data) {
                RangeData entry = new RangeData(sample.Id, sample.Name, sample.Minmum, sample.Maximum, sample.Color, false);
                adata.Add(entry);
            }
            IComparer<RangeData> isort;
            if (descend == true) {
                isort = new RangeDescentComparer();
            }
            else {
                isort = new RangeAscentComparer();
            }
            adata.Sort(isort);
            this._dataCurrent = adata;
            _barSeries.DataContext = this._dataCurrent;
            this.ChartMain.Series.Clear();
            this._barSeries = this.ResetBarSeries(this._dataCurrent);
            this.ChartMain.Series.Add(this._barSeries);
            ChartSeriesLabelDefinition label = new ChartSeriesLabelDefinition();
            Style style = new Style(typeof(TextBlock));
            style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));
            label.DefaultVisualStyle = style;
            label.Format = "{0}";
            if (_horizonalBar)
            {
                label.VerticalAlignment = VerticalAlignment.Center;
                label.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                label.VerticalAlignment = VerticalAlignment.Top;
                label.HorizontalAlignment = HorizontalAlignment.Center;
            }
            _barSeries.LabelDefinitions.Add(label);
            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }
        
        /// <summary>
        /// NoSort
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void NoSort() {
            if (this._data == null) {
                return;
            }
            // use original data model
            List<RangeData> adata = new List<RangeData>(_data.Count);
            foreach (RangeData sample in _data)
            {
                RangeData entry = new RangeData(sample.Id, sample.Name, sample.Minmum, sample.Maximum, sample.Color, false);
                adata.Add(entry);
            }
            this._dataCurrent = adata;
            _barSeries.DataContext = this._dataCurrent;
            this.ChartMain.Series.Clear();
            this._barSeries = this.ResetBarSeries(_dataCurrent);
            this.ChartMain.Series.Add(_barSeries);
            ChartSeriesLabelDefinition label = new ChartSeriesLabelDefinition();
            Style style = new Style(typeof(TextBlock));
            style.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));
            label.DefaultVisualStyle = style;
            label.Format = "{0}";
            if (_horizonalBar)
            {
                label.VerticalAlignment = VerticalAlignment.Center;
                label.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                label.VerticalAlignment = VerticalAlignment.Top;
                label.HorizontalAlignment = HorizontalAlignment.Center;
            }
            _barSeries.LabelDefinitions.Add(label);
            _barSeries.ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExportToPng(string filename) {
            using (Stream stream = System.IO.File.Open(filename, FileMode.Create))
            {
                // Request the image
                this.ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/FensaZa;component/mdrangechartcontrol.xaml", System.UriKind.Relative);
            #line 1 "..\..\MdRangeChartControl.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            #line default
            #line hidden
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ChartMain = ((Telerik.Windows.Controls.RadCartesianChart)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
