using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using AnpLib;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using Common.Anp;
using Common.Settings;
using LicenseHelper;
using FensaZa;
using Microsoft.Win32;
using NPOI.SS.Formula.Functions;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Diagrams.Core;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.UiUtilities;
using Control = System.Windows.Controls.Control;
using Cursors = System.Windows.Input.Cursors;
using MessageBox = Telerik.Windows.Controls.RadWindow;
using MouseButton = System.Windows.Input.MouseButton;
using Panel = System.Windows.Controls.Panel;
using Point = System.Windows.Point;
using UIElement = System.Windows.UIElement;
using Window = Telerik.Windows.Controls.RadWindow;
using WindowStartupLocation = System.Windows.WindowStartupLocation;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region New

        #endregion

        #region Delete

        public void Delete()
        {
        }
        #endregion

        #region Open

        #endregion

        #region MyRegion

        #endregion

        #region Save

        private void Diagram_ShapeDefaultMouseLeave(object sender, Telerik.Windows.Diagrams.Core.ShapeMouseEventArgs e)
        {
            (sender as RadDiagram).BackgroundBrush = new SolidColorBrush(Colors.White);
        }

        private void Diagram_ShapeDefaultMouseEnter(object sender, Telerik.Windows.Diagrams.Core.ShapeMouseEventArgs e)
        {
            (sender as RadDiagram).BackgroundBrush = new SolidColorBrush(Colors.Red);
        }

        #endregion

        #region Yaanp to SuperDecision

        #endregion

        #region IO

        private void SaveToLog()
        {
        }
        #endregion

        #region 

        #endregion

        #region  Package ARG

        #endregion








        #region
        public void TranslateApp()
        {
        }
        #endregion
    }
}
