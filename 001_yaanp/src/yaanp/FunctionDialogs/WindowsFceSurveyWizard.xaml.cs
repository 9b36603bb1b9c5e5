/*
 * Code-behind for a multi-page wizard window that builds a survey setup through one of two routes,
 * an Excel survey sheet (the RbExcel branch) or a Wjx questionnaire. The constructor stores the
 * caller's data and optional model objects, creates the view model, and seeds it with two separate
 * lists of five default rating levels. When DataContext is set, the window hands the view model
 * its data list and references to itself and to several controls. The toolbar and grid handlers
 * edit the level lists and the criteria in that view model. The navigation handlers send Previous
 * back past skipped pages and can veto a page change through the _canChangePage flag. The
 * remaining handlers show per-page help, pick save paths, and open, copy or save the generated
 * files and text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using AnpLib;
using AnpLib.Common;
using AnpLib.DataStructure;
using JudgementMatrix = AnpLib.JudgementMatrix;
using Common.DataStruct;
using Common.Utilities;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Wizard;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Helper;
using yaanp.Properties;
using UserControl = System.Windows.Controls.UserControl;
using Application = System.Windows.Application;

namespace yaanp.FunctionDialogs
{
    public partial class WindowsFceSurveyWizard
    {
        /// <summary>
        /// Survey sample data from the caller; it is handed to the view model as ctx.Data when the
        /// DataContext is set.
        /// </summary>
        private List<StringStringDoubleTriple> _data;
        private Color _themeColor;
        /// <summary>
        /// One-shot gate read by Wizard_OnSelectionChanging: when false, it cancels exactly one
        /// page change and then resets itself to true.
        /// </summary>
        private bool _canChangePage = true;

        /// <summary>
        /// Only a starting value; the constructor always overwrites it with prjType.
        /// </summary>
        private ProjectType _prjType = ProjectType.Ahp;
        private YaanpDiagram _diagramAhp;
        private AnpModel _anpModel;
        private List<JudgementMatrix.JudgementMatrix4Calc> _matrices;
        private List<AhpResultItem> _finalResults;

        /// <summary>
        /// Every model argument after prjType is optional and stays null unless the caller passes
        /// it. The constructor stores all of them before building the view model.
        /// </summary>
        public WindowsFceSurveyWizard(List<StringStringDoubleTriple> data, Color themeColor, ProjectType prjType,
            YaanpDiagram diagramAhp = null, AnpModel anpModel = null,
            List<JudgementMatrix.JudgementMatrix4Calc> matrices = null, List<AhpResultItem> finalResults = null
        )
        {
            InitializeComponent();
            _data = data;
            _themeColor = themeColor;
            _prjType = prjType;

            _diagramAhp = diagramAhp;
            _anpModel = anpModel;

            _matrices = matrices;
            _finalResults = finalResults;

            // The fields above are assigned before DataContext is set here, so the
            // DataContextChanged handler already sees the caller's _data and never a null list.
            var ctx = new WindowFceSurveyWizardViewModel();
            ctx.ThemeColor = _themeColor;
            DataContext = ctx;

            // The resource indexer returns null for a missing key, so a missing level label throws
            // a NullReferenceException from ToString and the window fails to construct.
            var strFceLevel1 = Application.Current.Resources["Str.FceLevel.1"].ToString();
            var strFceLevel2 = Application.Current.Resources["Str.FceLevel.2"].ToString();
            var strFceLevel3 = Application.Current.Resources["Str.FceLevel.3"].ToString();
            var strFceLevel4 = Application.Current.Resources["Str.FceLevel.4"].ToString();
            var strFceLevel5 = Application.Current.Resources["Str.FceLevel.5"].ToString();


            // The Wjx and Excel routes each get their own collection of separate FceLevel objects.
            // Adding, removing or renaming a level in one route therefore leaves the other route's
            // five default levels unchanged.
            var qwj = new ObservableCollection<FceLevel>();
            qwj.Add(new FceLevel(strFceLevel1));
            qwj.Add(new FceLevel(strFceLevel2));
            qwj.Add(new FceLevel(strFceLevel3));
            qwj.Add(new FceLevel(strFceLevel4));
            qwj.Add(new FceLevel(strFceLevel5));
            ctx.QuickLevelsOfWjx = qwj;

            var qez = new ObservableCollection<FceLevel>();
            qez.Add(new FceLevel(strFceLevel1));
            qez.Add(new FceLevel(strFceLevel2));
            qez.Add(new FceLevel(strFceLevel3));
            qez.Add(new FceLevel(strFceLevel4));
            qez.Add(new FceLevel(strFceLevel5));
            ctx.QuickLevelsOfExcel = qez;
        }

        /// <summary>
        /// 帮助按钮
        /// </summary>
        private void wizard_Help(object sender, NavigationButtonsEventArgs e)
        {
            // Help is chosen by the page being left, as reported in the event args; an index
            // outside 0 to 4 shows no help at all.
            switch (e.SelectedPageIndex)
            {
                case 0: //欢迎界面
                    {
                        var strHelpText = Application.Current.Resources["Str.FceWizard.Welcome.InfoFilename"].ToString();
                        PdfHelpWndHelper.ShowHelpWnd(this, strHelpText,
                            Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalWelcome, page: Urls.HelpPageOfFceNormalWelcome);
                    }
                    break;
                case 1: //选择模式界面
                    {
                        var strHelpText = Application.Current.Resources["Str.FceWizard.SelectModeStep.InfoFilename"].ToString();
                        PdfHelpWndHelper.ShowHelpWnd(this, strHelpText, 
                            Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalGenSecondStep, page: Urls.HelpPageOfFceNormalGenSecondStep);
                    }
                    break;
                case 2: //问卷格式设置

                    // Page 2 is shared by both routes, so the radio button picks the help. In the
                    // Wjx branch, quick and advanced mode open the same PDF page and differ only
                    // in the title text passed.
                    if (RbExcel.IsChecked == true) //问卷调查数据生成模式向导
                    {
                        var strHelpText = Application.Current.Resources["Str.FceWizard.FceExcelSettingInfoFilename"].ToString();
                        PdfHelpWndHelper.ShowHelpWnd(this, strHelpText, 
                            Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalGenThirdStep, page: Urls.HelpPageOfFceNormalGenThirdStep);
                    }
                    else //问卷星数据导入
                    {
                        var strQuickModeHelp = Application.Current.Resources["Str.FceWizard.FceWjxQuickSetting.InfoFilename"].ToString();
                        var strAdvModeHelp = Application.Current.Resources["Str.FceWizard.FceWjxAdvSetting.InfoFilename"].ToString();

                        var strHelpText = RbWjxQuickMode.IsChecked == true ? strQuickModeHelp : strAdvModeHelp;
                        PdfHelpWndHelper.ShowHelpWnd(this, strHelpText, 
                            Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalWjxSettingData, page: Urls.HelpPageOfFceNormalWjxSettingData);
                    }
                    break;
                case 3: //问卷评价指标设置
                    {
                        var strHelpText = Application.Current.Resources["Str.FceWizard.FceAdvSetting.InfoFilename"].ToString();
                        PdfHelpWndHelper.ShowHelpWnd(this, strHelpText, 
                            Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalAdvSetting, page: Urls.HelpPageOfFceNormalAdvSetting);
                    }
                    break;
                case 4: //问卷调查生成向导 问卷生成预览界面
                    {
                        var strHelpText = Application.Current.Resources["Str.FceWizard.FceSummaryPageInfoFilename"]
                            .ToString();
                        PdfHelpWndHelper.ShowHelpWnd(this, strHelpText, 
                            Const.DocumentsFolderPath + Urls.HelpFilenameOfFceNormalSummary, page: Urls.HelpPageOfFceNormalSummary);
                    }
                    break;
            }

        }

        private void wizard_Cancel(object sender, NavigationButtonsEventArgs e)
        {
        }

        /// <summary>
        /// Overrides the wizard's default back target so that Previous returns to the page actually
        /// visited, because the Excel and Wjx routes each skip pages the other uses.
        /// </summary>
        private void wizard_Previous(object sender, NavigationButtonsEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel ctx)
            {
                switch (Wizard.SelectedPageIndex)
                {
                    // Pages 1 and 2 are alternative format pages for the two routes, so both step
                    // straight back to the welcome page.
                    case 1://答题情况表格式界面
                        e.SelectedPageIndex = 0;
                        break;
                    case 2://设置问卷星格式界面
                        e.SelectedPageIndex = 0;
                        break;
                    case 3: //设置 评议指标界面
                        // If neither route is checked, e.SelectedPageIndex is left as the wizard
                        // set it.
                        if (ctx.ExcelFceChecked)
                        {
                            e.SelectedPageIndex = 1;
                        }
                        else if (ctx.WjxFceChecked)
                        {
                            e.SelectedPageIndex = 2;
                        }

                        break;
                    case 4: //问卷生成预览界面
                        if (ctx.ExcelFceChecked)
                        {
                            // Example: on page 4 with the Excel route in quick mode, Previous goes
                            // to 1, skipping criteria page 3; in advanced mode it goes to 3.
                            e.SelectedPageIndex = ctx.ExcelAdvModeChecked ? 3 : 1;
                        }
                        else if (ctx.WjxFceChecked)
                        {
                            // The Wjx route uses the same rule, except that its format page is 2
                            // instead of 1.
                            e.SelectedPageIndex = ctx.WjxAdvModeChecked ? 3 : 2;
                        }

                        break;
                    // Pages past the preview both step back to the preview page 4.
                    case 5:
                    case 6:
                        e.SelectedPageIndex = 4;
                        break;
                    default: break;
                }
            }
        }

        private void wizard_Completed(object sender, WizardCompletedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 向导点击 下一步/完成后，请求向导界面切换之前，执行需要的检测性工作
        /// </summary>
        private void Wizard_OnSelectionChanging(object sender, SelectedPageChangingEventArgs e)
        {
            /**
             * 由于 上个界面，可能由于控件数据验证异常而提示，并且 取消向导界面切换，
             * 那么 就也需要 取消这里的向导界面切换。
             */
            if (!_canChangePage)
            {
                // Resetting before cancelling means a blocked attempt consumes the flag, and the
                // user's next Next/Finish proceeds unless something clears it again.
                _canChangePage = true;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 问卷星模式下 问卷设置界面 用到的数据网格 修改层次类型名字 的 编辑结束后的响应事件
        /// </summary>
        private void GridViewWjxQuickLevels_OnCellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
        }

        /// <summary>
        /// 问卷星模式，添加层次等级
        /// </summary>
        private void WjxToolbarAddLevel_OnClick(object sender, RoutedEventArgs e)
        {
            // New levels get the generic "add" label as their name; the user renames them in the
            // grid.
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                string strNewLevelTypeName = Application.Current.Resources["Str.Add"].ToString();
                context.QuickLevelsOfWjx.Add(new FceLevel(strNewLevelTypeName));
            }
        }

        /// <summary>
        /// 问卷星模式，移除层次等级
        /// </summary>
        private void WjxToolbarRemoveLevel_OnClick(object sender, RoutedEventArgs e)
        {
            // The count comes from the grid, not the collection, and the route always keeps at
            // least one level. With one row left, the error box is shown and nothing is removed.
            if(GridViewWjxQuickLevels.Items.Count <= 1)
            {
                string strMsg = Application.Current.Resources["Str.FceWizard.QuickSetting.Level.Last1.Msg"].ToString();
                string strCaption = Application.Current.Resources["Str.FceWizard.Tips"].ToString();
                MessageBox.Show(this, strMsg, strCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                // If no row is selected, the click silently does nothing.
                if (GridViewWjxQuickLevels.SelectedItem is FceLevel fLevel)
                {
                    context.QuickLevelsOfWjx.Remove(fLevel);
                }
            }
        }

        /// <summary>
        /// 问卷模式，添加层次等级
        /// </summary>
        private void ExcelToolbarAddLevel_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                string strNewLevelTypeName = Application.Current.Resources["Str.Add"].ToString();
                // Same as the Wjx add handler, but it targets the Excel route's separate level
                // list.
                context.QuickLevelsOfExcel.Add(new FceLevel(strNewLevelTypeName));
            }
        }

        /// <summary>
        /// 问卷模式，移除层次等级
        /// </summary>
        private void ExcelToolbarRemoveLevel_OnClick(object sender, RoutedEventArgs e)
        {
            // Same one-level minimum as the Wjx remove handler, checked on the Excel grid.
            if (GridViewExcelQuickLevels.Items.Count <= 1)
            {
                string strMsg = Application.Current.Resources["Str.FceWizard.QuickSetting.Level.Last1.Msg"].ToString();
                string strCaption = Application.Current.Resources["Str.FceWizard.Tips"].ToString();
                MessageBox.Show(this, strMsg, strCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                if (GridViewExcelQuickLevels.SelectedItem is FceLevel fLevel)
                {
                    context.QuickLevelsOfExcel.Remove(fLevel);
                }
            }
        }

        /// <summary>
        /// 问卷模式下 问卷设置界面 用到的数据网格 修改层次类型名字 的 编辑结束后的响应事件
        /// </summary>
        private void GridViewExcelQuickLevels_OnCellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
        }

        private void RbExcelAdvMode_OnClick(object sender, RoutedEventArgs e)
        {
            var b = RbExcelAdvMode.IsChecked;
            if(b == true)
            {
                // Both layouts keep a total width of 366 pixels: advanced mode gives it all to the
                // first column and collapses the second, while the other layout splits it 200/166.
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
            // Mirror of the advanced-mode handler: quick mode unchecked gives the 366/0 layout and
            // checked gives 200/166, so both radio buttons produce the same layout for the same
            // mode.
            var b = RbExcelQuickMode.IsChecked;
            if(b == false)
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

        /// <summary>
        /// 问卷调查数据表保存位置
        /// </summary>
        private void ExcelFceSurveyLocationBrowserButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                var strFilename = Application.Current.Resources["Str.FceWizard.ExcelSurvey.DefaultFilename"].ToString();
                var strFilter = $"{Application.Current.Resources["Str.用户数据文件"].ToString()}(*.xlsx)|*.xlsx";

                // Only a destination path is chosen here; no file is written by this handler.
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = $"{strFilter}";
                sfd.FileName = strFilename;
                sfd.Title = Application.Current.Resources["Str.Save2"].ToString();

                var b = sfd.ShowDialog(this);
                // ShowDialog returns a nullable bool, and only true counts as confirmation; on
                // cancel, the previous ExcelSurveyFilename is kept.
                if (b == true && sfd.FileName != null)
                {
                    context.ExcelSurveyFilename = sfd.FileName;
                }
            }
        }

        private void ButtonSubjection_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                // With no criteria selected, the handler returns before changing anything or
                // showing an alert.
                if (GridViewFceLevelCustom?.SelectedItems == null || GridViewFceLevelCustom.SelectedItems.Count <= 0)
                    return;

                foreach (var item in GridViewFceLevelCustom.SelectedItems)
                {
                    if (item is CriterionOfFceSurvey critFce)
                    {
                        // Marks every selected criterion as not objective; rows that are not
                        // CriterionOfFceSurvey are ignored.
                        critFce.IsObjective = false;
                    }
                }

                // All criteria are collected from the grid, not just the selected ones, so the
                // rebuilt list keeps every row in the grid's Items order.
                var lstTmpObjective = new List<CriterionOfFceSurvey>();

                foreach (var t in GridViewFceLevelCustom.Items)
                {
                    if (t is CriterionOfFceSurvey critFce)
                    {
                        lstTmpObjective.Add(critFce);
                    }
                }

                UIServices.SetBusyState();
                // CriteriaOfSurvey is replaced with a new collection instead of being edited in
                // place, so the view model holds a different instance holding the same edited
                // objects.
                context.CriteriaOfSurvey = new ObservableCollection<CriterionOfFceSurvey>(lstTmpObjective);

                var strMsg = Application.Current.Resources["Str.Prompt"].ToString();
                var strCaption = Application.Current.Resources["Str.FceWizard.SetCriteria.SetSubjection.Msg"].ToString();
                UiUtilities.UiUtilities.ShowDesktopAlert(strMsg, strCaption, 3000);
            }
        }

        private void ButtonObjective_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                if (GridViewFceLevelCustom?.SelectedItems == null || GridViewFceLevelCustom.SelectedItems.Count <= 0)
                    return;

                foreach (var item in GridViewFceLevelCustom.SelectedItems)
                {
                    if (item is CriterionOfFceSurvey critFce)
                    {
                        // Same as the subjective handler but sets IsObjective to true; the list
                        // rebuild and alert that follow are the same.
                        critFce.IsObjective = true;
                    }
                }

                var lstTmpObjective = new List<CriterionOfFceSurvey>();

                foreach (var t in GridViewFceLevelCustom.Items)
                {
                    if (t is CriterionOfFceSurvey critFce)
                    {
                        lstTmpObjective.Add(critFce);
                    }
                }

                UIServices.SetBusyState();
                context.CriteriaOfSurvey = new ObservableCollection<CriterionOfFceSurvey>(lstTmpObjective);

                var strMsg = Application.Current.Resources["Str.Prompt"].ToString();
                var strCaption = Application.Current.Resources["Str.FceWizard.SetCriteria.SetObjective.Msg"].ToString();
                UiUtilities.UiUtilities.ShowDesktopAlert(strMsg, strCaption, 3000);
            }
        }

        private void ListBoxFceLevelTypes_OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                // Two selections are needed: at least one criterion row, and a level type in the
                // list box. A double-click with no list item selected changes nothing.
                if (GridViewFceLevelCustom?.SelectedItems == null || GridViewFceLevelCustom.SelectedItems.Count <= 0)
                    return;

                if (ListBoxFceLevelTypes.SelectedItem is AFceLevel item)
                {
                    foreach (var itemCriteriaOfSurvey in GridViewFceLevelCustom.SelectedItems)
                    {
                        if (itemCriteriaOfSurvey is CriterionOfFceSurvey qsItem)
                        {
                            // Stores the chosen level type's Index on each selected criterion, not
                            // the level object itself.
                            qsItem.LevelTypeIndexOfInLevelList = item.Index;
                        }
                    }

                    var lstTmpObjective = new List<CriterionOfFceSurvey>();

                    // The whole grid is rebuilt into a new collection, as in the subjective and
                    // objective handlers.
                    foreach (var itemCriteriaOfSurvey in GridViewFceLevelCustom.Items)
                    {
                        if (itemCriteriaOfSurvey is CriterionOfFceSurvey qsItem)
                        {
                            lstTmpObjective.Add(qsItem);
                        }
                    }

                    UIServices.SetBusyState();
                    context.CriteriaOfSurvey = new ObservableCollection<CriterionOfFceSurvey>(lstTmpObjective);

                    var strMsg = Application.Current.Resources["Str.Prompt"].ToString();
                    var strCaption = Application.Current.Resources["Str.FceWizard.SetCriteria.SetLevelType.Msg"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(strMsg, strCaption, 3000);
                }
            }
        }

        private void WindowsFceSurveyWizard_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Gives the view model the survey data plus direct references to this window and to
            // the date picker, list box and criteria grid, so view-model code can reach these
            // controls.
            if (DataContext is WindowFceSurveyWizardViewModel ctx)
            {
                ctx.Data = _data;// 问卷样表

                ctx.WindowMain = this;

                ctx.DatePickerCustomDate = DatePickerCustomDate; //日期控件指针

                ctx.ListBoxFceLevelTypes = ListBoxFceLevelTypes;
                ctx.GridViewFceLevelCustom = GridViewFceLevelCustom;
            }
        }

        private void ButtonOpenFceSurveyExcelFile_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                try
                {
                    // Any exception from opening the file, including one caused by a null or empty
                    // ExcelSurveyFilename, ends in the error box instead of escaping the handler.
                    System.Diagnostics.Process.Start(context.ExcelSurveyFilename);
                }
                catch (Exception)
                {
                    var strtMsg = Application.Current.Resources["Str.FceWizard.Error.OpenExcelSurveyFile.Fail.Msg"].ToString();
                    var strCaption = Application.Current.Resources["Str.FceWizard.Tips"].ToString();
                    MessageBox.Show(this, strtMsg, strCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void ButtonOpenFceSurveyExcelFolder_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                try
                {
                    // The folder is the text before the last backslash, e.g. C:\data\survey.xlsx
                    // gives C:\data. A path with no backslash makes LastIndexOf return -1, so
                    // Substring throws and the catch shows the error box.
                    var index = context.ExcelSurveyFilename.LastIndexOf(@"\");
                    var path = context.ExcelSurveyFilename.Substring(0, index);
                    System.Diagnostics.Process.Start(path);
                }
                catch (Exception)
                {
                    var strtMsg = Application.Current.Resources["Str.FceWizard.Error.OpenExcelSurveyFolder.Fail.Msg"].ToString();
                    var strCaption = Application.Current.Resources["Str.FceWizard.Tips"].ToString();
                    MessageBox.Show(this, strtMsg, strCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void ButtonOpenWjxMetaDataFolder_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                try
                {
                    // Same folder extraction as the Excel handler, applied to the Wjx metadata
                    // filename, with the same error box on failure.
                    var index = context.WjxMetaDataFilename.LastIndexOf(@"\");
                    var path = context.WjxMetaDataFilename.Substring(0, index);
                    System.Diagnostics.Process.Start(path);
                }
                catch (Exception)
                {
                    var strtMsg = Application.Current.Resources["Str.FceWizard.Error.OpenExcelSurveyFolder.Fail.Msg"].ToString();
                    var strCaption = Application.Current.Resources["Str.FceWizard.Tips"].ToString();
                    MessageBox.Show(this, strtMsg, strCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void ButtonWjxMetaDataSaveAs_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                var strTitle = Application.Current.Resources["Str.Save2"].ToString();//"另存为"
                var strExtName = Application.Current.Resources["Str.FileExtName.Xml"].ToString();//".xml"
                var strFilter = $"{Application.Current.Resources["Str.数据文件"].ToString()}(*{strExtName})|*{strExtName}";
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = $"{strFilter}";
                // Unlike the Excel browse dialog, no default file name is set, so the user must
                // type one.
                sfd.Title = strTitle;

                var b = sfd.ShowDialog(this);

                if (b == true)
                {
                    try
                    {
                        // Parsing the text with LoadXml before saving means text that is not
                        // well-formed XML throws here, and nothing is written.
                        XmlDocument xmlDocAll = new XmlDocument();
                        xmlDocAll.LoadXml(context.WjxMetaDataText);
                        xmlDocAll.Save(sfd.FileName);

                        var strCaption = Application.Current.Resources["Str.Prompt"].ToString();
                        var strMsg = Application.Current.Resources["Str.FceWizard.Info.SaveWjxMetaDataFile.Ok.Msg"].ToString();
                        UiUtilities.UiUtilities.ShowDesktopAlert(strCaption, $"{strMsg}\n{sfd.FileName}", 5000);

                        // These view-model updates run only after both the parse and the save
                        // succeed; on failure, the filename and status fields keep their old
                        // values.
                        context.WjxMetaDataFilename = sfd.FileName;
                        //通过保存的文件名 来设置怎样的提示语
                        context.FceWjxDataXmlSaveStatusString = "";
                        context.FceWjxMetaDataPromptString = $"已保存：{sfd.FileName}。";
                        context.IsWjxAutoSaveOk = true;
                    }
                    catch (Exception ex)
                    {
                        var strCaption = Application.Current.Resources["Str.Error"].ToString();
                        // The error text is built from the failure message, a separator, a second
                        // resource string and the exception's own message, joined with
                        // string.Concat.
                        var strMsg = new[]
                        {
                            Application.Current.Resources["Str.FceWizard.Info.SaveWjxMetaDataFile.Fail.Msg"].ToString(),
                            ": ",
                            Application.Current.Resources["Str.Lib.checkAnp"].ToString(),
                            " ",
                            ex.Message,
                        };

                        MessageBox.Show(this, string.Concat(strMsg),
                            strCaption, MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    
                }

            }
        }

        private void Hyperlink_OnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                // The absolute URI is passed to Process.Start to be opened by the system.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                // Handled is set only when the launch succeeds; on failure, the error box is shown
                // and the event stays unhandled.
                e.Handled = true;
            }
            catch (Exception)
            {
                MessageBox.Show(Application.Current.Resources["Str.Error"].ToString(),
                    Application.Current.Resources["Str.Tips"].ToString(),
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 把 问卷data 复制到裁剪板
        /// </summary>
        private void WjxCopyToClipboard()
        {
            if (DataContext is WindowFceSurveyWizardViewModel context)
            {
                try
                {
                    // Clipboard.SetText throws for null text or when the clipboard cannot be
                    // opened. Either failure goes to the catch and the "copy failed" alert.
                    System.Windows.Clipboard.SetText(context.WjxSurveyCreateText);

                    var strCaption = Application.Current.Resources["Str.Prompt"].ToString();
                    var strMsg = Application.Current.Resources["Str.FceWizard.Info.CopySurveySuccessed.Msg"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(strCaption, strMsg, 10000);
                }
                catch (Exception)
                {
                    var strCaption = Application.Current.Resources["Str.Prompt"].ToString();
                    var strMsg = Application.Current.Resources["Str.FceWizard.Info.CopySurveyFailed.Msg"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(strCaption, strMsg, 5000);
                }
            }
        }

        /// <summary>
        /// 问卷调查的考核结果要求的ahp结果
        /// </summary>
        private string GetAhpModelXml(List<ModelElement> elements, List<ModelConnection> connections)
        {
            // Returns the XML text that DiagramXmlHelper produces from the AHP diagram passed to
            // the constructor; that diagram is null if the caller did not pass one.
            return DiagramXmlHelper.GetDiagramDataString(_diagramAhp);
        }
    }
}
