// Out of the build: WindowsFceSurveyWizard.GetAhpModelXml, moved unchanged from WindowsFceSurveyWizard.xaml.cs.
// It calls DiagramXmlHelper.GetDiagramDataString, and DiagramXmlHelper stays out because it needs the hidden-string
// decoder. Nothing calls GetAhpModelXml (it gave the AHP diagram's XML for the survey's result sheet).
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
        /// 问卷调查的考核结果要求的ahp结果
        /// </summary>
        private string GetAhpModelXml(List<ModelElement> elements, List<ModelConnection> connections)
        {
            // The elements and connections parameters go unused; the XML always comes from the
            // diagram given to the constructor, which may be null.
            return DiagramXmlHelper.GetDiagramDataString(_diagramAhp);
        }
    }
}
