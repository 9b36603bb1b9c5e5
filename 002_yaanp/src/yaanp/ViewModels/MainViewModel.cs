/*
 * Part of the main view model, a Caliburn.Micro Screen. It declares many private fields for UI
 * controls, background workers, filter views and display flags, plus a handler that removes a
 * testee. RemoveTestee refuses to remove the last testee and reads the testee name from the
 * sending ribbon button's Tag. After the user confirms, it drops each imported single-testee model
 * whose display name matches. It then rebuilds the distinct testee list from the remaining models,
 * creates a new filtered CollectionViewSource over it, rebinds the testee list box and shows a
 * desktop alert. All user-facing text comes from Application resources, looked up by keys that
 * GetString returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using Caliburn.Micro;
using Common.DataStruct;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Taskbar;
using Newtonsoft.Json.Bson;
using NPOI.SS.Formula.Functions;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Importer;
using yaanp.Models;
using yaanp.UiUtilities;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 純辅助性变量，保存一些其他变量或常数(Auxiliary Variable)

        #region 辅助性的标志变量(Flag Variable)

        /// <summary>
        /// Same item type, FceResultForTesteeListItem, as the elements of _testeeNamesResult.
        /// </summary>
        private FceResultForTesteeListItem _currentSelectedTestee;

        /// <summary>
        /// 判断是否刷新OriData的gridview标志
        /// </summary>
        private bool _isRefreshOriDataGridView;

        /// <summary>
        /// 判断是否刷新FceLevelValue的gridview标志
        /// </summary>
        private bool _isRefreshLevelValueGridView;

        private bool _isRefreshWeightsGridView;

        /// <summary>
        /// 判断是否着重显示标志，著重显示的区分是：现实为100%
        /// </summary>
        private bool _isCurTestee100;

        private List<CriteriaValueOfTestee> _currentObjectiveValues;

        #endregion

        #region 报告导出(Report Related)

        /// <summary>
        /// One of three BackgroundWorker fields in this class, with _workerFullDataExport and
        /// _workerImportXls.
        /// </summary>
        private BackgroundWorker _workerGenFullData;

        private string _currentExportFileName;
        /// <summary>
        /// 当前workbook中的workesheet
        /// </summary>
        private Worksheet _currentWorksheet;
        private Workbook _currentWorkbook;
        private string _currentDocumentName;

        private bool _isExportReport;

        private string _filenameExportReport;
        private int _filetypeExportReport;

        private BackgroundWorker _workerFullDataExport;

        private bool _isExportXlsxMoreThan10KRows;

        private int _singleExportRowCount;
        private bool _isProgressIndicatorTextShow;

        //报告当前行数
        private int _curRow;
        private int _curColumn;

        #endregion

        #region 导入(import)

        private string _filenameOfToImport;

        private FCEModel _fceModelTemplate;

        private bool _isSingleTestee;

        private string _singleTesteeName;

        private bool _isExcept;

        /// <summary>
        /// Plural counterpart of the single _filenameOfToImport. It is grouped with the per-import
        /// lists _errors, _models and _fileNamesReaded.
        /// </summary>
        private List<string> _filenamesOfToImport;

        private List<string> _errors;
        private List<FCEModel> _models;

        private List<string> _fileNamesReaded;

        private BackgroundWorker _workerImportXls;

        #endregion


        private bool _isFirstGenFceCalcData;

        /// <summary>
        /// 是否由计算按钮主动改变的选项卡标志
        /// </summary>
        private bool _isChangeTabByCalcButton;



        #endregion
        #region AHP相关辅助变量（Assist veriable of AHP）
        


        #endregion

        #region 构成模型的主要数据(the models's main Data)





        
        #endregion

        #region Import and update

        private List<string> _importExcelFilenames;

        private string _importWjxFilenames;
        /// <summary>
        /// 在收集问卷后，更新导入的专家数据时使用的更新进度条
        /// </summary>

        private ImportFceProgressDelegate _importFceProgressDelegate;
        /// <summary>
        /// 在收集问卷后，更新导入的专家数据完成时调用
        /// </summary>

        private ImportFceEndInvokeDelegate _importFceEndInvokeDelegate;
        #endregion

        #region License相关

        /// <summary>
        /// 标志是否为共有版本
        /// </summary>
        private bool _isPublicVersion;

        public bool IsLicensedByYaanp;
        private bool withYaanp;

        #endregion

        #region 版本信息(Version)

        #endregion

        #region Windows相关


        private AStarRouter _aStarRouter;

        #endregion
        #region 层次模型与专家集合用以模型间转换And行为定义的扩展(Extends the DataType)

        #endregion
        #region Page business(界面相关行为)

        #region pages(界面页相关)

        #region 结果展示(Result Content)

        #region 隶属度(Membership)

        private bool _membershipFlag;

        #endregion

        #endregion

        #endregion
        #endregion

        #region 服务绑定或跳转属性(Method Service or Targeting Through Props)

        #region MainModel相关


        #endregion

        #region WorkerJobAndStatusBarUI


        #endregion

        #region 功能区定义(Function area definition)

        #region ToolBar In Ribbionbar

        #region 字体定义(Font style)


        #endregion

        #endregion

        #region Pages(关联页面)


        #region Main Content(主载体)


        /// <summary>
        /// 原始数据编辑页-表单
        /// </summary>
        private RadGridView _gridViewOriData;

        /// <summary>
        /// 级别化数据表单
        /// </summary>
        private RadGridView _gridViewFceLevelValue;

        /// <summary>
        /// 各专家或被评价者测评结果表单
        /// </summary>
        private RadGridView _gridViewResultList;

        /// <summary>
        /// 各专家或被评价者最大隶属度结果表单
        /// </summary>
        private RadVirtualGrid _virtualGridMaxMembership;

        /// <summary>
        /// 结果主选项卡
        /// </summary>
        private RadTabControl _radTabControlResultMain;

        /// <summary>
        /// 各专家或被评价者评价结果选项卡
        /// </summary>
        private RadTabControl _tabControlResultLevelValue;

        /// <summary>
        /// 隶属度结果选项卡
        /// </summary>
        private RadTabItem _tabItemMembershipOfResult;

        /// <summary>
        /// 图表结果选项卡
        /// </summary>
        private RadTabItem _tabItemDiagramOfResult;

        #endregion

        #region 导出(Export content)

        /// <summary>
        /// 用于导出报表的Spreadsheet工作薄
        /// </summary>
        private RadSpreadsheet _spreadsheetAllData;

        /// <summary>
        /// 报告中用于导出数据用的图表控件
        /// </summary>
        private RadDiagram _diagram4Report;

        #endregion

        #region 权重分布选项卡相关（About WeightDistributionTabItem）

        /// <summary>
        /// 权重分布图表控件 Hover版本
        /// </summary>
        private WeightDistributionDiagramCtrl _diagramAhpCtrl;

        #endregion

        #region 通过输入框进行的过滤(filtrated By TextBoxes)

        private RadWatermarkTextBox _watermarkTextBoxFilterBoxTesteeList;
        private RadWatermarkTextBox _watermarkTextBoxFilterBoxTesteeListResult;
        private RadListBox _listBoxExperts;
        private RadListBox _listBoxTestee;
        private RadListBox _listBoxTesteeResult;

        #endregion

        #region Options设置相关




        #endregion

        #region 用于显示的数据集

        #region WeightDistribution(权重分布数据集)

        #endregion

        #region Fce专家权重数据集

        /// <summary>
        /// 当前选中的专家及其权重
        /// </summary>
        private List<WeightVector> _currentWeightVectors;

        private List<WeightVector> _normalizedWeights;

        /// <summary>
        /// 指标或级别模糊向量是否是区间值
        /// </summary>
        private List<EvalLevelTypes> _currentLevelTypes;

        #endregion


        #endregion

        #region WndHome8Operation BackStage data sources(后台数据源)


        #endregion

        #endregion

        #region 界面外观UI(Page Design)

        /// <summary>
        /// 左侧边栏标题
        /// </summary>
        private string _paneLeftTitle;
        /// <summary>
        /// 右侧边栏标题
        /// </summary>
        private string _paneRightTitle;

        #region 背板舞台相关UI



        #endregion

        #region 辅助性视图的定义

        #endregion

        #region 状态栏UI



        #endregion





        #endregion

        #region 后台视图交互(backStage interactive)




        #endregion

        #region Ribbon Button Properties




        

        #endregion

        #region 不太重要的属性

        #endregion

        #region 数据及控制相关属性

        #region 原始数据UI相关

        #region Testee区域

        /// <summary>
        /// TextPair is also the item type RemoveTestee builds for TesteeNames, with display text as
        /// the first argument and id number as the second.
        /// </summary>
        private ObservableCollection<TextPair> _testeeNames;
        
        #endregion

        #region Result区域
        private ObservableCollection<FceResultForTesteeListItem> _testeeNamesResult;

        #endregion


        private ObservableCollection<TextPair> _expertNames;

        #region OriginalData(原始数据相关属性)
        /// <summary>
        /// 目标列根据设置进行显示和隐藏
        /// </summary>
        private bool _isObjectiveColumnShow;

        private bool _isOneLevelType;

        /// <summary>
        /// 原始数据
        /// eg : _fceOriData[i][j]表示第i个专家关于第j个指标的原始赋值， i[0, n)  j[0, m)
        /// </summary>
        private ObservableCollection<FceCriterionDataForGridView> _fceOriData;
        
        #region 过滤相关

        /// <summary>
        /// CollectionViewSource获取或设置FceOriData数据的过滤
        /// </summary>
        private CollectionViewSource _filteredTestee;

        /// <summary>
        /// CollectionViewSource获取或设置ExpertNames数据的过滤
        /// </summary>
        private CollectionViewSource _filteredExpert;

        /// <summary>
        /// TestBoxTest输入的受测对象的过滤文本对应的属性
        /// </summary>
        private string _testeeFilterText;

        private CollectionViewSource _filteredTesteeResult;
        private CollectionViewSource _filteredExpertResult;
        private string _testeeFilterTextResult;

        private string _expertFilterText;
        private string _oriDataCurrentSelectedTestee;
        private string _oriDataCurrentSelectedExpert;
        #endregion
        /// <summary>
        /// 计分范围设置是否为百分制
        /// </summary>
        private bool _isCentesimalGrade;
        /// <summary>
        /// 计分范围设置
        /// </summary>
        private int _oriDataDigitalNumber;

        #endregion

        #endregion

        #region 模型层次结构及可行性检测
        /// <summary>
        /// 满足综合评价计算的必要条件是否满足标志
        /// </summary>
        private bool _isReadyToCalc;

        /// <summary>
        /// 评价方法是否是AHP法
        /// </summary>
        private bool _isAhp;
        /// <summary>
        /// 设置的Fce中使用的权重数据
        /// </summary>
        private ObservableCollection<WeightVector> _weightsForFce;

        /// <summary>
        /// 设置的Fce中使用的级别区间模式选择
        /// </summary>
        private ObservableCollection<FceLevelType> _levelTypesForFce;

        #endregion
        
        #region 结果相关

        private string _selectedTesteeOfResult;


        private string _selectedTesteeMaxMembershipOfResult;

        /// <summary>
        /// 结果中的专家级别值展示的选中选项卡 index
        /// </summary>
        private int _resultSelectedTabIndex;
        /// <summary>
        /// 隶属度结果中的隶属度对象展示选中选项卡 Index
        /// </summary>
        private int _resultMaxMembershipSelectedTabIndex;
        private List<DataItemOfMembershipResult> _membershipResultsOfTestee;
        private ObservableCollection<AhpElementScore> _scoresOfAllElementOfAhp;

        #region 隶属度算子和结果相关

        private FceFuzzyIntegrationAlgoruthm _currentFceFuzzyIntegrationAlgoruthm;

        private bool _isFceFuzzyIntegrationMaxMin;

        private bool _isFceFuzzyIntegrationMaxWeightedMean;

        private bool _isFceFuzzyIntegrationMinSum;

        private bool _isFceFuzzyIntegrationWeightedMean;

        #endregion

        #region  隶属度结果列是否固定

        private bool _isMembershipResultPinLeftColumn;

        #endregion
        #endregion

        #region 图表相关

        #region 结果显示选项卡相关
        /// <summary>
        /// 是否显示各级权重分布图
        /// </summary>
        private bool _showResultWeightVector;

        /// <summary>
        /// 是否显示各级模糊向量得分分布图
        /// </summary>
        private bool _showResultLevelScore;

        /// <summary>
        /// 是否显示各级计分分布图
        /// </summary>
        private bool _showResultMembership;

        /// <summary>
        /// 是否显示结果分布图
        /// </summary>
        private bool _showResultScoreDistribution;

        /// <summary>
        /// 是否显示结果排序
        /// </summary>
        private bool _showResultScoreList;

        /// <summary>
        /// 是否显示目标化条件设置
        /// </summary>
        private bool _showResultObjectiveSettings;

        /// <summary>
        /// 是否显示模糊向量表
        /// </summary>
        private bool _showResultFuzzyVector;

        /// <summary>
        /// 是否显示模糊关系矩阵
        /// </summary>
        private bool _showResultFuzzyMatrix;
        private bool _canReloadResultPreview;


        #endregion
        /// <summary>
        /// 结果预览图表模型是否有图表可以生成
        /// </summary>
        private bool _isResultHasDiagram;

        /// <summary>
        /// 结果预览图表模型是否有可以生成的级别图表
        /// </summary>
        private bool _isResultHasMembership;

        /// <summary>
        /// 结果预览图表模型是否有图表可以生成
        /// </summary>
        private bool _isResultHasObjectiveCriteria;

        private Color _bkgroundOfDiagram;
        #endregion

        #endregion
        #region 诊断与消息管理(事件系统)

        #region 计时器相关(DispatcherTimer)


        #endregion

        #endregion

        #region 更新相关


        #endregion

        #endregion
        #endregion

        #region Startup Methods

        #endregion

        #region 发起的事件(on  Triggerd)

        #endregion











        #region 发起的事件(on  Triggerd)
        /// <summary>
        /// 移除受测对象的行为.
        /// </summary>
        /// <param name="sender"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveTestee(object sender)
        {
            #region 警告提示

            // Removal is refused when TesteeNames is null or holds zero or one entry, so this
            // handler never takes the list below one item.
            if (TesteeNames == null || TesteeNames.Count <= 1)
            {
                // The caption and both halves of the refusal message come from application
                // resources keyed by GetString results. The message joins the halves around a
                // third GetString value.
                var attention = Application.Current.Resources[GetString(8658)].ToString();
                var canNotOperation = Application.Current.Resources[GetString(8714)].ToString();
                var canNotOperationTail = Application.Current.Resources[GetString(8770)].ToString();
                MessageBox.Show(string.Concat(canNotOperation, GetString(8826), canNotOperationTail), attention, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                return;
            }

            #endregion

            // Only a RadRibbonButton whose Tag holds a string is accepted. Any other sender
            // returns silently before any confirmation is shown.
            var button = sender as RadRibbonButton;
            if (button == null || !(button.Tag is string))
            {
                return;
            }

            // The Tag string is the plain display name. It is compared later against the part of
            // each imported name after the separator.
            var testeeName = button.Tag.ToString();

            var hintMessageBoxDialogHeader = Application.Current.Resources[GetString(8832)].ToString();
            var hintHead = Application.Current.Resources[GetString(8882)].ToString();
            var hintMiddle = Application.Current.Resources[GetString(8924)].ToString();
            var hintTail = Application.Current.Resources[GetString(8966)].ToString();
            // The confirmation text places the testee name between two copies of the
            // GetString(9008) value, followed by the middle and tail resources.
            var hintMessageBoxDialogString = string.Concat(new[]
            {
                hintHead, GetString(9008), testeeName, GetString(9008), hintMiddle, GetString(8826), hintTail
            });

            // Answering No leaves all data untouched. The box offers only Yes and No, so any other
            // result goes on with the removal.
            if (MessageBox.Show(hintMessageBoxDialogString, hintMessageBoxDialogHeader, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            // Matches are collected here and removed in a second loop, so FceDataImported is not
            // modified while foreach is enumerating it.
            var otherDeletedFceDatafiles = new List<FCEModel>();

            foreach (var fceModel in _model.FceDataImported)
            {
                // Only models holding exactly one testee are candidates. Models with several
                // testees, or a null or empty array, are kept even if they contain the name.
                if (fceModel.Testees == null || fceModel.Testees.Length != 1)
                {
                    continue;
                }

                var testeeOne = fceModel.Testees[0];
                // The cast to object makes this a plain reference null check that bypasses any ==
                // overload on the testee type.
                if ((object)testeeOne == null)
                {
                    continue;
                }

                // Any exception while parsing this model's testee name, such as one from a null
                // Name, is swallowed and the model is simply kept.
                try
                {
                    // A name may carry an id prefix before the separator returned by
                    // GetString(9014). The compared text starts two characters after the
                    // separator's index, so a separator at index 3 gives text from index 5.
                    // Without a separator the whole name is compared.
                    var arrayIndex = testeeOne.Name.IndexOf(GetString(9014));
                    var stra = arrayIndex < 0 ? testeeOne.Name : testeeOne.Name.Substring(arrayIndex + 2);

                    // String == is an ordinal, case-sensitive comparison, so a name that differs
                    // only in letter case is not removed.
                    if (stra == testeeName)
                    {
                        otherDeletedFceDatafiles.Add(fceModel);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Removing every collected match means duplicate single-testee files for the same name
            // all go at once.
            foreach (var fceModel in otherDeletedFceDatafiles)
            {
                _model.FceDataImported.Remove(fceModel);
            }

            // repeatedTesteeName gathers each distinct full name, id prefix included, across all
            // remaining models in first-seen order.
            var repeatedTesteeName = new List<string>();
            var repeatedTesteeText = new List<TextPair>();

            foreach (var fceModel in _model.FceDataImported)
            {
                var testees = fceModel.Testees;
                // Every testee of every remaining model contributes here, including models with
                // several testees, which the removal loop skipped.
                for (var index = 0; index < testees.Length; index++)
                {
                    var testee = testees[index];
                    // Distinctness is decided on the full name. The same display text under two
                    // different id prefixes therefore gives two entries.
                    if (!repeatedTesteeName.Contains(testee.Name))
                    {
                        repeatedTesteeName.Add(testee.Name);
                    }
                }
            }

            // Each full name is split into display text and id number for one TextPair. Without a
            // separator the id number stays an empty string.
            foreach (var idNames in repeatedTesteeName)
            {
                var testeeArrayIndexOf = idNames.IndexOf(GetString(9014));
                var text = "";
                var idNumber = "";

                if (testeeArrayIndexOf < 0)
                {
                    text = idNames;
                }
                else
                {
                    // Example: with the separator at index 3, characters 0 to 2 become the id
                    // number, characters 3 and 4 are skipped, and the text starts at index 5.
                    idNumber = idNames.Substring(0, testeeArrayIndexOf);
                    text = idNames.Substring(testeeArrayIndexOf + 2);
                }

                repeatedTesteeText.Add(new TextPair(text, idNumber));
            }

            // The displayed list is rebuilt from the imported models rather than by deleting one
            // entry. It therefore reflects exactly the names that remain, including those from
            // multi-testee files.
            TesteeNames = new ObservableCollection<TextPair>(repeatedTesteeText);

            // A new CollectionViewSource replaces the old one. The TesteeFilter handler is
            // attached before Source is set, so filtering applies as soon as the view is created.
            _filteredTestee = new CollectionViewSource();
            _filteredTestee.Filter += TesteeFilter;
            _filteredTestee.Source = TesteeNames;
            // Setting ItemsSource to null first makes the list box drop the old view before
            // binding to the new one. _listBoxTestee must already be assigned, or these lines
            // throw a NullReferenceException.
            _listBoxTestee.ItemsSource = null;
            _listBoxTestee.ItemsSource = _filteredTestee.View;

            // The closing alert reuses the caption resource from the refusal box. It shows the
            // removed name between two copies of the GetString(9008) value, and 3000 is passed as
            // is to ShowDesktopAlert.
            var alertCaption = Application.Current.Resources[GetString(8658)].ToString();
            var alertHead = Application.Current.Resources[GetString(9022)].ToString();
            var alertTail = Application.Current.Resources[GetString(9076)].ToString();
            var alertMessage = string.Concat(new[]
            {
                alertHead, GetString(9008), testeeName, GetString(9008), alertTail
            });

            UiUtilities.UiUtilities.ShowDesktopAlert(alertCaption, alertMessage, 3000);
        }

        #endregion
    }









}
