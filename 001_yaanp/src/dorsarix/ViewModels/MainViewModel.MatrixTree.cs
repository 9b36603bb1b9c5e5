using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Diagrams.Core;
using yaanp.DataStructures;
using yaanp.Models;
using yaanp.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace yaanp.ViewModels
{
    /// <summary>
    ///  main view model
    /// 
    /// </summary>
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Write-only. The tree is handed in from outside and kept in the backing field.
        /// </summary>
        public RadTreeView MatrixTree
        {
            set { _matrixTree = value; }
        }

    }
}
