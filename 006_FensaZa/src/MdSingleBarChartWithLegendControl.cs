/*
 * Shows a list of BaseData items as a single Telerik bar series, with each bar drawn as a rounded
 * rectangle filled with the item's Color. The caller's list in _data is never plotted directly.
 * Data, Sort and NoSort each build copies in _dataCurrent, replace the whole series with a new one
 * from ResetBarSeries, and attach the same label style. Axis title and label fit mode live in the
 * view model taken from the XAML DataContext, and axes built by ResetAxis bind to it, so the
 * property setters only write the view model and ChartProp. Palette recolours both lists, and
 * ExportToPng writes the rendered chart to a file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;

namespace FensaZa
{
    /// <summary>
    ///     Логика взаимодействия для SingleBarChartWithLegendControl.xaml
    /// </summary>
    public partial class MdSingleBarChartWithLegendControl : UserControl
    {
        /// <summary>
        /// Backing value for ShowLabel. Writing this public field directly skips the setter, so the
        /// live series' ShowLabels is not changed until the next rebuild reads it.
        /// </summary>
        public bool _showLabel;
        bool _horizonalBar;
        string _fontFamily;
        double _fontSize;
        /// <summary>
        /// The series currently shown in ChartMain. Data, Sort and NoSort each replace it, so a
        /// reference to an earlier series no longer points at the chart.
        /// </summary>
        CartesianSeries _barSeries;
        ChartPalette _palette;
        /// <summary>
        /// Read from the DataContext that InitializeComponent sets up. It is the binding source for
        /// every axis built by ResetAxis.
        /// </summary>
        readonly MdSingleBarChartWithLegendViewModel _viewModel;

        /// <summary>
        ///     Список исходных данных
        /// </summary>
        List<BaseData> _data;
        /// <summary>
        /// Copies of _data in plotting order, so sorting never reorders or alters the caller's
        /// list. Data refills this same list instance, while Sort and NoSort swap in a new one.
        /// </summary>
        List<BaseData> _dataCurrent;
        ChartProp _chartProp;

        /// <summary>
        ///     Список исходных данных
        /// </summary>
        public List<BaseData> Data { get => _data; set { _data = value; _dataCurrent.Clear();
        // The last two constructor arguments are always 0 here rather than taken from the source
        // item.
        foreach (BaseData bd in _data) { BaseData bdCurrent = new BaseData(bd.ElementName, bd.ClusterName, bd.NetworkName,bd.Val, bd.ValOfCluster, bd.Color,0,0); _dataCurrent.Add(bdCurrent);}

            // A fresh series is built instead of reusing the old one, so label definitions added
            // on earlier calls do not pile up on one series.
            ChartMain.Series.Clear();

            _barSeries = ResetBarSeries(_dataCurrent);
            ChartMain.Series.Add(_barSeries);

            ((ChartSeries)_barSeries).DataContext = _dataCurrent;

            var labelTextStyle = new Style(typeof(TextBlock));
            labelTextStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            labelTextStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            labelTextStyle.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));
            ChartSeriesLabelDefinition hoverLabel = new ChartSeriesLabelDefinition();
            hoverLabel.DefaultVisualStyle = labelTextStyle;
            hoverLabel.Format = "{0}";

            // The category axis is replaced on the side that carries categories: vertical for
            // horizontal bars, horizontal otherwise.
            if (_horizonalBar == true)
            {
                ChartMain.VerticalAxis = (CategoricalAxis)ResetAxis();

            }
            else
            {
                ChartMain.HorizontalAxis = (CategoricalAxis)ResetAxis();
            }

            // By default labels sit above the bar, centred. For horizontal bars they move to the
            // bar's right end, centred vertically.
            hoverLabel.VerticalAlignment = VerticalAlignment.Top;
            hoverLabel.HorizontalAlignment = HorizontalAlignment.Center;
            if (_horizonalBar == true)
            {
                hoverLabel.VerticalAlignment = VerticalAlignment.Center;
                hoverLabel.HorizontalAlignment = HorizontalAlignment.Right;

            }

            ((ChartSeries)_barSeries).LabelDefinitions.Add(hoverLabel);
            ((ChartSeries)_barSeries).ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();

        }
        }


        /// <summary>
        /// Builds a new BarSeries over dataSource, taking the category from each item's AxisName
        /// and the bar length from Val. It does not add the series to the chart; callers do that
        /// and attach labels.
        /// </summary>
        private CartesianSeries ResetBarSeries(IEnumerable dataSource) {
           
            var barSeriesNew = new BarSeries();

            barSeriesNew.CategoryBinding = new PropertyNameDataPointBinding("AxisName");
            barSeriesNew.ValueBinding = new PropertyNameDataPointBinding("Val");
            barSeriesNew.ItemsSource = dataSource;

            string dataT = @"
                <DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'
                      xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>
                    <Grid Width='20' Height='50'>
                        <Rectangle Fill='{Binding Color}' RadiusX='8' RadiusY='8'/>
                    </Grid>
                </DataTemplate>";
            // The template is parsed from UTF-8 bytes on every call, so each series gets its own
            // DataTemplate. Each bar's rectangle takes its Fill from the item's Color.
            var template = (DataTemplate)XamlReader.Load(new MemoryStream(Encoding.UTF8.GetBytes(dataT)));
            ((PointTemplateSeries)barSeriesNew).PointTemplate = template;

            return barSeriesNew;
        }
        
        /// <summary>
        /// Each call makes a new axis that stays bound to the view model, so later changes to
        /// LabelFitMode or the title of the axis it replaces reach it without rebuilding it.
        /// </summary>
        CategoricalAxis ResetAxis()
        {
            var axis = new CategoricalAxis();
            var binding = new Binding(nameof(_viewModel.LabelFitMode)) { Source = _viewModel };
            BindingOperations.SetBinding(axis, Axis.LabelFitModeProperty, binding);
            // With horizontal bars the categories run vertically, so the vertical title is bound;
            // otherwise the horizontal one is.
            var binding2 = new Binding(_horizonalBar ? nameof(_viewModel.AxisTitleVerical) : nameof(_viewModel.AxisTitleHorizontal)) { Source = _viewModel };
            BindingOperations.SetBinding(axis, Axis.TitleProperty, binding2);

            return axis;
        }
        public bool ShowLabel
        {
            get { return _showLabel; }
            // Changes only the live series. Because Data, Sort and NoSort read ShowLabel, the
            // stored value carries over to each new series.
            set { _showLabel = value; ((ChartSeries)_barSeries).ShowLabels = _showLabel; }
        }
      

     
        public string AxisTitleVerical
        {
            get { return _viewModel.AxisTitleVerical; }
            // Written to both ChartProp and the view model, so ChartProperties reads back the new
            // title and the bound axis updates at once.
            set { _chartProp.AxisTitleV = value; _viewModel.AxisTitleVerical = value; }
        }
        public string AxisTitleHorizontal
        {
            get { return _viewModel.AxisTitleHorizontal; }
            set { _chartProp.AxisTitleH = value; _viewModel.AxisTitleHorizontal = value; }
        }
        public AxisLabelFitMode LabelFitMode
        {
            get { return _viewModel.LabelFitMode; }
            set { _chartProp.LabelFitMode = value; _viewModel.LabelFitMode = value; }
        }
        public bool HorizonalBar { get { return _horizonalBar; }  }
        public ChartPalette Palette { get { return _palette; } set { _palette = value; _viewModel.Palette = value;

                // The palette is stored and passed to the view model even when there is no data to
                // recolour.
                if ((_data is null) || (_dataCurrent is null))
                {
                    return;
                }

                // Colours cycle through the palette's global entries by index: with 3 entries,
                // items 0 to 4 get entries 0, 1, 2, 0, 1. The colour is written into the caller's
                // own BaseData objects.
                var m = 0; foreach (BaseData bd in _data) { var brush = _palette.GlobalEntries[m % _palette.GlobalEntries.Count].Fill; bd.Color = brush; m++; } m = 0;

                // _dataCurrent holds copies, so it has to be coloured separately. Each copy takes the
                // colour of its own item in the original list, so a sort does not change the colours.
                var used = new bool[_data.Count];
                // Matching compares all five copied fields. The used flags stop two identical
                // items from both taking the first one's colour: equal items at indices 2 and 4
                // give their colours to the first and second matching copy in turn. A copy with no
                // match keeps its old colour.
                foreach (BaseData bd in _dataCurrent) { for (var j = 0; j < _data.Count; j++) { var o = _data[j];
                    if (!used[j] && o.ElementName == bd.ElementName && o.ClusterName == bd.ClusterName && o.NetworkName == bd.NetworkName &&
                        o.Val.Equals(bd.Val) && o.ValOfCluster.Equals(bd.ValOfCluster)) { used[j] = true; bd.Color = o.Color; break; } } }
                } }
        public ChartProp ChartProperties { get { return _chartProp; }
            // The new object is taken only while a ChartProp is already held, which the
            // constructor provides. Its values are then pushed into the view model, where bindings
            // pick them up.
            set { if (_chartProp != null)
                {
                    _chartProp = value;
                    if (_viewModel != null)
                    {
                        _viewModel.LabelFitMode = _chartProp.LabelFitMode;
                        _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
                        _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
                        _viewModel.MajorLinesVisibility = _chartProp.MajorLinesVisibility;
                        _viewModel.BarCombineMode = _chartProp.BarCombineMode;
                        _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
                        _viewModel.AxisStep = _chartProp.AxisStep;
                        _viewModel.IsShowLabelsEnabled = _chartProp.IsShowLabelsEnabled;
                        _viewModel.ShowLabels = _chartProp.ShowLabels;
                        _viewModel.ChartOrientation = _chartProp.ChartOrientation;
                        _viewModel.GapLength = _chartProp.GapLength;
                        _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
                    }

                } }
        }

        /// <summary>
        ///     Конструктор
        /// </summary>
        public MdSingleBarChartWithLegendControl()
        {
            _showLabel = true;
            _fontFamily = "Consolas";
            _fontSize = 10;
            // InitializeComponent must run first, because it creates ChartMain and the DataContext
            // from which the view model and the first series are read.
            InitializeComponent();
            _viewModel = (MdSingleBarChartWithLegendViewModel)DataContext;

            _palette = ChartPalettes.Material;
            _chartProp = new ChartProp();
            // Until Data is set, the series declared in XAML is the one ShowLabel changes and the
            // one the sort methods replace.
            _barSeries = ChartMain.Series[0];
            _data = new List<BaseData>();
            _dataCurrent = new List<BaseData>();
            ((ChartSeries)_barSeries).ShowLabels = true;
            ((FrameworkElement)_barSeries).DataContext = _dataCurrent;
        }
        /// <summary>
        ///     Сортировка столбцов по возрастанию или убыванию
        /// </summary>
        /// <param name="descend">Если true, то по убыванию, false - по возрастанию</param>
        public void Sort(bool? descend = true)
        {
            if (_data == null) return;

            var sortList = new List<BaseData>(_data.Count);
            // Sorting works on copies that keep each item's current colour, so Palette can still
            // match them to their originals afterwards.
            foreach (BaseData bd in _data) { BaseData bdFirst = new BaseData(bd.ElementName, bd.ClusterName, bd.NetworkName,bd.Val, bd.ValOfCluster, bd.Color, 0, 0); sortList.Add(bdFirst); }


            IComparer<BaseData> stringComparer;
            // Any value other than true, including null, gives ascending order.
            if (descend == true) stringComparer = new BaseDescentComparer(); else stringComparer = new BaseAscentComparer();

             // List.Sort is not stable, so items the comparer treats as equal may come out in any
             // order.
             sortList.Sort(stringComparer);

            _dataCurrent = sortList;

            ((ChartSeries)_barSeries).DataContext = _dataCurrent;
            // The series is rebuilt rather than reordered so that it gets new points in the sorted
            // order along with a single label definition.
            ChartMain.Series.Clear();

            _barSeries = ResetBarSeries(_dataCurrent);
            ChartMain.Series.Add(_barSeries);

            var labelTextStyle = new Style(typeof(TextBlock));
            labelTextStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            labelTextStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            labelTextStyle.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));
            ChartSeriesLabelDefinition hoverLabel = new ChartSeriesLabelDefinition();
            hoverLabel.DefaultVisualStyle = labelTextStyle;
            hoverLabel.Format = "{0}";

            hoverLabel.VerticalAlignment = VerticalAlignment.Top;
            hoverLabel.HorizontalAlignment = HorizontalAlignment.Center;
            if (_horizonalBar == true)
            {
                hoverLabel.VerticalAlignment = VerticalAlignment.Center;
                hoverLabel.HorizontalAlignment = HorizontalAlignment.Right;

            }

            ((ChartSeries)_barSeries).LabelDefinitions.Add(hoverLabel);
            ((ChartSeries)_barSeries).ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }
        /// <summary>
        ///     Вывод на диаграмму данных, без сортировки
        /// </summary>
        public void NoSort()
        {
            // Restores the original order of _data by building fresh copies of it, discarding any
            // earlier sort.
            if (_data == null) return;

            List<BaseData> sortList = new List<BaseData>(_data.Count);
            foreach (BaseData bd in _data) { BaseData bdFirst = new BaseData(bd.ElementName, bd.ClusterName, bd.NetworkName,bd.Val, bd.ValOfCluster, bd.Color, 0, 0); sortList.Add(bdFirst);}


            // A new list replaces the current one, so a list kept from an earlier sort keeps its
            // old order.
            _dataCurrent = sortList;

            ((ChartSeries)_barSeries).DataContext = _dataCurrent;
            ChartMain.Series.Clear();

            _barSeries = ResetBarSeries(_dataCurrent);
            ChartMain.Series.Add(_barSeries);

            var labelTextStyle = new Style(typeof(TextBlock));
            labelTextStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.5));
            labelTextStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
            labelTextStyle.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Light));
            ChartSeriesLabelDefinition hoverLabel = new ChartSeriesLabelDefinition();
            hoverLabel.DefaultVisualStyle = labelTextStyle;
            hoverLabel.Format = "{0}";

            hoverLabel.VerticalAlignment = VerticalAlignment.Top;
            hoverLabel.HorizontalAlignment = HorizontalAlignment.Center;
            if (_horizonalBar == true)
            {
                hoverLabel.VerticalAlignment = VerticalAlignment.Center;
                hoverLabel.HorizontalAlignment = HorizontalAlignment.Right;

            }


            ((ChartSeries)_barSeries).LabelDefinitions.Add(hoverLabel);
            ((ChartSeries)_barSeries).ShowLabels = ShowLabel;
            _barSeries.InvalidateVisual();
        }
        /// <summary>
        ///     Выгрузка диаграммы в файл
        /// </summary>
        /// <param name="filename">Имя файла с расширением png</param>
        public void ExportToPng(string filename)
        {
            // FileMode.Create overwrites an existing file. The encoder always writes PNG, whatever
            // extension the name has.
            using (var stream = File.Open(filename, FileMode.Create))
            {
                ChartMain.ExportToImage(stream, new PngBitmapEncoder());
            }
        }
    }
}
