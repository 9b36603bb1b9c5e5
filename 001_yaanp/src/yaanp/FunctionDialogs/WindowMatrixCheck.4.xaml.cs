/*
 * Builds the matrix-check window's control tree in code. It lays out a top toolbar, a main tab
 * control, a disabled-experts panel on the right and a help/OK/cancel row at the bottom. The main
 * tab control has a view-by-expert page and a view-by-type page, and the latter holds six nested
 * tabs. Every matrix page is assembled by the same helpers, so all six grids share one set of
 * cell, header, load, overlay and decoration handlers, and all view-by-type list boxes share one
 * selection handler. Once the controls exist, the view model is created and the controls are bound
 * two-way to its properties by name, so those names must match the view model.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowMatrixCheck 的交互逻辑
    /// </summary>
    public partial class WindowMatrixCheck : Window
    {
        /// <summary>
        /// Each view-by-type tab owns a list box, a fraction/decimal radio pair and a grid, and the
        /// field groups below follow the order in which those tabs are added.
        /// </summary>
        internal RadRadioButton ButtonViewByExpert;
        internal RadRadioButton ButtonViewByType;
        internal RadToggleButton ButtonOnlyShowAbnormalExpert;
        internal RadTabControl TabMain;
        internal RadListBox ListBoxMatricesOfViewByExpert;
        internal RadRadioButton RadioButtonFraction;
        internal RadRadioButton RadioButtonDecimal;
        internal RadVirtualGrid VirtualGridMatrix;
        internal RadListBox ListBoxExpertsOfViewByExpert;
        internal RadTabControl TabControlViewByType;
        internal RadListBox ListBoxMatricesOfViewByTypeMinChangeConsistent;
        internal RadRadioButton RadioButtonFractionMinChangeConsistent;
        internal RadRadioButton RadioButtonDecimalMinChangeConsistent;
        internal RadVirtualGrid VirtualGridMatrixMinChangeConsistent;
        internal RadListBox ListBoxMatricesOfViewByTypeMinChangeInconsistent;
        internal RadRadioButton RadioButtonFractionMinChangeInconsistent;
        internal RadRadioButton RadioButtonDecimalMinChangeInconsistent;
        internal RadVirtualGrid VirtualGridMatrixMinChangeInconsistent;
        internal RadListBox ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne;
        internal RadRadioButton RadioButtonFractionOptimalDirectionChangeOne;
        internal RadRadioButton RadioButtonDecimalOptimalDirectionChangeOne;
        internal RadVirtualGrid VirtualGridMatrixMaxOptimalDirectionChangeOne;
        internal RadListBox ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti;
        internal RadRadioButton RadioButtonFractionOptimalDirectionChangeMulti;
        internal RadRadioButton RadioButtonDecimalOptimalDirectionChangeMulti;
        internal RadVirtualGrid VirtualGridMatrixMaxOptimalDirectionChangeMulti;
        internal RadListBox ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence;
        internal RadRadioButton RadioButtonFractionOptimalDirectionChangeInconsistence;
        internal RadRadioButton RadioButtonDecimalOptimalDirectionChangeInconsistence;
        internal RadVirtualGrid VirtualGridMatrixMaxOptimalDirectionChangeInconsistence;
        internal RadListBox ListBoxMatricesOfViewByTypeAcceptableNoConsistent;
        internal RadRadioButton RadioButtonFractionAcceptableNoConsistent;
        internal RadRadioButton RadioButtonDecimalAcceptableNoConsistent;
        internal RadVirtualGrid VirtualGridMatrixAcceptableNoConsistent;
        internal RadButton ButtonDisableExpert;
        internal RadButton ButtonRemoveFromDisableExpertList;
        internal RadButton ButtonClearDisableExpertList;
        internal RadListBox ListBoxDisabledExperts;

        /// <summary>
        /// The binding loop at the end reaches each view-by-type list box as Children[0] of the
        /// tab's DockPanel, which holds only because CreateMatrixPanel adds the list box first. The
        /// types and headers arrays must also keep the same length and order as the six tabs added
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += Window_OnLoaded;

            // 顶部工具栏
            ButtonViewByExpert = new RadRadioButton();
            ButtonViewByType = new RadRadioButton();
            ButtonOnlyShowAbnormalExpert = new RadToggleButton();
            ButtonOnlyShowAbnormalExpert.Click += OnlyShowAbnormal_Clicked;

            var toolBar = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            toolBar.Children.Add(ButtonViewByExpert);
            toolBar.Children.Add(ButtonViewByType);
            toolBar.Children.Add(ButtonOnlyShowAbnormalExpert);

            TabMain = new RadTabControl();
            TabMain.SelectionChanged += TabMainSelectionChanged;

            // 按专家查看
            ListBoxMatricesOfViewByExpert = new RadListBox();
            ListBoxMatricesOfViewByExpert.SelectionChanged += ListBoxMatricesOfViewByExpert_OnSelectionChanged;
            RadioButtonFraction = new RadRadioButton();
            RadioButtonFraction.Checked += RadioButtonFraction_OnChecked;
            RadioButtonDecimal = new RadRadioButton();
            RadioButtonDecimal.Checked += RadioButtonDecimal_OnChecked;
            VirtualGridMatrix = new RadVirtualGrid();
            AttachMatrixGridEvents(VirtualGridMatrix);
            ListBoxExpertsOfViewByExpert = new RadListBox();
            ListBoxExpertsOfViewByExpert.SelectionChanged += ListBoxExpertsOfViewByExpert_OnSelectionChanged;
            TabMain.Items.Add(new RadTabItem
            {
                Content = CreateMatrixPanel(ListBoxMatricesOfViewByExpert, RadioButtonFraction, RadioButtonDecimal, VirtualGridMatrix, ListBoxExpertsOfViewByExpert)
            });

            // 按类型查看
            TabControlViewByType = new RadTabControl();
            TabControlViewByType.SelectionChanged += ViewByTypeTabSelectionChanged;

            ListBoxMatricesOfViewByTypeMinChangeConsistent = CreateViewByTypeListBox();
            RadioButtonFractionMinChangeConsistent = CreateViewByTypeFractionButton();
            RadioButtonDecimalMinChangeConsistent = CreateViewByTypeDecimalButton();
            VirtualGridMatrixMinChangeConsistent = new RadVirtualGrid();
            AttachMatrixGridEvents(VirtualGridMatrixMinChangeConsistent);
            TabControlViewByType.Items.Add(new RadTabItem
            {
                Content = CreateMatrixPanel(ListBoxMatricesOfViewByTypeMinChangeConsistent, RadioButtonFractionMinChangeConsistent, RadioButtonDecimalMinChangeConsistent, VirtualGridMatrixMinChangeConsistent, null)
            });

            ListBoxMatricesOfViewByTypeMinChangeInconsistent = CreateViewByTypeListBox();
            RadioButtonFractionMinChangeInconsistent = CreateViewByTypeFractionButton();
            RadioButtonDecimalMinChangeInconsistent = CreateViewByTypeDecimalButton();
            VirtualGridMatrixMinChangeInconsistent = new RadVirtualGrid();
            AttachMatrixGridEvents(VirtualGridMatrixMinChangeInconsistent);
            TabControlViewByType.Items.Add(new RadTabItem
            {
                Content = CreateMatrixPanel(ListBoxMatricesOfViewByTypeMinChangeInconsistent, RadioButtonFractionMinChangeInconsistent, RadioButtonDecimalMinChangeInconsistent, VirtualGridMatrixMinChangeInconsistent, null)
            });

            ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne = CreateViewByTypeListBox();
            RadioButtonFractionOptimalDirectionChangeOne = CreateViewByTypeFractionButton();
            RadioButtonDecimalOptimalDirectionChangeOne = CreateViewByTypeDecimalButton();
            VirtualGridMatrixMaxOptimalDirectionChangeOne = new RadVirtualGrid();
            AttachMatrixGridEvents(VirtualGridMatrixMaxOptimalDirectionChangeOne);
            TabControlViewByType.Items.Add(new RadTabItem
            {
                Content = CreateMatrixPanel(ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne, RadioButtonFractionOptimalDirectionChangeOne, RadioButtonDecimalOptimalDirectionChangeOne, VirtualGridMatrixMaxOptimalDirectionChangeOne, null)
            });

            ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti = CreateViewByTypeListBox();
            RadioButtonFractionOptimalDirectionChangeMulti = CreateViewByTypeFractionButton();
            RadioButtonDecimalOptimalDirectionChangeMulti = CreateViewByTypeDecimalButton();
            VirtualGridMatrixMaxOptimalDirectionChangeMulti = new RadVirtualGrid();
            AttachMatrixGridEvents(VirtualGridMatrixMaxOptimalDirectionChangeMulti);
            TabControlViewByType.Items.Add(new RadTabItem
            {
                Content = CreateMatrixPanel(ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti, RadioButtonFractionOptimalDirectionChangeMulti, RadioButtonDecimalOptimalDirectionChangeMulti, VirtualGridMatrixMaxOptimalDirectionChangeMulti, null)
            });

            ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence = CreateViewByTypeListBox();
            RadioButtonFractionOptimalDirectionChangeInconsistence = CreateViewByTypeFractionButton();
            RadioButtonDecimalOptimalDirectionChangeInconsistence = CreateViewByTypeDecimalButton();
            VirtualGridMatrixMaxOptimalDirectionChangeInconsistence = new RadVirtualGrid();
            AttachMatrixGridEvents(VirtualGridMatrixMaxOptimalDirectionChangeInconsistence);
            TabControlViewByType.Items.Add(new RadTabItem
            {
                Content = CreateMatrixPanel(ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence, RadioButtonFractionOptimalDirectionChangeInconsistence, RadioButtonDecimalOptimalDirectionChangeInconsistence, VirtualGridMatrixMaxOptimalDirectionChangeInconsistence, null)
            });

            ListBoxMatricesOfViewByTypeAcceptableNoConsistent = CreateViewByTypeListBox();
            RadioButtonFractionAcceptableNoConsistent = CreateViewByTypeFractionButton();
            RadioButtonDecimalAcceptableNoConsistent = CreateViewByTypeDecimalButton();
            VirtualGridMatrixAcceptableNoConsistent = new RadVirtualGrid();
            AttachMatrixGridEvents(VirtualGridMatrixAcceptableNoConsistent);
            TabControlViewByType.Items.Add(new RadTabItem
            {
                Content = CreateMatrixPanel(ListBoxMatricesOfViewByTypeAcceptableNoConsistent, RadioButtonFractionAcceptableNoConsistent, RadioButtonDecimalAcceptableNoConsistent, VirtualGridMatrixAcceptableNoConsistent, null)
            });

            TabMain.Items.Add(new RadTabItem { Content = TabControlViewByType });

            // 禁用专家列表
            ButtonDisableExpert = new RadButton();
            ButtonDisableExpert.Click += ButtonDisableExpert_OnClick;
            ButtonRemoveFromDisableExpertList = new RadButton();
            ButtonRemoveFromDisableExpertList.Click += ButtonRemoveFromDisableExpertList_OnClick;
            ButtonClearDisableExpertList = new RadButton();
            ButtonClearDisableExpertList.Click += ButtonClearDisableExpertList_OnClick;
            ListBoxDisabledExperts = new RadListBox();

            var disabledButtonPanel = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            disabledButtonPanel.Children.Add(ButtonDisableExpert);
            disabledButtonPanel.Children.Add(ButtonRemoveFromDisableExpertList);
            disabledButtonPanel.Children.Add(ButtonClearDisableExpertList);

            var disabledPanel = new System.Windows.Controls.DockPanel();
            System.Windows.Controls.DockPanel.SetDock(disabledButtonPanel, System.Windows.Controls.Dock.Top);
            disabledPanel.Children.Add(disabledButtonPanel);
            disabledPanel.Children.Add(ListBoxDisabledExperts);

            // 底部按钮
            var buttonHelp = new RadButton();
            buttonHelp.Click += ButtonHelp_OnClick;
            var buttonOk = new RadButton();
            buttonOk.Click += ButtonOk_OnClick;
            var buttonCancel = new RadButton();
            buttonCancel.Click += ButtonCancel_OnClick;

            var bottomPanel = new System.Windows.Controls.StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            bottomPanel.Children.Add(buttonHelp);
            bottomPanel.Children.Add(buttonOk);
            bottomPanel.Children.Add(buttonCancel);

            var root = new System.Windows.Controls.DockPanel();
            System.Windows.Controls.DockPanel.SetDock(toolBar, System.Windows.Controls.Dock.Top);
            System.Windows.Controls.DockPanel.SetDock(bottomPanel, System.Windows.Controls.Dock.Bottom);
            System.Windows.Controls.DockPanel.SetDock(disabledPanel, System.Windows.Controls.Dock.Right);
            root.Children.Add(toolBar);
            root.Children.Add(bottomPanel);
            root.Children.Add(disabledPanel);
            root.Children.Add(TabMain);

            // The view model and the bindings of the lists, toggles and tab headers to it.
            DataContext = new ViewModels.WindowMatrixCheckViewModel();
            Bind(ButtonViewByExpert, ToggleButton.IsCheckedProperty, "ViewByExpert");
            Bind(ButtonViewByType, ToggleButton.IsCheckedProperty, "ViewByType");
            Bind((RadTabItem)TabMain.Items[0], System.Windows.Controls.TabItem.IsSelectedProperty, "ViewByExpert");
            Bind((RadTabItem)TabMain.Items[1], System.Windows.Controls.TabItem.IsSelectedProperty, "ViewByType");
            Bind(ButtonOnlyShowAbnormalExpert, ToggleButton.IsCheckedProperty, "OnlyShowAbnormalMatrix");
            Bind(RadioButtonFraction, ToggleButton.IsCheckedProperty, "IsFractionValueInMatrix");
            Bind(ListBoxExpertsOfViewByExpert, System.Windows.Controls.ItemsControl.ItemsSourceProperty, "ExpertsOfViewByExpert", "Text");
            Bind(ListBoxMatricesOfViewByExpert, System.Windows.Controls.ItemsControl.ItemsSourceProperty, "MatricesOfViewByExpert", "Name");
            Bind(ListBoxDisabledExperts, System.Windows.Controls.ItemsControl.ItemsSourceProperty, "DisabledExperts", "Text");
            string[] types = { "MinChangeConsistent", "MinChangeInconsistent", "OptimalDirectionChangeOne", "OptimalDirectionChangeMulti", "OptimalDirectionChangeInconsistence", "AcceptableNoConsistent" };
            string[] headers = { "MinChangeConsistence", "MinChangeInconsistence", "MaxOptimalDirectionChangeOne", "MaxOptimalDirectionChangeMulti", "MaxOptimalDirectionChangeInconsistence", "IsAcceptableNoConsistent" };
            for (int i = 0; i < types.Length; i++)
            {
                var tab = (RadTabItem)TabControlViewByType.Items[i];
                Bind(tab, HeaderedContentControl.HeaderProperty, "ViewByTypeTabHeaderString" + headers[i]);
                Bind((RadListBox)((System.Windows.Controls.DockPanel)tab.Content).Children[0], System.Windows.Controls.ItemsControl.ItemsSourceProperty, "MatricesOfViewByType" + types[i], "Name");
            }

            Content = root;
        }

        /// <summary>
        /// Binds a property of an element to the view model's property of that name, both ways; a list also shows
        /// its items by the given member.
        /// </summary>
        private static void Bind(FrameworkElement element, DependencyProperty property, string path, string displayMemberPath = null)
        {
            // TwoWay lets toggles, tab selection and radio buttons write back to the view model as
            // well as follow it.
            element.SetBinding(property, new System.Windows.Data.Binding(path) { Mode = System.Windows.Data.BindingMode.TwoWay });
            // Null means the element is not a list, and the cast throws if a non-ItemsControl is
            // given a display member.
            if (displayMemberPath != null)
                ((System.Windows.Controls.ItemsControl)element).DisplayMemberPath = displayMemberPath;
        }

        private RadListBox CreateViewByTypeListBox()
        {
            var listBox = new RadListBox();
            listBox.SelectionChanged += ListBoxMatricesOfViewByType_OnSelectionChanged;
            return listBox;
        }

        /// <summary>
        /// Only the fraction button is bound. Radio buttons sharing a parent panel without a
        /// GroupName are mutually exclusive in WPF, so checking the decimal button unchecks this
        /// one, and that writes false to IsFractionValueInMatrix.
        /// </summary>
        private RadRadioButton CreateViewByTypeFractionButton()
        {
            var button = new RadRadioButton();
            button.Checked += RadioButtonFractionViewByType_OnChecked;
            Bind(button, ToggleButton.IsCheckedProperty, "IsFractionValueInMatrix");
            return button;
        }

        private RadRadioButton CreateViewByTypeDecimalButton()
        {
            var button = new RadRadioButton();
            button.Checked += RadioButtonDecimalViewByType_OnChecked;
            return button;
        }

        /// <summary>
        /// One handler set serves every grid, and each handler receives the raising grid as its
        /// sender.
        /// </summary>
        private void AttachMatrixGridEvents(RadVirtualGrid grid)
        {
            grid.CellValueNeeded += VirtualGridMatrix_OnCellValueNeeded;
            grid.HeaderValueNeeded += VirtualGridMatrix_OnHeaderValueNeeded;
            grid.Loaded += VirtualGridMatrix_OnLoaded;
            grid.OverlayBrushesNeeded += VirtualGridMatrix_OnOverlayBrushesNeeded;
            grid.CellDecorationsNeeded += VirtualGridMatrix_OnCellDecorationsNeeded;
        }

        /// <summary>
        /// DockPanel docks children in the order they are added, and the last child fills what is
        /// left. The grid is therefore added last so it takes the centre. On view-by-type pages the
        /// expert list box is null, so those panels have three children instead of four.
        /// </summary>
        private static System.Windows.Controls.DockPanel CreateMatrixPanel(RadListBox matrixListBox, RadRadioButton fractionButton, RadRadioButton decimalButton, RadVirtualGrid grid, RadListBox expertListBox)
        {
            var formatPanel = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            formatPanel.Children.Add(fractionButton);
            formatPanel.Children.Add(decimalButton);

            var panel = new System.Windows.Controls.DockPanel();
            System.Windows.Controls.DockPanel.SetDock(matrixListBox, System.Windows.Controls.Dock.Left);
            System.Windows.Controls.DockPanel.SetDock(formatPanel, System.Windows.Controls.Dock.Top);
            panel.Children.Add(matrixListBox);
            panel.Children.Add(formatPanel);
            if (expertListBox != null)
            {
                System.Windows.Controls.DockPanel.SetDock(expertListBox, System.Windows.Controls.Dock.Right);
                panel.Children.Add(expertListBox);
            }
            panel.Children.Add(grid);
            return panel;
        }
    }
}
