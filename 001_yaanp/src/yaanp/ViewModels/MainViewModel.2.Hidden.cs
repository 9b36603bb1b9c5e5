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
using yaanp.Enumerations;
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

        #endregion

        /// <summary>
        /// 创建只有AHP递阶层次结构的模型
        /// </summary>
        public void NewAhp()
        {
            // A hierarchy-only model has no network layer, so the splitter, the size button and
            // the network check are turned off, and the control diagram fills the whole area.
            New(ProjectType.NoNetwork);
            GridSplitterEnabled = false;
            ShowDiagramSizeButton = false;
            CheckNetworkEnabled = false;
            MaxCtrlDiagramArea();
        }

        /// <summary>
        /// 创建只有ANP网络层的模型
        /// </summary>
        public void NewSimpleNetworkTemplate()
        {
            // A network-only model has no control hierarchy, so only the network check stays
            // enabled and the network diagram fills the area.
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
            // A full model shows both the control layer and the network, so every control is
            // enabled and both areas go back to the default split.
            New(ProjectType.AllTypeNetwork);
            GridSplitterEnabled = true;
            ShowDiagramSizeButton = true;
            CheckHierarchyEnabled = true;
            CheckNetworkEnabled = true;
            NormalizeCtrlAndNetworkArea();
        }

    }
}
