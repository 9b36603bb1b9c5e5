#undef DEBUG
#pragma warning disable 1591, 0109

namespace yaanp.FunctionDialogs
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Controls;
    using System.ComponentModel;
    using AnpLib.Common;
    using AnpLib.DataStructure;
    using AnpLib.JudgementMatrix;
    using Common;
    using DataStructures;
    using Models;
    using ViewModels;

    public partial class WindowSensitiveAnalysis
    {
        /// <summary>
        /// Handles a click on the relations list. It needs a view model, an idle worker,
        /// calculation data for the project type and a string selection before it starts the
        /// relation analysis.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper",
            "RedundantLogicalConditionalExpressionOperand", Justification = "增加稳定性")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper",
            "ConditionIsAlwaysTrueOrFalse", Justification = "增加稳定性")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper",
            "HeuristicUnreachableCode", Justification = "增加稳定性")]



        private void VerticalEnableUi(bool enable)
        {
            FensaZaControlLinear.IsEnabled = enable;
            ToolBarVerticle.IsEnabled = enable;
        }


    }
}
