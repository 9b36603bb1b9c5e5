/*
 * Hosts a Telerik cartesian chart with one line series for each inner list of BaseData, plus a
 * vertical legend, and exports the chart and legend together as a PNG. Setting Data colors each
 * list from the palette by position and copies the items into _dataCurrent. It then replaces every
 * series in ChartMain, rebuilds the legend, and fits the vertical axis to the values, which are
 * treated as fractions from 0 to 1. Palette, ShowLabel and the axis title properties later change
 * those same series, items and view model in place. ExportToPng renders the chart, draws the
 * legend from the same _dataCurrent lists with GenLegendImage, joins the two bitmaps and writes
 * the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FensaZa.DataStructure;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;
using Path = System.IO.Path;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;

namespace FensaZa
{
    /// <summary>
    /// Interaction logic for MdLinerChartControl.xaml
    /// </summary>
    public partial class MdLinerChartControl
    {
        /// <summary>
        /// Backs ShowLabel. Assigning this field directly affects only the series created by later
        /// Data assignments, while the ShowLabel setter also updates the series already in the
        /// chart.
        /// </summary>
        public bool _showLabel;
        private bool _reverseXyAxis;
        private string _fontFamily;
        private double _fontSize;
        /// <summary>
        /// Starts as Series[0], the series declared in XAML, whose labels the constructor turns
        /// off.
        /// </summary>
        private CartesianSeries _barSeries;

        /// <summary>
        /// Colors are assigned by series position: series i takes GlobalEntries[i % count], so with
        /// four entries the fifth series reuses the first color. An empty GlobalEntries makes that
        /// modulo throw DivideByZeroException.
        /// </summary>
        private ChartPalette _palette;
        private readonly MdLinerChartViewModel _viewModel;

        //数据
        private List<List<BaseData>> _data;
        /// <summary>
        /// Holds copies of the items in _data, one list per series. These copies, not the caller's
        /// objects, are the ItemsSource of the chart series and the source for both the on-screen
        /// legend and the exported legend image.
        /// </summary>
        private List<List<BaseData>> _dataCurrent;

        private ChartProp _chartProp;
        /// <summary>
        /// A null value, or a null inner list, makes the loops below throw NullReferenceException.
        /// The palette color is written into the caller's items as well as into the copies.
        /// </summary>
        public List<List<BaseData>> Data { get => _data; set {
                _data = value;
                _dataCurrent.Clear();
                int index = 0;
                foreach (var ls in _data)
                {
                    PaletteEntry ps = _palette.GlobalEntries[index % _palette.GlobalEntries.Count];
                    var fill = ps.Fill;
                    var newLs = new List<BaseData>();
                    foreach (var bd in ls)
                    {
                        bd.Color = fill; //设置Palette
                        // The copy carries over every value except the seventh constructor
                        // argument, which is passed as 0; it keeps the color assigned just above.
                        var bd2 = new BaseData(bd.ElementName, bd.ClusterName, bd.NetworkName, bd.Val,
                            bd.ValOfCluster, bd.Color, 0, bd.XAxisVal);
                        newLs.Add(bd2);
                    }
                    index++;
                    _dataCurrent.Add(newLs);
                }

                // This also removes the LineSeries declared in the XAML. After this loop,
                // _barSeries refers to the last series added, and ShowLabel applies to every
                // series in the chart.
                ChartMain.Series.Clear();
                // When _dataCurrent is empty this loop never runs, so InitLegend is not called and
                // the legend keeps its previous entries.
                foreach (var seriesData in _dataCurrent)
                {
                    _barSeries = ResetLinearSeries(seriesData);
                    _barSeries.ShowLabels = _showLabel;
                    ChartMain.Series.Add(_barSeries);
                    _barSeries.DataContext = seriesData;
                    //取出第一个需要显示的legend
                    var legendData = new List<LegendItemData>();
                    // Each legend entry takes the color and NetworkName of the first item in a
                    // non-empty list, so there is one entry per non-empty series.
                    foreach (var entry in _dataCurrent)
                    {
                        if (entry==null)
                        {
                            continue;
                        }
                        var list = entry;
                        if (list==null)
                        {
                            continue;
                        }
                        if (list.Count <= 0)
                        {
                            continue;
                        }
                        var legend = new LegendItemData(list[0].Color, "", list[0].NetworkName);
                        legendData.Add(legend);

                    }

                    LegendVerticalAnaChart.InitLegend(legendData);
                }

                //设置修改轴
                double maxVal = 0;
                // The seeds are 0 and 1, so with no items maxVal stays 0 and minVal stays 1, and
                // the rules below turn that into the range 0 to 1. Values below 0 never raise
                // maxVal, and values above 1 never lower minVal.
                double minVal = 1;
                //根据最大最小值来调整轴
                foreach (var cartesianSeries in ChartMain.Series)
                {
                    // Only BaseData items count. ItemsSource is non-null here because every series
                    // is built from a list in _dataCurrent.
                    foreach (var item in cartesianSeries.ItemsSource)
                    {
                        if (item is BaseData)
                        {
                            var bd = (BaseData) item;
                            if (bd.Val > maxVal)
                            {
                                maxVal = bd.Val;
                            }

                            if (bd.Val < minVal)
                            {
                                minVal = bd.Val;
                            }
                        }
                    }
                }

                //最大值
                if (maxVal < 0.000001)
                {
                    // A maximum of zero or below falls back to 1.0. Any maximum above 0.9,
                    // including values above 1, is also set to 1.0.
                    maxVal = 1.0;
                }
                else if (maxVal > 0.9)
                {
                    //最大值
                    maxVal = 1.0;
                }
                else
                {
                    // The maximum is cut to one decimal and raised by a tenth, so it sits above
                    // the largest value: 0.43 gives 0.4 + 0.1 = 0.5, and an exact 0.5 gives 0.6.
                    maxVal = Math.Truncate(maxVal * 10) / 10 + 0.1;
                }


                //最小值
                if (minVal > 0.999999)
                {
                    //最小值
                    minVal = 0;
                }
                else if (minVal < 0.1)
                {
                    //最小值
                    minVal = 0;
                }
                else
                {
                    //最小值  
                    double intMin = Math.Truncate(minVal * 10) / 10;
                    // A minimum still at 1 (no value below 1) or under 0.1 becomes 0. Otherwise it
                    // is cut to one decimal and lowered to a multiple of 0.05: 0.37 leaves 0.07
                    // over 0.3 and gives 0.35, while 0.32 gives 0.3.
                    if (minVal - intMin > 0.05)
                    {
                        minVal = intMin + 0.05;
                    }
                    else
                    {
                        minVal = intMin;
                    }
                }


                ((LinearAxis) ChartMain.VerticalAxis).Maximum = maxVal;
                ((LinearAxis) ChartMain.VerticalAxis).Minimum = minVal;


                // Each series is invalidated so it is re-rendered against the new axis range. The
                // two casts above require ChartMain.VerticalAxis to be a LinearAxis.
                foreach (var series in ChartMain.Series)
                {
                    series.InvalidateVisual();
                }
            }
        }

 
        /// <summary>
        /// Builds a fresh LineSeries that takes its categories from each item's ElementName and its
        /// values from Val. A null source returns a bare series with no bindings and no
        /// ItemsSource.
        /// </summary>
        private CartesianSeries ResetLinearSeries(IEnumerable dataSource)
        {
            var barSeries = new LineSeries();
            if (dataSource == null)
            {
                return barSeries;
            }
            barSeries.CategoryBinding = new PropertyNameDataPointBinding("ElementName");
            barSeries.ValueBinding = new PropertyNameDataPointBinding("Val");
            barSeries.ItemsSource = dataSource;
            // The trackball shows each point's ValString. The template is parsed from text
            // because it is built in code, not in XAML resources.
            var dataTemplate =
                (DataTemplate) System.Windows.Markup.XamlReader.Load(new MemoryStream(Encoding.UTF8.GetBytes(
                    "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:chart='clr-namespace:Telerik.Windows.Controls.ChartView;assembly=Telerik.Windows.Controls.Chart'  ><chart:FormattedValue Value='{Binding ValString}' /></DataTemplate>")));
            barSeries.TrackBallInfoTemplate = dataTemplate;
            return barSeries;
        }

        /// <summary>
        /// 设置显示
        /// </summary>
        /// <param name="title"></param>
        public void SetHorizalTitle(string title)
        {
            // Writes only to the view model held in the current DataContext and leaves _chartProp
            // unchanged, unlike the AxisTitleHorizontal property. If the DataContext is any other
            // type, nothing happens.
            if (this.DataContext != null && this.DataContext is MdLinerChartViewModel)
            {
                ((MdLinerChartViewModel) this.DataContext).AxisTitleHorizontal = title;
            }
        }


        /// <summary>
        /// 重设坐标轴
        /// </summary>
        /// <returns></returns>
        private CategoricalAxis ResetAxis()
        {
            // Builds a category axis whose title follows AxisTitle on _viewModel through a
            // binding, so later title changes in the view model show up on the axis.
            var axis = new CategoricalAxis();
            var binding = new Binding("AxisTitle");
            binding.Source = _viewModel;
            axis.SetBinding(Axis.TitleProperty, binding);

            // This binding has no Source, so it resolves BarIsStack against the DataContext the
            // axis inherits.
            var selectorBinding = new Binding("BarIsStack");

            var bind = new ZeroOneTemplateSelector();
            // The normal label template copies the text, font size, font family and foreground of
            // the element named AxisTitleHorizontalTxt.
            var dataTemplateNormal =
                (DataTemplate) System.Windows.Markup.XamlReader.Load(new MemoryStream(Encoding.UTF8.GetBytes(
                    @"<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'> 
								     <TextBlock TextWrapping='WrapWithOverflow'  
                                                Text='{Binding ElementName=AxisTitleHorizontalTxt, Path=Text}' 
                                                FontSize='{Binding ElementName=AxisTitleHorizontalTxt, Path=FontSize}' 
                                                FontFamily='{Binding ElementName=AxisTitleHorizontalTxt, Path=FontFamily}' 
                                                Foreground='{Binding ElementName=AxisTitleHorizontalTxt,Path=Foreground}' />
                                   </DataTemplate>")));

            // The transparent template is an empty TextBlock, so a label using it shows no text.
            var dataTemplateTransparent =
                (DataTemplate) XamlReader.Load(new MemoryStream(Encoding.UTF8.GetBytes(
                    "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' ><TextBlock  /></DataTemplate>")));


            bind.TemplateNormal = dataTemplateNormal;
            bind.TemplateTransparent = dataTemplateTransparent;

            axis.SetBinding(Axis.LabelTemplateSelectorProperty, selectorBinding);
            return axis;
        }



        /// <summary>
        /// 是否显示折线的标签
        /// </summary>
        public bool ShowLabel
        {
            get => _showLabel;
            set
            {
                _showLabel = value;
                // Every series currently in the chart is affected, which is the XAML series before
                // Data is set and all created series after it.
                foreach (var series in ChartMain.Series)
                {
                    series.ShowLabels = _showLabel;
                }
            }
        }

        /// <summary>
        /// 设置垂直标题
        /// </summary>
        public string AxisTitleVerical
        {
            // The getter reads the view model, and the setter also stores the value in _chartProp
            // so that ChartProperties returns it.
            get { return _viewModel.AxisTitleVerical; }

            set
            {
                _chartProp.AxisTitleV = value;
                _viewModel.AxisTitleVerical = value;
            }
        }

        /// <summary>
        /// 设置横向标题
        /// </summary>
        public string AxisTitleHorizontal
        {
            get { return _viewModel.AxisTitleHorizontal; }

            set
            {
                // Same pattern as the vertical title: the value goes to both _chartProp and the
                // view model.
                _chartProp.AxisTitleH = value;
                _viewModel.AxisTitleHorizontal = value;
            }
        }

        /// <summary>
        /// 横轴标签断行方式
        /// </summary>
        public Telerik.Charting.AxisLabelFitMode LabelFitMode
        {
            get { return _viewModel.LabelFitMode; }

            set
            {
                // Stored in _chartProp and the view model, the same way as the axis titles.
                _chartProp.LabelFitMode = value;
                _viewModel.LabelFitMode = value;
            }
        }

        //表是否坐标翻转
        public bool ReverseXYAxis => _reverseXyAxis;

        public ChartPalette  Palette {
            get=>_palette;
            set
            {
                _palette = value;
                _viewModel.Palette = value;

                // With no data loaded, only the palette and the view model change; a later Data
                // assignment applies the new colors. If data exists, a null palette throws below.
                if (_data == null || _dataCurrent == null)
                {
                    return;
                }

                //更换颜色
                int index = 0;
                // The caller's lists and the copies are both recolored with the same index rule
                // the Data setter uses, so series i still matches GlobalEntries[i % count].
                foreach (var list in _data)
                {
                    PaletteEntry ps = _palette.GlobalEntries[index % _palette.GlobalEntries.Count];
                    var fill = ps.Fill;
                    foreach (var item in list)
                    {
                        item.Color = fill; //设置Palette
                    }

                    index++;
                }

                index = 0;
                foreach (var list in _dataCurrent)
                {
                    PaletteEntry ps = _palette.GlobalEntries[index % _palette.GlobalEntries.Count];
                    var fill = ps.Fill;

                    foreach (var item in list)
                    {
                        item.Color = fill; //设置Palette
                    }
                    index++;
                }

                // The legend is rebuilt from the recolored copies. The existing series are not
                // recreated here.
                foreach (var seriesData in _dataCurrent)
                {
                    var legendData = new List<LegendItemData>();
                    foreach (var entry in _dataCurrent)
                    {
                        var list = entry;
                        if (list != null && list.Count > 0)
                        {
                            var legend = new LegendItemData(list[0].Color, "", list[0].NetworkName);
                            legendData.Add(legend);
                        }
                    }

                    LegendVerticalAnaChart.InitLegend(legendData);
                }
            }
        }



        /// <summary>
        /// 图表的属性
        /// </summary>
        public ChartProp  ChartProperties {
            get { return _chartProp; }
            set
            {
                if (_chartProp == null)
                {
                    return;
                }
                _chartProp = value;
                // _viewModel is null when the DataContext was null at construction; in that case
                // the new value is stored but not applied.
                if (_viewModel == null)
                {
                    return;
                }
                // Each setting is copied to the view model once. Later changes made to the
                // ChartProp object itself do not reach the view model until it is assigned again.
                _viewModel.AxisLabelFormat = _chartProp.AxisLabelFormat;
                _viewModel.AxisMaxValue = _chartProp.AxisMaxValue;
                _viewModel.AxisStep = _chartProp.AxisStep;
                _viewModel.AxisTitleVerical = _chartProp.AxisTitleV;
                _viewModel.AxisTitleHorizontal = _chartProp.AxisTitleH;
                _viewModel.BarCombineMode = _chartProp.BarCombineMode;
                _viewModel.ChartOrientation = _chartProp.ChartOrientation;
                _viewModel.GapLength = _chartProp.GapLength;
                _viewModel.IsShowLabelsEnabled = _chartProp.IsShowLabelsEnabled;
                _viewModel.MajorLinesVisibility = _chartProp.MajorLinesVisibility;
                _viewModel.ShowLabels = _chartProp.ShowLabels;
                _viewModel.LabelFitMode = _chartProp.LabelFitMode;
            }
        }



        public MdLinerChartControl()
        {
            // ChartMain, Series[0] and DataContext are read only after InitializeComponent has
            // loaded the XAML.
            InitializeComponent();

            _data = new List<List<BaseData>>();
            _dataCurrent = new List<List<BaseData>>();

            _fontSize = 10;
            _fontFamily = "Microsoft YaHei";
            // Series[0] is the series declared in XAML; an empty Series collection would throw
            // here.
            _barSeries = ChartMain.Series[0];
            _barSeries.ShowLabels = false;
            _palette = ChartPalettes.Material;
            // The cast throws InvalidCastException if the DataContext is of another type, and
            // yields null if the DataContext is unset.
            _viewModel = (MdLinerChartViewModel) DataContext;

            _barSeries.DataContext = _dataCurrent;
            _chartProp = new ChartProp();
        }
        /// <summary>
        /// 导出图片
        /// </summary>
        /// <param name="rtb"></param>
        /// <returns></returns>
        public static BitmapImage RenderTargetBitmapToBitmapImage(RenderTargetBitmap rtb)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rtb));

            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                // The stream is rewound so the decoder starts reading at the PNG header just
                // written.
                stream.Seek(0, SeekOrigin.Begin);
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad makes EndInit read the whole stream, so the BitmapImage stays usable
                // after the using block disposes the MemoryStream.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                return image;
            }
        }



        /// <summary>
        /// Draws one row for each non-empty list in _dataCurrent, a color bar followed by the
        /// list's first NetworkName, on a white background. It returns the result as a
        /// System.Drawing.Bitmap and also saves a PNG when filename is given. It returns null only
        /// if _dataCurrent is null.
        /// </summary>
        public Bitmap GenLegendImage(string filename = null)
        {
            if (_dataCurrent == null)
            {
                return null;
            }

            //生成图片数据
            var cultureName = LanguageHelper.IsZhLanguage() ? "zh-CN" : "en-US";
            double posX = 6;
            double posY = 0;
            double Spacing = 3;
            double drawWidth = 32;
            double drawHeight = 5;
            // Rows are a fixed 18 units apart; FontSize does not change this spacing.
            double legendHeight = 18; //由字体大小决定
            double drawSpacingX = 6;
            double drawSpacingY = 2;

            // Drawing starts 2 units below the top edge, which is drawSpacingY.
            posY += drawSpacingY;

            var visualLegend = new DrawingVisual();
            var drawingContextLegend = visualLegend.RenderOpen();

            //计算最大的字体大小
            //需要绘制区域 posX+drawWidth+Spacing+maxWidth,posY+legendHeight

            double maxWidth = 0;
            // This first pass only measures the text, to find the widest name and count the rows
            // so the background can be sized.
            int count = 0;
            foreach (var list in _dataCurrent)
            {
                if (list==null)
                {
                    continue;
                }
                if (list.Count <= 0)
                {
                    continue;
                }

                var formatxt = new FormattedText(list[0].NetworkName,
                    new CultureInfo(cultureName),
                    FlowDirection.LeftToRight,
                    new Typeface(FontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), FontSize,
                    new SolidColorBrush(Colors.Black));
                if (formatxt.Width>maxWidth)
                {
                    maxWidth = formatxt.Width;
                }

                count++;
            } 
            //生成图片
            var width = posX + drawWidth + Spacing + maxWidth + drawSpacingX;
            // Worked size: two rows with a widest name of 60 give a width of 6 + 32 + 3 + 60 + 6 =
            // 107 and a height of 2 + 2 × 18 + 2 = 40. With no rows the size is 47 by 4.
            var height = posY + count * legendHeight + drawSpacingY;

            // The white rectangle fills the whole image area, so the PNG has an opaque background.
            drawingContextLegend.DrawRectangle(new SolidColorBrush(System.Windows.Media.Colors.White),
                new Pen(new SolidColorBrush(Colors.White), 1), new Rect(0, 0, width, height));
            //定义背景如果背景存在Legend显示

            int index = 0;
            foreach (var legenditem in _dataCurrent)
            {
                //绘制背景
                
                if (legenditem==null)
                {
                    continue;
                }
                
                if (legenditem.Count <= 0)
                {
                    continue;
                }

                var text = legenditem[0].NetworkName;
                var backBrush = legenditem[0].Color; //背景

                //文字
                var formatxt = new FormattedText(text,
                    new CultureInfo(cultureName),
                    FlowDirection.LeftToRight,
                    new Typeface(FontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), FontSize,
                    new SolidColorBrush(Colors.Black));
                if (formatxt.Width > maxWidth)
                {
                    maxWidth = formatxt.Width;
                }

                // The 32 by 5 color bar sits 6 units below the row top, so row 0 spans y 8 to 13,
                // beside text drawn from y 2.
                drawingContextLegend.DrawRectangle(backBrush, new Pen(backBrush, 1),
                    new Rect(posX, posY + legendHeight * index + 6, drawWidth, drawHeight));
                drawingContextLegend.DrawText(formatxt, new Point(posX + drawWidth + Spacing, posY + legendHeight * index));
                index += 1;
            }

            drawingContextLegend.Close();

            // The size is recomputed after the second pass. It matches the first result because
            // both passes skip the same lists and measure the same texts.
            width = posX + drawWidth + Spacing + maxWidth + drawSpacingX;
            height = posY + index * legendHeight + drawSpacingY;

            // The size is truncated to whole pixels at 96 dpi, so one unit is one pixel.
            var bitmap = new RenderTargetBitmap((int) width, (int) height, 96d, 96d, PixelFormats.Pbgra32);
            bitmap.Render(visualLegend);
            var image = new System.Windows.Controls.Image();
            image.Source = bitmap;
            var dsImage = (BitmapSource) image.Source;

            Bitmap map = ImageHelper.GetBitmap(dsImage);

            // The PNG file is encoded from the WPF bitmap, and File.Create replaces any existing
            // file with the same name.
            if (filename != null)
            {
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(dsImage));
                using (var stream = File.Create(filename))
                {
                    encoder.Save(stream);
                }
            }

            return map;
        }

        /// <summary>
        /// 导出图片
        /// </summary>
        /// <param name="filename"></param>
        public void ExportToPng(string filename)
        {
            // Runs four stages in order: chart image, legend image, joined image, and conversion
            // back to a WPF bitmap; then it writes the PNG. A failure in any stage is rethrown as
            // a plain Exception whose message names that stage, and the original exception is not
            // attached.
            Bitmap bitmap = null;
            try
            {
                var mss = new MemoryStream();
                // The chart is exported as PNG at 96 dpi into memory and read back as a
                // System.Drawing.Bitmap.
                ChartMain.ExportToImage(mss, 96d, 96d, new PngBitmapEncoder());
                bitmap = new Bitmap(mss);
            }
            catch (Exception e)
            {
                throw new Exception("主图生成图片错误");
            }
            Bitmap bitmapLegend = null;
            try
            {
                bitmapLegend = GenLegendImage();
            }
            catch (Exception e)
            {
                throw new Exception("图例生成图片错误");
            }
            Bitmap bitmapSet = null;

            //连接合并两个图片
            try
            {
                bitmapSet = ImageHelper.AddBitmap(bitmap, bitmapLegend);
            }
            catch (Exception e)
            {
                throw new Exception("合并图片错误");
            }
            BitmapSource dsImage = null;
            try
            {
                dsImage = ImageHelper.ConvertBitmapToBitmapSource(bitmapSet);
            }
            catch (Exception e)
            {
                throw new Exception("保存图片时出错，可能被另一程序打开正在使用或者只读");
            }
            
            try
            {
                // With a null filename every stage still runs, but nothing is written.
                if (filename != null)
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(dsImage));
                    using (var stream = File.Create(filename))
                    {
                        encoder.Save(stream);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("保存图片时出错，请调查文件不存在、文件名无效、该文件已打开或位置被写保护");
            }
        }



        /// <summary>
        /// Gives a LineSeries its own vertical axis on the right. The main axis's current Maximum
        /// and Minimum are copied as values, so later changes to the main range are not carried
        /// over. ChartMain.VerticalAxis must be a LinearAxis.
        /// </summary>
        private void ChartSeries_OnDataBindingComplete(object sender, EventArgs e)
        {
            //更新垂直坐标轴
            var axis = new LinearAxis();
            if ((sender is LineSeries))
            {
                ((LineSeries) sender).VerticalAxis = axis;
                axis.HorizontalLocation = AxisHorizontalLocation.Right;              
            }
            axis.Maximum = ((LinearAxis) ChartMain.VerticalAxis).Maximum;
            axis.Minimum = ((LinearAxis) ChartMain.VerticalAxis).Minimum;
        }



        /// <summary>
        /// Collects "NetworkName:ValString" for each BaseData point under the trackball, with a
        /// single space before every entry after the first.
        /// </summary>
        private void ChartTrackBallBehavior_TrackInfoUpdated(object sender, TrackBallInfoEventArgs e)
        {
            var dataPointInfos = e.Context.DataPointInfos;

            var test = new StringBuilder();
            var isFirst = true;
            BaseData bd = null;
            foreach (var dataPointInfo in dataPointInfos)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    test.Append(" ");
                }

                if (dataPointInfo.DataPoint.DataItem is BaseData)
                {
                    bd = (BaseData) dataPointInfo.DataPoint.DataItem;

                    test.Append(bd.NetworkName + ":" + bd.ValString);
                }
            }
        }
    }
}
