/*
 * Imports expert pairwise judgments from a Wjx survey file into the model on a background worker,
 * and exposes the properties through which the view hands its controls and flags to this view
 * model. The import runs in stages: read the file, strip line breaks from names, match the
 * survey's element names against the model, then check the expert limit. Each failed stage appends
 * messages to _errorMsgsOfImportFromWjx and returns early, so no experts are added. Once every
 * check passes, experts are read one at a time, with pause, cancel and progress updates sent to
 * the UI thread. Several setters store their values in the shared model, where the import handler
 * reads AppWindowMain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using AnpLib.DataStructure;
using Common;
using Common.Exceptions;
using Common.WjxSurvey;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    ///     主窗体ViewModel类
    /// </summary>
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Runs on the worker thread and expects the file path in e.Argument. It reports results
        /// through _errorMsgsOfImportFromWjx and _importedExpertNumberFromWjx, not through
        /// e.Result.
        /// </summary>
        private void WorkerWjxImportDoWork(object sender, DoWorkEventArgs e)
        {
            string path = e.Argument as string;
            // Unlike the later checks, a missing or non-string argument throws instead of
            // recording a message.
            if (path == null)
                throw new Exception("WorkerWjxImportDoWork，未从工作线程获得文件名信息！");
            List<PairwiseOfExpert> expertsData;
            try
            {
                // The last flag is true only when imported values are neither mapped to levels nor
                // limited to the scale range.
                expertsData = ImportWjx(path, _model.PairwiseScaleType,
                    !_isWjsImportedValueToLevel && !_limitValueToScaleRange, e);
            }
            catch (CheckWjxSurveyException ex)
            {
                // A survey check failure can carry several messages, and each one is added so they
                // can be shown together.
                foreach (var msg in ex.Errors)
                {
                    _errorMsgsOfImportFromWjx.Add(msg);
                }
                return;
            }
            catch (Exception ex)
            {
                _errorMsgsOfImportFromWjx.Add(ex.Message);
                return;
            }
            // A null or empty result counts as an import with no data.
            if (expertsData == null || expertsData.Count <= 0)
            {
                _errorMsgsOfImportFromWjx.Add(Application.Current.Resources["WjxImportedNoData"].ToString());
                return;
            }
            // 收集问卷中的元素名称，并去除名称中的换行符
            List<string> elementsNameInSurvey = new List<string>();
            // Names are gathered only from the first non-null pairwise in the whole data, because
            // the flag is cleared after it and not reset per expert. Line breaks are still removed
            // from every pairwise.
            bool isFirstPairwise = true;
            foreach (var expert in expertsData)
            {
                foreach (PairwiseInformation pairwise in expert.Pairwises)
                {
                    if (pairwise == null)
                        continue;
                    // A name is rewritten only when it contains the line-break sequence.
                    if (pairwise.JudgmentMatrixName.Contains(Consts.EnterNewLineChars))
                        pairwise.JudgmentMatrixName = pairwise.JudgmentMatrixName.Replace(Consts.EnterNewLineChars, string.Empty);
                    if (pairwise.Element1Name.Contains(Consts.EnterNewLineChars))
                        pairwise.Element1Name = pairwise.Element1Name.Replace(Consts.EnterNewLineChars, string.Empty);
                    if (pairwise.Element2Name.Contains(Consts.EnterNewLineChars))
                        pairwise.Element2Name = pairwise.Element2Name.Replace(Consts.EnterNewLineChars, string.Empty);
                    if (!isFirstPairwise)
                        continue;
                    if (!StringHelper.ExistedInStringList(elementsNameInSurvey, pairwise.JudgmentMatrixName))
                        elementsNameInSurvey.Add(pairwise.JudgmentMatrixName);
                    if (!StringHelper.ExistedInStringList(elementsNameInSurvey, pairwise.Element1Name))
                        elementsNameInSurvey.Add(pairwise.Element1Name);
                    if (!StringHelper.ExistedInStringList(elementsNameInSurvey, pairwise.Element2Name))
                        elementsNameInSurvey.Add(pairwise.Element2Name);
                    isFirstPairwise = false;
                }
            }
            // 检查问卷中的元素是否都存在于模型中
            List<string> elementsNameInModel = GetElementsNameFromModel();
            bool allElementsExisted = true;
            foreach (var name in elementsNameInSurvey)
            {
                // Matching is exact string equality, and a single unknown name rejects the whole
                // import.
                if (!elementsNameInModel.Contains(name))
                {
                    allElementsExisted = false;
                    break;
                }
            }
            if (!allElementsExisted)
            {
                _errorMsgsOfImportFromWjx.Add(Application.Current.Resources["WjxElementsNotMatched"].ToString() +
                    Application.Current.Resources["WjxElementsNotMatchedHint"].ToString());
                return;
            }
            // 检查专家数量是否超过限制
            if (_model.Experts != null && _model.Experts.Count > 0)
            {
                // Example with MaxExpertNumber 10: 10 existing experts fail here; 7 existing plus
                // 4 imported fail the next check (11 > 10); 7 plus 3 pass.
                if (_model.Experts.Count >= _model.MaxExpertNumber)
                {
                    _errorMsgsOfImportFromWjx.Add(Application.Current.Resources["ExpertNumberLimitPrefix"].ToString() +
                        _model.MaxExpertNumber + Application.Current.Resources["ExpertNumberLimitSuffix"].ToString());
                    return;
                }
                if (_model.Experts.Count + expertsData.Count > _model.MaxExpertNumber)
                {
                    _errorMsgsOfImportFromWjx.Add(Application.Current.Resources["ExpertNumberLimitPrefix"].ToString() +
                        _model.MaxExpertNumber + Application.Current.Resources["ExpertNumberLimitSuffix"].ToString() +
                        Application.Current.Resources["ExpertNumberLimitImportHint"].ToString());
                    return;
                }
            }
            else if (expertsData.Count > _model.MaxExpertNumber)
            {
                // With no existing experts (a null or empty list), only the import size is
                // checked, so 11 experts against a limit of 10 are rejected.
                _errorMsgsOfImportFromWjx.Add(Application.Current.Resources["ExpertNumberLimitPrefix"].ToString() +
                    _model.MaxExpertNumber + Application.Current.Resources["ExpertNumberLimitSuffix"].ToString() +
                    Application.Current.Resources["ExpertNumberLimitImportHint"].ToString());
                return;
            }
            // A fresh list starts here, so the messages gathered below are only those reported per
            // expert.
            _errorMsgsOfImportFromWjx = new List<string>();
            int allExpertDataNumber = expertsData.Count;
            int readExpertNumber = 0;
            // Holds the last progress value sent. Starting at 80 means the first expert's value of
            // 80 is not sent again.
            int updateProgressValue = 80;
            // 逐项导入expert数据
            foreach (var expert in expertsData)
            {
                // The counter is incremented before the pause and cancel checks, so the progress
                // text is 1-based. WaitOne below blocks while the reset event is unsignaled, which
                // is how the import is paused.
                readExpertNumber++;
                // 暂停线程
                _manualReset.WaitOne();
                // 检查线程是否被终止
                if (_workerImportWjx.CancellationPending)
                {
                    // Cancelling keeps the experts already added to the model; only the remaining
                    // ones are skipped.
                    e.Cancel = true;
                    return;
                }
                // 更新进度条
                string textProgressShow = Application.Current.Resources["ImportingDataFromWjx"].ToString() + ":" +
                    readExpertNumber + "/" + allExpertDataNumber;
                // The import fills 80 to 100 percent of the bar. With 4 experts the values are 80,
                // 85, 90 and 95, so the loop itself never reaches 100.
                int progressValue = 80 + (int)(20.0 * (readExpertNumber - 1) / allExpertDataNumber);
                if (_model.AppWindowMain != null)
                {
                    // Dispatcher.Invoke runs the setter on the UI thread and waits for it, since
                    // WPF controls cannot be touched from the worker thread.
                    _model.AppWindowMain.Dispatcher.Invoke(new Action<string>(SetIndicatorText), textProgressShow);
                    // Only increases are sent, which avoids repeated UI calls when several experts
                    // map to the same integer percentage.
                    if (progressValue > updateProgressValue)
                    {
                        updateProgressValue = progressValue;
                        _model.AppWindowMain.Dispatcher.Invoke(new Action<int>(SetProgressValue), progressValue);
                    }
                }
                // 如果progressDebug模式下，等待1秒
                if (_isProgressDebugMode)
                {
                    // Slows each step so the progress can be watched in debug mode.
                    System.Threading.Thread.Sleep(1000);
                }

                // 调用函数读取expert数据
                List<string> elementsNameMissedOrUnknownOfExpert;
                // The reader can return null along with messages. The messages are kept either
                // way, but only a non-null expert is added.
                Expert expertData = ReadExpertDataFromWjxDataRow(expert, out elementsNameMissedOrUnknownOfExpert);
                if (elementsNameMissedOrUnknownOfExpert != null && elementsNameMissedOrUnknownOfExpert.Count > 0)
                {
                    foreach (var msg in elementsNameMissedOrUnknownOfExpert)
                    {
                        _errorMsgsOfImportFromWjx.Add(msg);
                    }
                }
                // 如果创建expert成功
                if (expertData != null)
                {
                    // 向list中添加expert
                    _model.Experts.Add(expertData);
                    // Counts only the experts actually added; experts returned as null show up
                    // only through their messages.
                    _importedExpertNumberFromWjx++;
                }
            }
        }

        /// <summary>
        /// IsFree, Router and IsPasteItems are plain accessors over their fields and raise no
        /// change notification. IsFree is also copied into ResultChartMain when that control is
        /// assigned.
        /// </summary>
        public bool IsFree
        {
            get { return ct; }
            set { ct = value; }
        }

        public AStarRouter Router
        {
            get { return cu; }
            set { cu = value; }
        }

        public bool IsPasteItems
        {
            get { return cv; }
            set { cv = value; }
        }

        /// <summary>
        /// These gallery setters raise change notification, so bindings pick up a replaced
        /// collection. Edits inside a collection rely on ObservableCollection's own events.
        /// </summary>
        public ObservableCollection<ToolboxGallery> GalleryItems
        {
            get { return _galleryItems; }
            set
            {
                _galleryItems = value;
                NotifyOfPropertyChange(() => GalleryItems);
            }
        }

        public ObservableCollection<GalleryDataItem> GalleryDataForBindingList
        {
            get { return _galleryDataForBindingList; }
            set
            {
                _galleryDataForBindingList = value;
                NotifyOfPropertyChange(() => GalleryDataForBindingList);
            }
        }

        public ObservableCollection<string> GalleryImageFileList
        {
            get { return _galleryImageFileList; }
            set
            {
                _galleryImageFileList = value;
                NotifyOfPropertyChange(() => GalleryImageFileList);
            }
        }

        // 当主窗口正在创建文字图元时的标志
        public bool TextShapeCreating
        {
            get { return cw; }
            set { cw = value; }
        }

        /// <summary>
        /// Read-only, but it returns the model instance itself, so callers can change its contents.
        /// </summary>
        public MainModel Model
        {
            get { return _model; }
        }

        /// <summary>
        /// This setter and the ones after it let the view hand in its controls, and none of them
        /// raises change notification.
        /// </summary>
        public Window MainViewWindow
        {
            set { _mainViewWindow = value; }
        }

        public ResultChartCtrl ResultChartMain
        {
            set
            {
                // Pushes the window, document name and IsFree as they are at assignment time.
                // AppWindowMain should therefore be set before this control is assigned.
                _resultChartMain = value;
                _resultChartMain.MainWnd = AppWindowMain;
                _resultChartMain.CurrentDocumentName = CurrentDocumentName;
                _resultChartMain.IsFree = IsFree;
            }
        }

        public System.Windows.Controls.Grid GridAnpModel
        {
            set { _gridAnpModel = value; }
        }

        public RadRibbonView RibbonViewMain
        {
            set { _ribbonViewMain = value; }
        }

        public RadVirtualGrid MatrixGrid
        {
            set { _matrixGrid = value; }
        }

        public ZQuestionnaireMatrixInput QuestionMatrixInput
        {
            set { _questionMatrixInput = value; }
        }

        public ZNormalMatrixInput NormalMatrixInput
        {
            set { _normalMatrixInput = value; }
        }

        public ZDirectMatrixInput DirectMatrixInput
        {
            set { _directMatrixInput = value; }
        }

        public ZPairwiseSlider NormalSlider
        {
            set { _normalSlider = value; }
        }

        public RadGridView GridViewExpertList
        {
            set { _gridViewExpertList = value; }
        }

        /// <summary>
        /// Kept in the model rather than in a field, so the import handler reaches the window's
        /// Dispatcher through _model.AppWindowMain.
        /// </summary>
        public Window AppWindowMain
        {
            get { return (Window)_model.AppWindowMain; }
            set { _model.AppWindowMain = value; }
        }

        /// <summary>
        /// This diagram and the two below are likewise stored in the model rather than in the view
        /// model.
        /// </summary>
        public YaanpDiagram DiagramMain
        {
            set { _model.DiagramMain = value; }
        }

        public YaanpDiagram DiagramControlLayer
        {
            get { return (YaanpDiagram)_model.DiagramControlLayer; }
            set { _model.DiagramControlLayer = value; }
        }

        public RadDiagram Diagram4SurveyExport
        {
            set { _model.Diagram4SurveyExport = value; }
        }

        public RadTreeView OutlineTreeMain
        {
            set { _outlineTreeMain = value; }
        }
    }
}
