/*
 * Drives a multi-page wizard that builds a survey either as an Excel file or as Wjx survey text
 * with an XML metadata file, keeping its state in a ControlFceSurveyWizardViewModel. The
 * constructor creates the view model and seeds two quick-mode level lists, and the data-context
 * handler passes it the window, data and named grid controls. wizard_Next and wizard_Previous
 * redirect each page change according to the view model's Excel/Wjx and quick/advanced flags.
 * Leaving the summary page makes the survey; if that fails, the _canChangePage flag makes
 * Wizard_OnSelectionChanging cancel that one change. Completion raises the bubbling FinishClicked
 * routed event, and the remaining handlers edit levels and criteria or open and save the produced
 * files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Documents;
using Common.DataStruct;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Wizard;
using yaanp.Controls.ViewModels;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;


namespace yaanp.Controls
{
    public partial class ControlFceSurveyWizard
    {
        /// <summary>
        /// Wrapper over FinishClickedEvent, so handlers can be attached in XAML or code through the
        /// routed event system rather than a delegate field.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> FinishClicked
        {
            add { AddHandler(FinishClickedEvent, value); }
            remove { RemoveHandler(FinishClickedEvent, value); }
        }

        /// <summary>
        /// Registered with Bubble routing, so the event travels up from this control and any
        /// ancestor, such as the hosting window, can handle it.
        /// </summary>
        public static readonly RoutedEvent FinishClickedEvent =
            EventManager.RegisterRoutedEvent("FinishClicked",
                RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>),
                typeof(ControlFceSurveyWizard));

        public void OnFinishClicked()
        {
            // The old and new values are both the placeholder 0, so handlers learn only that the
            // wizard finished and must read results from the view model.
            var newEventArgs = new RoutedPropertyChangedEventArgs<object>(0, 0, FinishClickedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Source rows for the view model, copied into a new ObservableCollection on each
        /// data-context change, so later changes to this list do not reach vm.Data.
        /// </summary>
        private List<StringStringDoubleTriple> _data;

        /// <summary>
        /// Passed to NewCriteriaOfSurvey, to the level-type dialog and to the level-settings
        /// lookup, besides being mirrored into the view model.
        /// </summary>
        private bool _withYaanp;

        public bool WithYaanp
        {
            get { return _withYaanp; }
            set
            {
                _withYaanp = value;
                // The value is forwarded only when the data context is this wizard's view model;
                // otherwise it is only stored in the field.
                if (DataContext != null && DataContext is ControlFceSurveyWizardViewModel)
                    ((ControlFceSurveyWizardViewModel) DataContext).WithYaanp = _withYaanp;
            }
        }

        private Color _themeColor;

        public Color ThemeColor
        {
            get { return _themeColor; }
            set
            {
                _themeColor = value;
                // Same forwarding rule as WithYaanp: the view model sees the colour only if it is
                // already the DataContext when the setter runs.
                if (DataContext != null && DataContext is ControlFceSurveyWizardViewModel)
                    ((ControlFceSurveyWizardViewModel) DataContext).ThemeColor = _themeColor;
            }
        }

        private Window _parentWnd;

        /// <summary>
        /// Used as the owner of dialogs and message boxes and handed to the view model as
        /// WindowMain; a null value is still stored after the warning.
        /// </summary>
        public Window ParentWnd
        {
            get { return _parentWnd; }
            set
            {
                _parentWnd = value;
                if (_parentWnd == null)
                {
                    MessageBox.Show("ParentWnd must not be null.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        public ControlFceSurveyWizard()
        {
            _data = new List<StringStringDoubleTriple>();
            // Set before any navigation so the first page change is never cancelled by
            // Wizard_OnSelectionChanging.
            _canChangePage = true;
            InitializeComponent();
            var vm = new ControlFceSurveyWizardViewModel();
            // No setter can have run yet, so the field still holds default(Color) here; a later
            // ThemeColor assignment reaches the view model through the setter.
            vm.ThemeColor = _themeColor;
            // ControlFceSurveyWizard_OnDataContextChanged reads named controls such as
            // GridViewCriteria, which exist only after InitializeComponent, so the view model is
            // assigned after it.
            DataContext = vm;

            #region 初始化快速模式中Fce内置的5种评语等级

            // The five localized level names come from application resources; a missing key yields
            // null and ToString would throw inside the constructor.
            var l1of = Application.Current.Resources["txt_Control_FceSurveyWizard_Level_Excellent"].ToString();
            var l2of = Application.Current.Resources["txt_Control_FceSurveyWizard_Level_Good"].ToString();
            var l3of = Application.Current.Resources["txt_Control_FceSurveyWizard_Level_MustBeUpgraded"].ToString();
            var l4of = Application.Current.Resources["txt_Control_FceSurveyWizard_Level_WhetherNorStop"].ToString();
            var l5of = Application.Current.Resources["txt_Control_FceSurveyWizard_Level_SlightlyName"].ToString();

            // The Wjx and Excel lists get separate FceLevel instances, so renaming or removing a
            // level in one grid leaves the other list unchanged.
            var levelsOfWjx = new ObservableCollection<FceLevel>();
            levelsOfWjx.Add(new FceLevel(l1of));
            levelsOfWjx.Add(new FceLevel(l2of));
            levelsOfWjx.Add(new FceLevel(l3of));
            levelsOfWjx.Add(new FceLevel(l4of));
            levelsOfWjx.Add(new FceLevel(l5of));
            vm.QuickLevelsOfWjx = levelsOfWjx;

            var levelsOfExcel = new ObservableCollection<FceLevel>();
            levelsOfExcel.Add(new FceLevel(l1of));
            levelsOfExcel.Add(new FceLevel(l2of));
            levelsOfExcel.Add(new FceLevel(l3of));
            levelsOfExcel.Add(new FceLevel(l4of));
            levelsOfExcel.Add(new FceLevel(l5of));
            vm.QuickLevelsOfExcel = levelsOfExcel;

            #endregion 初始化快速模式中Fce内置的5种评语等级
        }

        /// <summary>
        /// Maps the selected page index to a help document and page inside it; indexes with no
        /// case, such as 6, show no help.
        /// </summary>
        private void wizard_Help(object sender, NavigationButtonsEventArgs e)
        {
            switch (e.SelectedPageIndex)
            {
                case 0:
                    var helpKeyName0 = Application.Current.Resources["hlp_FceSurveyWizard_Welcome"].ToString();
                    // The document path is the documents folder joined to the file name by plain
                    // string concatenation, so the folder constant has to end with a separator.
                    PdfHelpWndHelper.ShowHelpWnd(ParentWnd, helpKeyName0, Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalGenFirstStep,
                        Urls.HelpPageOfFceNormalGenFirstStep);
                    break;
                case 1:
                    var helpKeyName1 = Application.Current.Resources["hlp_FceSurveyWizard_Welcome"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(ParentWnd, helpKeyName1, Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalGenSecondStep,
                        Urls.HelpPageOfFceNormalGenSecondStep);
                    break;
                case 2:
                    var helpKeyName2 = Application.Current.Resources["hlp_FceSurveyWizard_Welcome"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(ParentWnd, helpKeyName2, Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalGenThirdStep,
                        Urls.HelpPageOfFceNormalGenThirdStep);
                    break;
                case 3:
                    var helpKeyName3 = Application.Current.Resources["hlp_FceSurveyWizard_Welcome"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(ParentWnd, helpKeyName3, Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalGenThirdStep,
                        Urls.HelpPageOfFceNormalGenThirdStep);
                    break;
                case 4:
                    var helpKeyName4 = Application.Current.Resources["hlp_FceSurveyWizard_Welcome"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(ParentWnd, helpKeyName4, Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalAdvSetting,
                        Urls.HelpPageOfFceNormalAdvSetting);
                    break;
                case 5:
                    var helpKeyName5 = Application.Current.Resources["hlp_FceSurveyWizard_Welcome"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(ParentWnd, helpKeyName5, Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalSummary,
                        Urls.HelpPageOfFceNormalSummary);
                    break;
                case 7:
                    var helpKeyName6 = Application.Current.Resources["hlp_FceSurveyWizard_Welcome"].ToString();
                    PdfHelpWndHelper.ShowHelpWnd(ParentWnd, helpKeyName6, Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalWjxSettingData,
                        Urls.HelpPageOfFceNormalWjxSettingData);
                    break;
            }
        }

        private void wizard_Cancel(object sender, NavigationButtonsEventArgs e)
        {
        }

        /// <summary>
        /// Back navigation mirrors wizard_Next so the pages of the branch not taken are skipped;
        /// pages not listed keep the wizard's default target.
        /// </summary>
        private void wizard_Previous(object sender, NavigationButtonsEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.ExcelOrWjxSelect)
                {
                    e.SelectedPageIndex = SurveyGenWizardPageIndex.Welcome;
                }
                else if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.ExcelSurveyModeSelect)
                {
                    e.SelectedPageIndex = SurveyGenWizardPageIndex.ExcelOrWjxSelect;
                }
                else if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.WjxSurveyModeSelect)
                {
                    e.SelectedPageIndex = SurveyGenWizardPageIndex.ExcelOrWjxSelect;
                }
                else if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.AdvModeSettings)
                {
                    // If neither output is checked, the target is left as it was and the wizard
                    // moves to its default previous page.
                    if (vm.ExcelFceChecked)
                    {
                        e.SelectedPageIndex = SurveyGenWizardPageIndex.ExcelSurveyModeSelect;
                    }
                    else if (vm.WjxFceChecked)
                    {
                        e.SelectedPageIndex = SurveyGenWizardPageIndex.WjxSurveyModeSelect;
                    }
                }
                else if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.Summary)
                {
                    // Example: Excel chosen in quick mode (ExcelAdvModeChecked false), so Back
                    // from Summary jumps to ExcelSurveyModeSelect and skips AdvModeSettings.
                    if (vm.ExcelFceChecked)
                    {
                        e.SelectedPageIndex = vm.ExcelAdvModeChecked
                            ? SurveyGenWizardPageIndex.AdvModeSettings
                            : SurveyGenWizardPageIndex.ExcelSurveyModeSelect;
                    }
                    else if (vm.WjxFceChecked)
                    {
                        e.SelectedPageIndex = vm.WjxAdvModeChecked
                            ? SurveyGenWizardPageIndex.AdvModeSettings
                            : SurveyGenWizardPageIndex.WjxSurveyModeSelect;
                    }
                }
                else if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.ExcelFinish ||
                         Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.WjxSettingsAndCreateText)
                {
                    // Both final pages, the Excel one and the Wjx one, lead back to the same
                    // Summary page.
                    e.SelectedPageIndex = SurveyGenWizardPageIndex.Summary;
                }
            }
        }

        private void wizard_Next(object sender, NavigationButtonsEventArgs e)
        {
            // The forward counterpart of wizard_Previous: the chosen output and mode decide which
            // page follows. Pages not listed here keep the default target.
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.ExcelOrWjxSelect)
                {
                    // Excel is tested first, so if both flags were set the Excel branch would win,
                    // here and on the Summary page.
                    if (vm.ExcelFceChecked)
                    {
                        e.SelectedPageIndex = SurveyGenWizardPageIndex.ExcelSurveyModeSelect;
                    }
                    else if (vm.WjxFceChecked)
                    {
                        e.SelectedPageIndex = SurveyGenWizardPageIndex.WjxSurveyModeSelect;
                    }
                }
                else if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.ExcelSurveyModeSelect)
                {
                    // Example: quick mode (ExcelAdvModeChecked false) goes straight to Summary;
                    // advanced mode goes to AdvModeSettings first.
                    e.SelectedPageIndex = vm.ExcelAdvModeChecked
                        ? SurveyGenWizardPageIndex.AdvModeSettings
                        : SurveyGenWizardPageIndex.Summary;
                }
                else if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.WjxSurveyModeSelect)
                {
                    e.SelectedPageIndex = vm.WjxAdvModeChecked
                        ? SurveyGenWizardPageIndex.AdvModeSettings
                        : SurveyGenWizardPageIndex.Summary;
                }
                else if (Wizard.SelectedPageIndex == SurveyGenWizardPageIndex.Summary)
                {
                    if (vm.ExcelFceChecked)
                    {
                        // The target is set before the survey is made; if making it fails, the
                        // false result cancels the change through Wizard_OnSelectionChanging.
                        e.SelectedPageIndex = SurveyGenWizardPageIndex.ExcelFinish;
                        // The finish page opens the survey file, so it is written here.
                        _canChangePage = MakeSurveyOrKeepPage(_parentWnd, vm.WriteExcelSurvey);
                    }
                    else if (vm.WjxFceChecked)
                    {
                        e.SelectedPageIndex = SurveyGenWizardPageIndex.WjxSettingsAndCreateText;
                        // The page shows the survey text and saves the metadata, so both are made here.
                        _canChangePage = MakeSurveyOrKeepPage(_parentWnd, vm.CreateWjxSurveyText);
                    }
                }
                // Checked after the branches above so it also covers targets they chose; each
                // forward arrival on AdvModeSettings replaces CriteriaOfSurvey with a newly built
                // collection, discarding earlier per-criterion edits.
                if (e.SelectedPageIndex == SurveyGenWizardPageIndex.AdvModeSettings)
                {
                    vm.CriteriaOfSurvey = ControlFceSurveyWizardViewModel.NewCriteriaOfSurvey(vm.Data, ListBoxFceLevelTypes, _withYaanp);
                }
            }
        }

        /// <summary>
        /// Makes the survey's output before its last page shows (this wizard and WindowsFceSurveyWizard); a failure is
        /// shown over the owner and gives false, which keeps the page.
        /// </summary>
        internal static bool MakeSurveyOrKeepPage(Window owner, Action makeSurvey)
        {
            try
            {
                // Any exception from the delegate is caught, including failures deep in the view
                // model, and only its Message is shown to the user.
                makeSurvey();
                return true;
            }
            catch (Exception ex)
            {
                var text = Application.Current.Resources["txt_Common_ErrorTitle"].ToString();
                MessageBox.Show(owner, ex.Message, text, MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
        }

        private void ButtonModifyFceLevelTypes_OnClick(object sender, RoutedEventArgs e)
        {
            ModifyFceLevelTypes(_parentWnd, _withYaanp, ListBoxFceLevelTypes);
        }

        /// <summary>
        /// The level types are edited in their own dialog (this wizard and WindowsFceSurveyWizard); the list is then
        /// read back from the stored settings, so that a double-click assigns an edited type.
        /// </summary>
        internal static void ModifyFceLevelTypes(Window owner, bool withYaanp, RadListBox listBox)
        {
            // ShowDialog blocks until the dialog closes; its result is ignored, so the list is
            // reloaded whether or not anything was saved.
            var dialog = new WindowModifyFceLevelType(withYaanp) { Owner = owner };
            dialog.ShowDialog();
            var levelTypes = yaanp.Helper.FceLvlsTypeHelper.GetFceLevelSettings(withYaanp);
            // Sorted by Index ascending; that Index is the value the double-click handler writes
            // into each selected criterion.
            levelTypes.Sort((x, y) => x.Index.CompareTo(y.Index));
            listBox.ItemsSource = levelTypes;
        }

        /// <summary>
        /// One-shot veto set by wizard_Next: false means the next page change must be cancelled.
        /// </summary>
        private bool _canChangePage;

        private void wizard_Completed(object sender, WizardCompletedEventArgs e)
        {
            OnFinishClicked();
        }

        private void Wizard_OnSelectionChanging(object sender, SelectedPageChangingEventArgs e)
        {
            // The flag is reset before cancelling, so one failure blocks only one change and the
            // user's next attempt can proceed.
            if (!_canChangePage)
            {
                _canChangePage = true;
                e.Cancel = true;
            }
        }

        private void GridViewWjxQuickLevels_OnCellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
        }

        /// <summary>
        /// New levels all get the same localized default name; duplicates are not checked.
        /// </summary>
        private void WjxToolbarAddLevel_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                var newLevelName = Application.Current.Resources["txt_Control_FceSurveyWizard_NewLevelName"].ToString();
                vm.QuickLevelsOfWjx.Add(new FceLevel(newLevelName));
            }
        }

        private void WjxToolbarRemoveLevel_OnClick(object sender, RoutedEventArgs e)
        {
            // At least one level must remain; this count check runs before the selection check, so
            // with a single row the error shows even when nothing is selected.
            if (GridViewWjxQuickLevels.Items.Count <= 1)
            {
                var msgTitle = Application.Current.Resources["txt_Common_ErrorTitle"].ToString();
                var msgText = Application.Current.Resources["txt_Control_FceSurveyWizard_LevelCannotBeZero"].ToString();
                MessageBox.Show(_parentWnd, msgText, msgTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                // With no selected row, or a selection that is not an FceLevel, nothing is removed
                // and no message appears.
                if (GridViewWjxQuickLevels.SelectedItem is FceLevel curSelectedItem)
                {
                    vm.QuickLevelsOfWjx.Remove(curSelectedItem);
                }
            }
        }

        private void ExcelToolbarAddLevel_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                var newLevelName = Application.Current.Resources["txt_Control_FceSurveyWizard_NewLevelName"].ToString();
                vm.QuickLevelsOfExcel.Add(new FceLevel(newLevelName));
            }
        }

        private void ExcelToolbarRemoveLevel_OnClick(object sender, RoutedEventArgs e)
        {
            if (GridViewExcelQuickLevels.Items.Count <= 1)
            {
                var msgTitle = Application.Current.Resources["txt_Common_ErrorTitle"].ToString();
                var msgText = Application.Current.Resources["txt_Control_FceSurveyWizard_LevelCannotBeZero"].ToString();
                MessageBox.Show(_parentWnd, msgText, msgTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                if (GridViewExcelQuickLevels.SelectedItem is FceLevel curSelectedItem)
                {
                    vm.QuickLevelsOfExcel.Remove(curSelectedItem);
                }
            }
        }

        private void GridViewExcelQuickLevels_OnCellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
        }

        /// <summary>
        /// Advanced mode widens column 0 to all 366 pixels and collapses column 1; otherwise the
        /// same 366 pixels are split as 200 plus 166.
        /// </summary>
        private void RbExcelAdvMode_OnClick(object sender, RoutedEventArgs e)
        {
            if (RbExcelAdvMode.IsChecked == true)
            {
                GridExcelFceInfos.ColumnDefinitions[0].Width = new GridLength(366, GridUnitType.Pixel);
                GridExcelFceInfos.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            }
            else
            {
                GridExcelFceInfos.ColumnDefinitions[0].Width = new GridLength(200, GridUnitType.Pixel);
                GridExcelFceInfos.ColumnDefinitions[1].Width = new GridLength(166, GridUnitType.Pixel);
            }
        }

        private void RbExcelQuickMode_OnClick(object sender, RoutedEventArgs e)
        {
            // Mirror of RbExcelAdvMode_OnClick: an unchecked quick-mode button gives the advanced
            // layout, a checked one the split layout.
            if (RbExcelQuickMode.IsChecked == false)
            {
                GridExcelFceInfos.ColumnDefinitions[0].Width = new GridLength(366, GridUnitType.Pixel);
                GridExcelFceInfos.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            }
            else
            {
                GridExcelFceInfos.ColumnDefinitions[0].Width = new GridLength(200, GridUnitType.Pixel);
                GridExcelFceInfos.ColumnDefinitions[1].Width = new GridLength(166, GridUnitType.Pixel);
            }
        }

        private void ExcelFceSurveyLocationBrowserButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                var fileName = Application.Current.Resources["txt_Control_FceSurveyWizard_ExcelSurveyDefaultFilename"].ToString();
                var curLevelIndexString = Application.Current.Resources["txt_Control_FceSurveyWizard_Level"].ToString();
                // Filter format is "label|pattern", so the dialog shows only .xlsx files under the
                // localized label.
                var filter = curLevelIndexString + @"|*.xlsx";
                var title = Application.Current.Resources["txt_Control_FceSurveyWizard_ExcelFileDialogTitle"].ToString();
                var dialog = new Microsoft.Win32.SaveFileDialog {Filter = filter, FileName = fileName, Title = title};
                var diaResult = dialog.ShowDialog(_parentWnd);
                // ShowDialog returns bool?, so only an explicit true counts as confirmation;
                // cancelling leaves the previous file name unchanged.
                if (diaResult == true && dialog.FileName != null)
                {
                    // Only the path is recorded here; the workbook is written later by
                    // WriteExcelSurvey when leaving the summary page.
                    vm.ExcelSurveyFilename = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Marks each selected criterion as not objective, then rebuilds CriteriaOfSurvey from
        /// every grid row so the bound view receives a new collection.
        /// </summary>
        private void ButtonSubjection_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                if (GridViewFceLevelCustom != null && GridViewFceLevelCustom.SelectedItems != null &&
                    GridViewFceLevelCustom.SelectedItems.Count > 0)
                {
                    foreach (var selectedItem in GridViewFceLevelCustom.SelectedItems)
                    {
                        // Selected items that are not CriterionOfFceSurvey are skipped here, but
                        // the hard cast below throws if any grid row is of another type.
                        if (selectedItem is CriterionOfFceSurvey aItem)
                        {
                            aItem.IsObjective = false;
                        }
                    }
                    var newCriterions = new List<CriterionOfFceSurvey>();
                    foreach (var dataItem in GridViewFceLevelCustom.Items)
                    {
                        newCriterions.Add((CriterionOfFceSurvey) dataItem);
                    }
                    UIServices.SetBusyState();
                    // A new collection is assigned rather than the old one being changed in place,
                    // so bindings on CriteriaOfSurvey are refreshed.
                    vm.CriteriaOfSurvey = new ObservableCollection<CriterionOfFceSurvey>(newCriterions);
                    //Handle of 人工更改其他属性操作成功提示
                    var t1 = Application.Current.Resources["txt_Common_SucceedTitle"].ToString();
                    var t2 = Application.Current.Resources["txt_Control_FceSurveyWizard_SubjectionOperationDone"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(t1, t2, 3000);
                }
            }
        }

        /// <summary>
        /// Same flow as ButtonSubjection_OnClick, except that the selected criteria get IsObjective
        /// set to true.
        /// </summary>
        private void ButtonObjective_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                if (GridViewFceLevelCustom != null && GridViewFceLevelCustom.SelectedItems != null &&
                    GridViewFceLevelCustom.SelectedItems.Count > 0)
                {
                    foreach (var selectedItem in GridViewFceLevelCustom.SelectedItems)
                    {
                        if (selectedItem is CriterionOfFceSurvey aItem)
                        {
                            aItem.IsObjective = true;
                        }
                    }
                    var newCriterions = new List<CriterionOfFceSurvey>();
                    foreach (var dataItem in GridViewFceLevelCustom.Items)
                    {
                        newCriterions.Add((CriterionOfFceSurvey) dataItem);
                    }
                    UIServices.SetBusyState();
                    vm.CriteriaOfSurvey = new ObservableCollection<CriterionOfFceSurvey>(newCriterions);
                    //Handle of 人工更改了若干条的属性操作成功提示
                    var t1 = Application.Current.Resources["txt_Common_SucceedTitle"].ToString();
                    var t2 = Application.Current.Resources["txt_Control_FceSurveyWizard_ObjectiveOperationDone"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(t1, t2, 3000);
                }
            }
        }

        /// <summary>
        /// Needs both a criterion selection in the grid and a level type selected in the list; the
        /// type's Index is written into every selected criterion.
        /// </summary>
        private void ListBoxFceLevelTypes_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                if (GridViewFceLevelCustom != null && GridViewFceLevelCustom.SelectedItems != null &&
                    GridViewFceLevelCustom.SelectedItems.Count > 0 &&
                    ListBoxFceLevelTypes.SelectedItem is AFceLevel curSelectedItem)
                {
                    foreach (var selectedItem in GridViewFceLevelCustom.SelectedItems)
                    {
                        if (selectedItem is CriterionOfFceSurvey aItem)
                        {
                            // Only the index is stored, so the criterion points to a position in
                            // the level-type list sorted by ModifyFceLevelTypes.
                            aItem.LevelTypeIndexOfInLevelList = curSelectedItem.Index;
                        }
                    }
                    var newCriterions = new List<CriterionOfFceSurvey>();
                    foreach (var dataItem in GridViewFceLevelCustom.Items)
                    {
                        newCriterions.Add((CriterionOfFceSurvey) dataItem);
                    }
                    UIServices.SetBusyState();
                    vm.CriteriaOfSurvey = new ObservableCollection<CriterionOfFceSurvey>(newCriterions);
                    //Handle of 人工更改了若干条的属性操作成功提示
                    var t1 = Application.Current.Resources["txt_Common_SucceedTitle"].ToString();
                    var t2 = Application.Current.Resources["txt_Control_FceSurveyWizard_FceTypeChangeOperationDone"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(t1, t2, 3000);
                }
            }
        }

        private void ControlFceSurveyWizard_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A hard cast: a DataContext of another type throws InvalidCastException, and a null
            // one throws NullReferenceException on the next line.
            var vm = (ControlFceSurveyWizardViewModel) DataContext;
            // The view model is given direct references to the date picker, the grids and the list
            // box, so it can read and drive these controls itself.
            vm.DatePickerCustomDate = DatePickerCustomDate;
            vm.WindowMain = _parentWnd;
            // A copy of _data is made, so the view model owns its own collection.
            vm.Data = new ObservableCollection<StringStringDoubleTriple>(_data);
            vm.GridViewCriteria = GridViewCriteria;
            vm.GridViewFceLevelCustom = GridViewFceLevelCustom;
            vm.ListBoxFceLevelTypes = ListBoxFceLevelTypes;
        }

        private void ButtonOpenFceSurveyExcelFile_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                try
                {
                    // Process.Start with a file path opens the file in its associated program; an
                    // empty path or a missing file ends in the catch block.
                    Process.Start(vm.ExcelSurveyFilename);
                }
                catch (Exception)
                {
                    var title = Application.Current.Resources["text132"].ToString();
                    var text = Application.Current.Resources["txt_Common_ErrorTitle"].ToString();
                    MessageBox.Show(_parentWnd, title, text,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void ButtonOpenFceSurveyExcelFolder_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                try
                {
                    // Example: "C:\out\survey.xlsx" has its last backslash at index 6, giving
                    // folder "C:\out"; a path with no backslash gives -1, and Substring throws
                    // into the catch block.
                    var lastBackslashIndex = vm.ExcelSurveyFilename.LastIndexOf(@"\");
                    var excelSurveyFileFolderPath = vm.ExcelSurveyFilename.Substring(0, lastBackslashIndex);
                    Process.Start(excelSurveyFileFolderPath);
                }
                catch (Exception)
                {
                    var title = Application.Current.Resources["text134"].ToString();
                    var text = Application.Current.Resources["txt_Common_ErrorTitle"].ToString();
                    MessageBox.Show(_parentWnd, title, text,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void ButtonOpenWjxMetaDataFolder_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                try
                {
                    // Same folder extraction as for the Excel file, applied to the last saved
                    // metadata path.
                    var lastBackslashIndex = vm.WjxMetaDataFilename.LastIndexOf(@"\");
                    var wjxMetaDataFileFolderPath = vm.WjxMetaDataFilename.Substring(0, lastBackslashIndex);
                    Process.Start(wjxMetaDataFileFolderPath);
                }
                catch (Exception)
                {
                    var title = Application.Current.Resources["text134"].ToString();
                    var text = Application.Current.Resources["txt_Common_ErrorTitle"].ToString();
                    MessageBox.Show(_parentWnd, title, text,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Saves the metadata text shown on the Wjx page to a file chosen by the user, after
        /// checking that it parses as XML.
        /// </summary>
        private void ButtonWjxMetaDataSaveAs_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                var fileName =
                    Application.Current.Resources["txt_Control_FceSurveyWizard_WjxMetaDataDefaultFilename"].ToString();
                var filter =
                    $@"{Application.Current.Resources["txt_Control_FceSurveyWizard_FileFilter"].ToString()}|*{Const.WjxMetaDataExtName}";
                var title =
                    Application.Current.Resources["txt_Control_FceSurveyWizard_FileDialogTitle"].ToString();
                var dialog = new Microsoft.Win32.SaveFileDialog {Filter = filter, FileName = fileName, Title = title};
                var diaResult = dialog.ShowDialog(_parentWnd);
                if (diaResult == true && dialog.FileName != null)
                {
                    try
                    {
                        // A null XmlResolver keeps LoadXml from fetching external resources named
                        // in the text.
                        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument {XmlResolver = null};
                        // Parsing comes before saving, so text that is not well-formed XML throws
                        // and no file is written.
                        xmlDoc.LoadXml(vm.WjxMetaDataText);
                        xmlDoc.Save(dialog.FileName);
                        // Recorded only after a successful save, so
                        // ButtonOpenWjxMetaDataFolder_OnClick opens the folder of the file
                        // actually written.
                        vm.WjxMetaDataFilename = dialog.FileName;
                        var t1 = Application.Current.Resources["txt_Common_SucceedTitle"].ToString();
                        var t2 = Application.Current.Resources["txt_Control_FceSurveyWizard_WjxMetaDataFileSaveSucceed"].ToString();
                        UiUtilities.UiUtilities.ShowDesktopAlert(t1, t2 + "\r\n" + dialog.FileName, 5000);
                    }
                    catch (Exception ex)
                    {
                        var msgT1 = Application.Current.Resources["txt_Control_FceSurveyWizard_WjxMetaDataFileSaveFail"].ToString();
                        var msgReason = Application.Current.Resources["txt_Control_FceSurveyWizard_WjxMetaDataFileSaveFailReason"].ToString();
                        var msgT2 = Application.Current.Resources["txt_Common_ErrorTitle"].ToString();
                        // The message joins the failure text, the localized reason and the
                        // exception message on separate lines.
                        MessageBox.Show(_parentWnd, msgT1 + "\r\n" + msgReason + "\r\n" + ex.Message, msgT2, MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                    }
                }
            }
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The hyperlink's absolute URI is handed to the shell, which opens it in the default
            // handler.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marking the event handled stops the hosting frame from also trying to navigate to
            // the link.
            e.Handled = true;
        }

        private void WjxCopyToClipboard()
        {
            if (DataContext is ControlFceSurveyWizardViewModel vm)
            {
                try
                {
                    var str = vm.WjxSurveyCreateText;
                    // Clipboard.SetText throws on null text, and also when the clipboard is busy;
                    // both cases end in the catch block.
                    Clipboard.SetText(str);
                    var t1 = Application.Current.Resources["txt_Common_SucceedTitle"].ToString();
                    var t2 = Application.Current.Resources["text139"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(t1, t2, 10000);
                }
                catch (Exception)
                {
                    // A copy failure is shown only as a desktop alert, not as a modal message box.
                    var t1 = Application.Current.Resources["txt_Common_SucceedTitle"].ToString();
                    var t2 = Application.Current.Resources["txt_Control_FceSurveyWizard_WjxCopyToClipboardFail"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(t1, t2, 5000);
                }
            }
        }
    }
}
