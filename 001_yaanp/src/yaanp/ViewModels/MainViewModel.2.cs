/*
 * Creates new models from the four templates (AHP hierarchy only, network only, BOCR, full) and
 * swaps the template preview text and image while the pointer is over a template choice. Each New*
 * method builds or opens the model, then sets the splitter, diagram-size button and check-menu
 * flags and lays out the control-layer and network diagram areas to match. GetGoalIndexColumns
 * maps the goal network's source elements to column indices of its weighted super-matrix.
 * CheckCanBeginCalc runs the matrix readiness check before a calculation and reports any problems
 * in the message pane, the status bar and a desktop alert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using FensaZa;
using Microsoft.Win32;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using yaanp.Models;
using AnpLib.Common;
using Telerik.Windows.Controls;
using yaanp.MultiThreadCalc;
using yaanp.UiUtilities;
using yaanp.Views;
using DataFormats = System.Windows.Forms.DataFormats;

#pragma warning disable 4014
namespace yaanp.ViewModels
{
    /// <summary>
    /// 主屏的MVVM模式Viewmodel类
    /// </summary>
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        #region Experts, weights and group calculate

        /// <summary>
        /// 专家组成员列表
        /// </summary>
        public ObservableCollection<Expert> Experts { get { _experts = new ObservableCollection<Expert>(_model.Experts); return _experts; } set { NotifyOfPropertyChange(() => Experts); } } 

        /// <summary>
        /// 是否专家组平均权重
        /// </summary>
        public bool IsAvgExpertWeight { get { return _isAvgExpertWeight; } set { _isAvgExpertWeight = value; NotifyOfPropertyChange(() => IsAvgExpertWeight); } }

        /// <summary>
        /// 当前专家的名称
        /// </summary>
        public string CurrentExpertName => _currentExpert==null? "": _currentExpert.ToString();

        #endregion

        /// <summary>
        /// NormalizeCtrlAndNetworkArea
        /// </summary>
        private void NormalizeCtrlAndNetworkArea()
        {
            // The upper (control-layer) row can be dragged no smaller than 26 pixels.
            this._gridAnpModel.RowDefinitions[0].MinHeight = 26;

            // Keeps 32 pixels of the grid for the rows below the upper one; for example, a grid
            // 500 pixels high gives the upper row a maximum of 468.
            var availableHeight = this._gridAnpModel.ActualHeight - 32;

            // Before the grid has been laid out, ActualHeight is 0 and the result is negative, so
            // the limit is skipped and the previous MaxHeight stays.
            if (availableHeight > 0)
            {
                this._gridAnpModel.RowDefinitions[0].MaxHeight = availableHeight;
            }
            // Restores the default split: a fixed 229-pixel upper row, a 6-pixel middle row, and a
            // star-sized lower row that takes all remaining height.
            this._gridAnpModel.RowDefinitions[0].Height = new GridLength(229, GridUnitType.Pixel);
            this._gridAnpModel.RowDefinitions[1].Height = new GridLength(6, GridUnitType.Pixel);
            this._gridAnpModel.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);

            // Both maximised flags are cleared so that the size buttons match the restored split.
            IsNetworkDiagramMaximumed = false;
            IsControlLayerDiagramMaxiumed = false;

            // Both diagrams go back to 100% zoom, so neither keeps the zoom it had while
            // maximised.
            _model.DiagramControlLayer.Zoom = 1;
            _model.DiagramMain.Zoom = 1;
        }

        /// <summary>
        /// The four MouseLeave handlers are identical; each clears what the matching MouseEnter
        /// handler filled in, leaving the preview area empty.
        /// </summary>
        public void NewAhpMouseLeave()
        {
            NewModelTemplateCommentText = "";
            ModelTypePreview = null;
        }

        public void NewSimpleNetworkTemplateMouseLeave()
        {
            NewModelTemplateCommentText = "";
            ModelTypePreview = null;
        }

        public void NewBocrTemplateMouseLeave()
        {
            NewModelTemplateCommentText = "";
            ModelTypePreview = null;
        }

        public void NewFullTemplateMouseLeave()
        {
            NewModelTemplateCommentText = "";
            ModelTypePreview = null;
        }





        /// <summary>
        /// Returns the weighted super-matrix column indices of every element that has no incoming
        /// links (InCount 0) in the network whose CtrlCriterionId equals the super-matrix's
        /// NetworkId. A null argument, no matching network, or no Clusters gives an empty list. For
        /// example, if source elements A and B map to indices 2 and -1, the result is [2].
        /// </summary>
        private List<int> GetGoalIndexColumns(AnpModel modelAnpModelData, SuperMatricesOfNetwork superMatricesOfNetwork)
        {
            List<int> goalCols = new List<int>();
            if ((superMatricesOfNetwork != null) && (modelAnpModelData != null) && (modelAnpModelData.Networks != null))
            {
                AnpNetwork goalNetwork = null;
                // Only the first network that matches is used.
                foreach (AnpNetwork network in modelAnpModelData.Networks)
                {
                    if (network.CtrlCriterionId.Equals(superMatricesOfNetwork.NetworkId))
                    {
                        goalNetwork = network;
                        break;
                    }
                }

                if ((goalNetwork != null) && (goalNetwork.Clusters != null))
                {
                    List<ModelElement> clustersWithNoInCount = new List<ModelElement>();
                    foreach (ModelElement cluster in goalNetwork.Clusters)
                    {
                        if (cluster.InCount == 0)
                        {
                            clustersWithNoInCount.Add(cluster);
                        }
                    }

                    // Despite its name, this list holds only elements with InCount 0, gathered
                    // from every cluster of the goal network in cluster order.
                    List<ModelElement> allElements = new List<ModelElement>();
                    foreach (ModelElement cluster in goalNetwork.Clusters)
                    {
                        foreach (ModelElement element in cluster.ElementsOfCluster)
                        {
                            if (element.InCount == 0)
                            {
                                allElements.Add(element);
                            }
                        }
                    }
                    foreach (var element in allElements)
                    {
                        // A negative index means the element is not in the weighted super-matrix,
                        // and it is left out.
                        int goalColIndex = superMatricesOfNetwork.WeightedSuperMatrix.GetIndexByElementId(element.Id);
                        if (goalColIndex >= 0)
                        {
                            goalCols.Add(goalColIndex);
                        }
                    }
                }
            }
            return goalCols;
        }


        /// <summary>
        /// 创建AHP递阶层次模型
        /// </summary>
        public void NewAhpMouseEnter()
        {
            // The comment text is read from a TextBlock held in the main window's resources. Only
            // the image load below is inside the try, so a failed image only clears the preview.
            NewModelTemplateCommentText = ((TextBlock)Application.Current.MainWindow.Resources[Strings.TextBlockNewModelHirarchyComment]).Text;
            try
            {
                // A relative pack URI into the yaanp assembly's own resources.
                ImageSource imgSource = new BitmapImage(new Uri("/yaanp;component/Resources/Images/hirarchy_landscape.png", UriKind.Relative));
                ModelTypePreview = imgSource;
            }
            catch (Exception)
            {
                ModelTypePreview = null;
            }
        }

        /// <summary>
        /// Same pattern as NewAhpMouseEnter, using the network-of-sub-problems text and image.
        /// </summary>
        public void NewSimpleNetworkTemplateMouseEnter()
        {
            NewModelTemplateCommentText = ((TextBlock) Application.Current.MainWindow.Resources[Strings.TextBlockNewModelFullNetworkOfSps]).Text;
            try
            {
                ImageSource imgSource =
                    new BitmapImage(new Uri("/yaanp;component/Resources/Images/complete_network_of_sps_landscape.png",
                        UriKind.Relative));
                ModelTypePreview = imgSource;
            }
            catch (Exception)
            {
                ModelTypePreview = null;
            }
        }

        /// <summary>
        /// Same pattern, using the BOCR ANP text and image.
        /// </summary>
        public void NewBocrTemplateMouseEnter()
        {
            NewModelTemplateCommentText =
                ((TextBlock) Application.Current.MainWindow.Resources[Strings.TextBlockNewModelBocrAnp]).Text;
            try
            {
                ImageSource imgSource =
                    new BitmapImage(new Uri("/yaanp;component/Resources/Images/bocr_anp_landscape.png",
                        UriKind.Relative));
                ModelTypePreview = imgSource;
            }
            catch (Exception)
            {
                ModelTypePreview = null;
            }
        }

        /// <summary>
        /// Same pattern, using the full-model text and image.
        /// </summary>
        public void NewFullTemplateMouseEnter()
        {
            NewModelTemplateCommentText =
                ((TextBlock) Application.Current.MainWindow.Resources[Strings.TextBlockNewModelFull]).Text;
            try
            {
                ImageSource imgSource = new BitmapImage(new Uri("/yaanp;component/Resources/Images/full_landscape.png",
                    UriKind.Relative));
                ModelTypePreview = imgSource;
            }
            catch (Exception)
            {
                ModelTypePreview = null;
            }
        }

        /// <summary>
        /// 创建BOCR ANP模型
        /// </summary>
        public void NewBocrTemplateCommand()
        {
            // The scale flags are tested in the order 1–9, 1–5, 1–3, 1–2, and the first one that
            // is checked wins. If none is checked, the 1–9 scale is used.
            if (Scale19Checked)
            {
                NewBocrTemplate(ScaleType.ScaleType19);
            }
            else if (Scale15Checked)
            {
                NewBocrTemplate(ScaleType.ScaleType15);
            }
            else if (Scale13Checked)
            {
                NewBocrTemplate(ScaleType.ScaleType13);
            }
            else if (Scale12Checked)
            {
                NewBocrTemplate(ScaleType.ScaleType12);
            }
            else
            {
                NewBocrTemplate(ScaleType.ScaleType19);
            }
        }

        /// <summary>
        /// 创建BOCR ANP模型
        /// </summary>
        public void NewBocrTemplate(ScaleType scaleType)
        {
            // The BOCR template file is chosen by the exact name of the current UI culture. Any
            // culture that matches none of the three names falls back to template 1.
            string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
            if (cultureName == Strings.BocrTemplateCulture1)
            {
                OpenInner(Strings.BocrTemplate1, true, false);
            }
            else if (cultureName == Strings.BocrTemplateCulture2)
            {
                OpenInner(Strings.BocrTemplate2, true, false);
            }
            else if (cultureName == Strings.BocrTemplateCulture3)
            {
                OpenInner(Strings.BocrTemplate3, true, false);
            }
            else
            {
                OpenInner(Strings.BocrTemplate1, true, false);
            }
            // This runs after the template has been opened, so the scale the caller asked for is
            // the one left on _model. Any value outside the four cases falls back to the 1–9
            // scale.
            switch (scaleType)
            {
                case ScaleType.ScaleType19:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType19);
                    break;
                case ScaleType.ScaleType15:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType15);
                    break;
                case ScaleType.ScaleType13:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType13);
                    break;
                case ScaleType.ScaleType12:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType12);
                    break;
                default:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType19);
                    break;
            }
            // The model comes from a template file, but here it gets no document name and both
            // dirty flags are set.
            CurrentDocumentName = null;
            Dirty = true;
            ModelDirty = true;
            // A BOCR model has both a control hierarchy and networks, so the splitter, the size
            // button and both check options are enabled, and the two diagram areas are shown
            // split.
            GridSplitterEnabled = true;
            ShowDiagramSizeButton = true;
            CheckHierarchyEnabled = true;
            CheckNetworkEnabled = true;
            NormalizeCtrlAndNetworkArea();
        }

        /// <summary>
        /// 检查判断矩阵是否已经具备计算条件了
        /// </summary>
        /// <returns>true为可以开始计算，false为不能计算</returns>
        private bool CheckCanBeginCalc()
        {
            // Null or empty error lists both count as ready. Only a non-empty list or an exception
            // returns false.
            try
            {
                // The current expert's id is read here (the check finds the expert by it), so
                // CurrentExpert must be non-null even when the check is not for a group calculation.
                List<CheckErrorOfMatrix> errList = Preprocess.IsMatricesReadyForCalculate(CheckBaseConsistent, _isGroupCalc, CurrentExpert.Id, _model);
                if (errList != null)
                {
                    // The errors are always shown in the message pane. The status-bar text and the
                    // desktop alert are added only when _isChangeStatusText is set.
                    if (errList.Count > 0)
                    {
                        MatrixCheckErrors = new ObservableCollection<CheckErrorOfMatrix>(errList);
                        // The header ends with the error count; for example, 3 errors give the
                        // base header, then the information label, then "3".
                        PaneMatrixMessageHeader = _paneMessageHeaderBase + Strings.TextMatrixMessageInformation + errList.Count;
                        IsMatrixMessageActived = true;
                        if (_isChangeStatusText)
                        {
                            // The desktop alert stays up for 5000 milliseconds and links to
                            // Urls.CannotCalcPlzCheckMatrixData.
                            _model.TextOnStatusBarOfResults = Strings.TextCannotCalcPlzCheckMatrixData;
                            ApplyChangeToLeftTextOfStatusBar();
// ReSharper disable once PossibleNullReferenceException
                            UiUtilities.UiUtilities.ShowDesktopAlert(Application.Current.Resources[Strings.TextLabelDesk].ToString(), Application.Current.Resources[Strings.TextCannotCalcPlzCheckMatrixData].ToString(), 5000, Urls.CannotCalcPlzCheckMatrixData, MessageLevel.Information, true, true, _model.MainWindow, _popAlterInfoPosition);
                        }
                        return false; ;
                    }
                    else { return true; }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the check, including a null CurrentExpert, counts as "cannot
                // calculate". A fatal-error box is shown only when status-text changes are
                // enabled.
                if (_isChangeStatusText)
                {
                    _model.TextOnStatusBarOfResults = Strings.TextFatalError;
                    ApplyChangeToLeftTextOfStatusBar();
                    string title = Application.Current.Resources[Strings.TextLabelDesk].ToString();
                    MessageBox.Show(Application.Current.Resources[Strings.TextFatalError].ToString(), title, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                return false;
            }
        }

        #region Experts, weights and group calculate

        #endregion

        /// <summary>
        /// 创建只有AHP递阶层次结构的模型
        /// </summary>
        public void NewAhp()
        {
            // A hierarchy-only model has no network layer, so the splitter, the size button and
            // the network check are disabled, and the control-layer diagram fills the area.
            New(ProjectType.NoNetwork);
            GridSplitterEnabled = false;
            ShowDiagramSizeButton = false;
            CheckHierarchyEnabled = true;
            CheckNetworkEnabled = false;
            MaxCtrlDiagramArea();
        }

        /// <summary>
        /// 创建只有ANP网络层的模型
        /// </summary>
        public void NewSimpleNetworkTemplate()
        {
            // A network-only model has no control criteria, so the hierarchy check is disabled and
            // the network diagram fills the area.
            New(ProjectType.NoControlCriteria);
            GridSplitterEnabled = false;
            ShowDiagramSizeButton = false;
            CheckHierarchyEnabled = false;
            CheckNetworkEnabled = true;
            MaxNetworkDiagramArea();
        }

        /// <summary>
        /// 创建BOCR+DHGF的完整模型
        /// </summary>
        public void NewFullTemplate()
        {
            // The full model has both layers, so every option is enabled and the default split
            // layout is restored, as in NewBocrTemplate.
            New(ProjectType.AllTypeNetwork);
            GridSplitterEnabled = true;
            ShowDiagramSizeButton = true;
            CheckHierarchyEnabled = true;
            CheckNetworkEnabled = true;
            NormalizeCtrlAndNetworkArea();
        }

    }
}
