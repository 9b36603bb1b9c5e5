using AnpLib;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Jace;
using LicenseHelper;
using Newtonsoft.Json;
using NPOI.SS.Formula;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.Models;
using Application = System.Windows.Application;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region public fields and props

        public MainModel MainModel { get { return MainModel.Instance; } }

        // 动力点正在运动的连接
        public RadDiagramConnection MainDrivePointConnection { get; set; }

        #endregion

        #region private
        /// <summary>
        /// This is the full path of the first running process whose main module name contains
        /// "yaanp.exe". Indexing [0] throws if no such process is found.
        /// </summary>
        String EXEName
        {
            get
            {
                return (from p in Process.GetProcesses()
                        where p.MainModule.ModuleName.Contains("yaanp.exe")
                        select p.MainModule.FileName).ToList()[0];
            }
        }


        /// <summary>
        /// 使容器适应其子元素的大小
        /// </summary>
        /// <param name="cs"></param>
        private void FitToChildrenOfContainerShape(RadDiagramContainerShape cs)
        {
            // An empty container is left at its current size instead of being fitted to nothing.
            if (cs.Children.Count == 0) return;

            cs.FitToChildren();
        }

        #endregion

    }

}
