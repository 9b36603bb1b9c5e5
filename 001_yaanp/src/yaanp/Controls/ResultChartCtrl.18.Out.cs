// Out of the build: members of ResultChartCtrl moved here unchanged. The full-data report (all-data tab, report export)
// takes its texts from GlobalSetting.SaveData.CurrentLanguage.GetXObject, SmartSimTr.Language, StringResources.ID_*,
// YAANP.Util.Diagram.DocumentManager and Project.Instance, which nothing declares; members that only start or call them go with them.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using yaanp.Controls.ViewModels;

namespace yaanp.Controls
{
    public partial class ResultChartCtrl
    {
		/// <summary>
		/// 为布局中的命名元素挂接事件处理程序.
		/// </summary>
		private void ConnectLayoutEvents() {
			// Handlers are attached in code rather than in XAML, so this must run after the named
			// elements exist; calling it twice would attach every handler twice.
			Loaded += UserControl_Loaded;
			TabMain.SelectionChanged += RadTabControlBase_OnSelectionChanged;
			ButtonShowWeightsOfCluster.Click += ButtonShowWeightsOfCluster_OnClick;
			ButtonGroupByCluster.Click += ButtonGroupByCluster_OnClick;
			ComboBoxWeightsPalette.SelectionChanged += ComboBox_WeightChartPaletteSelectionChanged;
			CbWeightsShowLabel.Click += CbWeightsShowLabel_Click;
			CbWeightsShowGrid.Click += CbWeightsShowGrid_Click;
			CbWeightsSort.Click += CbWeightsSort_Click;
			CbWeightsSortDescend.Click += CbWeightsSortDescend_Click;
			// The weights save button and the matrix save button below share one handler, which is
			// therefore reached from both tabs.
			BnWeightsSaveToFile.Click += BnSaveToFile_Click;
			FilterBoxMatrixList.TextChanged += OnMatrixFilterBoxTextChanged;
			ListBoxMatrices.SelectionChanged += ListBoxMatrices_OnSelectionChanged;
			ButtonGroupConsistenceHelp.Click += ButtonGroupConsistenceHelp_OnClick;
			RadioButtonFraction.Checked += RadioButtonFraction_OnChecked;
			RadioButtonDecimal.Checked += RadioButtonDecimal_OnChecked;
			// The virtual grid asks for cell, header, overlay and decoration values on demand, so
			// these handlers must be attached before the grid first renders.
			VirtualGridMatrix.CellValueNeeded += VirtualGridMatrix_OnCellValueNeeded;
			VirtualGridMatrix.HeaderValueNeeded += VirtualGridMatrix_OnHeaderValueNeeded;
			VirtualGridMatrix.Loaded += VirtualGridMatrix_OnLoaded;
			VirtualGridMatrix.OverlayBrushesNeeded += VirtualGridMatrix_OnOverlayBrushesNeeded;
			VirtualGridMatrix.CellDecorationsNeeded += VirtualGridMatrix_OnCellDecorationsNeeded;
			ComboBoxPalette.SelectionChanged += ComboBox_MatrixChartPaletteSelectionChanged;
			CbMatrixShowLabel.Click += CbMatrixShowLabel_Click;
			CbMatrixShowGrid.Click += CbMatrixShowGrid_Click;
			CbMatrixSort.Click += CbMatrixSort_Click;
			CbMatrixSortDescend.Click += CbMatrixSortDescend_Click;
			BnMatrixSaveToFile.Click += BnSaveToFile_Click;
			FilterBoxExpertList.TextChanged += OnExpertFilterBoxTextChanged;
			ListBoxExperts.SelectionChanged += ListBoxExperts_OnSelectionChanged;
		}
    }
}
