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
            // Row 0 holds the control-layer diagram. Its maximum height is the grid height minus
            // 32, which leaves room for the 6-pixel splitter and the network row.
            this._gridAnpModel.RowDefinitions[0].MinHeight = 26;

            var availableHeight = this._gridAnpModel.ActualHeight - 32;

            // Before the grid is laid out, ActualHeight can be 0, and 0 − 32 is negative. A
            // negative value is not a valid MaxHeight, so the old maximum is kept in that case.
            if (availableHeight > 0)
            {
                this._gridAnpModel.RowDefinitions[0].MaxHeight = availableHeight;
            }
            // This resets the default layout: 229 pixels for the control layer, a 6-pixel splitter
            // row, and the network area taking all remaining space.
            this._gridAnpModel.RowDefinitions[0].Height = new GridLength(229, GridUnitType.Pixel);
            this._gridAnpModel.RowDefinitions[1].Height = new GridLength(6, GridUnitType.Pixel);
            this._gridAnpModel.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);

            // The maximized flags are cleared so they match the restored layout, and both diagrams
            // return to 100% zoom.
            IsNetworkDiagramMaximumed = false;
            IsControlLayerDiagramMaxiumed = false;

            _model.DiagramControlLayer.Zoom = 1;
            _model.DiagramMain.Zoom = 1;
        }

        /// <summary>
        /// Each MouseLeave handler clears both the text and the preview, so no template's preview
        /// stays visible after the pointer leaves.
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
        /// Returns the weighted-supermatrix column indices of every element with no incoming links
        /// in the network whose control criterion matches the supermatrix's network. The result is
        /// empty when either argument, the network list or the matching network's clusters are
        /// null, or when no network matches.
        /// </summary>
        private List<int> GetGoalIndexColumns(AnpModel modelAnpModelData, SuperMatricesOfNetwork superMatricesOfNetwork)
        {
            List<int> goalCols = new List<int>();
            if ((superMatricesOfNetwork != null) && (modelAnpModelData != null) && (modelAnpModelData.Networks != null))
            {
                AnpNetwork goalNetwork = null;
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

                    // Despite its name, this list keeps only the elements whose InCount is zero,
                    // because those are treated as goal columns. The cluster-level list built
                    // above is not used afterward.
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
                        int goalColIndex = superMatricesOfNetwork.WeightedSuperMatrix.GetIndexByElementId(element.Id);
                        // A negative index means the element has no column in the weighted
                        // supermatrix, so it is skipped instead of being added as an invalid
                        // column.
                        if (goalColIndex >= 0)
                        {
                            goalCols.Add(goalColIndex);
                        }
                    }
                }
            }
            return goalCols;
        }

    }
}
