/*
 * Shows a Telerik doughnut chart whose first series is bound to a list of BaseData items, with a
 * group of radio buttons that choose how slice labels are placed. Each constructor takes the
 * series from ChartMain, binds its DataContext to the item list and captions the radio buttons
 * through SetLanguage using the current thread culture. The three-argument constructor also copies
 * chart settings into the view model taken from the control's DataContext and colors the items
 * from a palette. Each radio click handler replaces ChartMain.SmartLabelsStrategy, and
 * SelectStrategyRadioButton maps the current strategy back onto the checked button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Media.Imaging;

namespace FensaZa
{
	public partial class MdDoughnutChartCtrl : UserControl
	{
		private string _fontFamily;

		private double _fontSize;

		/// <summary>
		/// First series of ChartMain, captured in each constructor; ShowLabel and the Data setter
		/// work on it directly.
		/// </summary>
		private ChartSeries _pieSeries;

		private ChartPalette _palette;

		/// <summary>
		/// View model read from the control's DataContext after InitializeComponent; being
		/// readonly, only the constructors can set it.
		/// </summary>
		private readonly MdDoughnutViewModel _viewModel;

		private List<BaseData> _data;

		/// <summary>
		/// Receives the same list reference as _data whenever Data is assigned, so it holds no
		/// separate copy.
		/// </summary>
		private List<BaseData> _dataOri;

		private ChartProp _chartProp;

		public bool ShowLabel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._pieSeries.ShowLabels;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._pieSeries.ShowLabels = value;
			}
		}

		public ChartPalette Palette
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._palette;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The palette is stored and passed on to the view model, but existing item colors
				// are not recomputed here, unlike in the three-argument constructor.
				this._palette = value;
				this._viewModel.Palette = value;
			}
		}

		public ChartProp ChartProperties
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._chartProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// A null value is ignored and the previous settings stay in place.
				if (value == null)
				{
					return;
				}
				this._chartProp = value;
				// With no view model the settings are kept only in _chartProp.
				if (this._viewModel == null)
				{
					return;
				}
				// Copies the settings field by field into the view model, the same copy the
				// three-argument constructor makes.
				this._viewModel.AxisLabelFormat = this._chartProp.AxisLabelFormat;
				this._viewModel.AxisMaxValue = this._chartProp.AxisMaxValue;
				this._viewModel.AxisStep = this._chartProp.AxisStep;
				this._viewModel.AxisTitleVerical = this._chartProp.AxisTitleV;
				this._viewModel.AxisTitleHorizontal = this._chartProp.AxisTitleH;
				this._viewModel.BarCombineMode = this._chartProp.BarCombineMode;
				this._viewModel.ChartOrientation = this._chartProp.ChartOrientation;
				this._viewModel.GapLength = this._chartProp.GapLength;
				this._viewModel.IsShowLabelsEnabled = this._chartProp.IsShowLabelsEnabled;
				this._viewModel.MajorLinesVisibility = this._chartProp.MajorLinesVisibility;
				this._viewModel.ShowLabels = this._chartProp.ShowLabels;
			}
		}

		public List<BaseData> Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._data;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Rebinds the series to the new list and redraws it; item colors are used as
				// given, since no palette is applied here.
				this._data = value;
				this._dataOri = value;
				if (this._pieSeries != null)
				{
					this._pieSeries.DataContext = this._data;
					this._pieSeries.InvalidateVisual();
					// Each new data set starts with spider-aligned-inwards labels, and the
					// matching radio button is checked so the buttons agree with the chart.
					this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
					{
						DisplayMode = PieChartLabelsDisplayMode.SpiderAlignedInwards
					};
					this.RadioSpiderAlignedInwards.IsChecked = true;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MdDoughnutChartCtrl()
		{
			this._fontFamily = "Segoe UI";
			this._fontSize = 10;
			// InitializeComponent must run first, because ChartMain, its Series collection and the
			// DataContext view model all come from the XAML.
			this.InitializeComponent();
			this._palette = ChartPalettes.Material;
			this._chartProp = new ChartProp();
			// Indexing Series[0] requires the XAML chart to declare at least one series.
			this._pieSeries = this.ChartMain.Series[0];
			this._data = new List<BaseData>();
			this._pieSeries.ShowLabels = true;
			this._pieSeries.DataContext = this._data;
			// This constructor does not copy _chartProp into the view model, so the view model
			// keeps its own values until ChartProperties is set.
			this._viewModel = (MdDoughnutViewModel)this.DataContext;
			// The culture name, not the UI culture, selects the caption language.
			string uiCultureName = Thread.CurrentThread.CurrentCulture.Name;
			this.SetLanguage(uiCultureName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MdDoughnutChartCtrl(List<BaseData> data, ChartPalette palette, ChartProp chartProp)
		{
			this._fontFamily = "Segoe UI";
			this._fontSize = 10;
			this.InitializeComponent();
			MdDoughnutViewModel viewModel = (MdDoughnutViewModel) this.DataContext;
			this._viewModel = viewModel;
			// Null data or a null chartProp throws with a message looked up in StringResources;
			// _chartProp is assigned before its null check, so the field is set even when
			// construction fails.
			if (data == null)
			{
				throw new Exception(StringResources.GetString(290));
			}
			this._chartProp = chartProp;
			if (chartProp == null)
			{
				throw new Exception(StringResources.GetString(412));
			}
			this._viewModel.AxisLabelFormat = chartProp.AxisLabelFormat;
			this._viewModel.AxisMaxValue = chartProp.AxisMaxValue;
			this._viewModel.AxisStep = chartProp.AxisStep;
			this._viewModel.AxisTitleVerical = this._chartProp.AxisTitleV;
			this._viewModel.AxisTitleHorizontal = this._chartProp.AxisTitleH;
			this._viewModel.BarCombineMode = chartProp.BarCombineMode;
			this._viewModel.ChartOrientation = chartProp.ChartOrientation;
			this._viewModel.GapLength = chartProp.GapLength;
			this._viewModel.IsShowLabelsEnabled = chartProp.IsShowLabelsEnabled;
			this._viewModel.MajorLinesVisibility = chartProp.MajorLinesVisibility;
			this._viewModel.ShowLabels = chartProp.ShowLabels;
			this._pieSeries = this.ChartMain.Series[0];
			this._palette = palette;
			// Colors are handed out round robin: item i gets palette entry i modulo the entry
			// count, so with 5 entries items 0 to 6 get entries 0, 1, 2, 3, 4, 0, 1. The caller's
			// items are changed in place.
			int num = this._palette.GlobalEntries.Count;
			for (int i = 0; i < data.Count; i++)
			{
				Brush Fill = this._palette.GlobalEntries[i%num].Fill;
				data[i].Color = Fill;
			}
			this._data = data;
			this._pieSeries.ShowLabels = true;
			this._pieSeries.DataContext = this._data;
			string uiCultureName = Thread.CurrentThread.CurrentCulture.Name;
			this.SetLanguage(uiCultureName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExportToPng(string filename)
		{
			// FileMode.Create replaces an existing file, and the finally block closes the stream
			// even when ExportToImage throws.
			Stream stream = File.Open(filename, FileMode.Create);
			try
			{
				this.ChartMain.ExportToImage(stream, new PngBitmapEncoder());
			}
			finally
			{
				if (stream != null)
				{
					stream.Dispose();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SelectStrategyRadioButton()
		{
			// A null strategy means smart labels are off, the state
			// RadioButtonDisableSmartLabels_Click sets.
			if (this.ChartMain.SmartLabelsStrategy == null)
			{
				this.RadioDisableSmartLabel.IsChecked = true;
				return;
			}
			// Any non-null strategy must be a PieChartSmartLabelsStrategy, since the cast throws
			// for other types; each DisplayMode value checks at most one matching button.
			PieChartSmartLabelsStrategy pieChartSmartLabelsStrategy = (PieChartSmartLabelsStrategy)this.ChartMain.SmartLabelsStrategy;
			if (pieChartSmartLabelsStrategy.DisplayMode == PieChartLabelsDisplayMode.Basic)
			{
				this.RadioBasic.IsChecked = true;
			}
			if (pieChartSmartLabelsStrategy.DisplayMode == PieChartLabelsDisplayMode.Outside)
			{
				this.RadioOutside.IsChecked = true;
			}
			if (pieChartSmartLabelsStrategy.DisplayMode == PieChartLabelsDisplayMode.SpiderAlignedInwards)
			{
				this.RadioSpiderAlignedInwards.IsChecked = true;
			}
			if (pieChartSmartLabelsStrategy.DisplayMode == PieChartLabelsDisplayMode.SpiderUnaligned)
			{
				this.RadioSpiderUnaligned.IsChecked = true;
			}
			if (pieChartSmartLabelsStrategy.DisplayMode == PieChartLabelsDisplayMode.SpiderAlignedOutwards)
			{
				this.RadioSpiderAlignedOutwards.IsChecked = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResetStrategyRadioButton()
		{
			// Only the check state changes; ChartMain.SmartLabelsStrategy is not touched by this
			// method.
			this.RadioSpiderAlignedInwards.IsChecked = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLanguage(string langString)
		{
			// The upper-cased culture name is compared with three language keys from
			// StringResources, and any other culture falls back to the same captions as the first
			// key.
			string text = langString.ToUpper();
			if (text == StringResources.GetString(532))
			{
				this.LabelStrategyTitle.Content = StringResources.GetString(574);
				this.RadioDisableSmartLabel.Content = StringResources.GetString(594);
				this.RadioBasic.Content = StringResources.GetString(610);
				this.RadioOutside.Content = StringResources.GetString(618);
				this.RadioSpiderUnaligned.Content = StringResources.GetString(630);
				this.RadioSpiderAlignedInwards.Content = StringResources.GetString(646);
				this.RadioSpiderAlignedOutwards.Content = StringResources.GetString(662);
			}
			else if (text == StringResources.GetString(546))
			{
				this.LabelStrategyTitle.Content = StringResources.GetString(678);
				this.RadioDisableSmartLabel.Content = StringResources.GetString(698);
				this.RadioBasic.Content = StringResources.GetString(610);
				this.RadioOutside.Content = StringResources.GetString(714);
				this.RadioSpiderUnaligned.Content = StringResources.GetString(726);
				this.RadioSpiderAlignedInwards.Content = StringResources.GetString(742);
				this.RadioSpiderAlignedOutwards.Content = StringResources.GetString(758);
			}
			else if (text == StringResources.GetString(560))
			{
				this.LabelStrategyTitle.Content = StringResources.GetString(774);
				this.RadioDisableSmartLabel.Content = StringResources.GetString(850);
				this.RadioBasic.Content = StringResources.GetString(868);
				this.RadioOutside.Content = StringResources.GetString(882);
				this.RadioSpiderUnaligned.Content = StringResources.GetString(900);
				this.RadioSpiderAlignedInwards.Content = StringResources.GetString(936);
				this.RadioSpiderAlignedOutwards.Content = StringResources.GetString(984);
			}
			else
			{
				this.LabelStrategyTitle.Content = StringResources.GetString(574);
				this.RadioDisableSmartLabel.Content = StringResources.GetString(594);
				this.RadioBasic.Content = StringResources.GetString(610);
				this.RadioOutside.Content = StringResources.GetString(618);
				this.RadioSpiderUnaligned.Content = StringResources.GetString(630);
				this.RadioSpiderAlignedInwards.Content = StringResources.GetString(646);
				this.RadioSpiderAlignedOutwards.Content = StringResources.GetString(662);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RadioButtonDisableSmartLabels_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Clearing the strategy turns smart label placement off.
			this.ChartMain.SmartLabelsStrategy = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RadioButtonBasic_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// No DisplayMode is set, so the strategy keeps the library's default mode.
			this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RadioButtonOutside_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
			{
				DisplayMode = PieChartLabelsDisplayMode.Outside
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RadioButtonSpider_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Sets spider-aligned-inwards, the same mode the Data setter applies.
			this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
			{
				DisplayMode = PieChartLabelsDisplayMode.SpiderAlignedInwards
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RadioButtonSpiderUnaligned_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
			{
				DisplayMode = PieChartLabelsDisplayMode.SpiderUnaligned
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RadioButtonSpiderAlignedOutwards_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Like the other handlers, this builds a new strategy object on each click rather than
			// changing the mode of the current one.
			this.ChartMain.SmartLabelsStrategy = new PieChartSmartLabelsStrategy
			{
				DisplayMode = PieChartLabelsDisplayMode.SpiderAlignedOutwards
			};
		}
	}
}
