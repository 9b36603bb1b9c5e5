namespace yaanp.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Caliburn.Micro;
    using AnpLib.DataStructure;
    using AnpLib.Common;
    using AnpLib.Base;
    using AnpLib.DataStructures;
    using yaanp.FunctionDialogs;
    using yaanp.Models;
    using System.Windows;
    using System.Security.Cryptography;
    using Microsoft.Win32;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using System.Windows.Controls;


    public partial class MainViewModel : Screen
    {

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ButtonMoreProfessionalInformation()
        {
            System.Diagnostics.Process.Start
                (
                @"AddProfessionalInfoURL"
                );
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RibbonMarkAllMatrixAdjustClick()
        {
            MessageBox.Show(@"Error_AdjustMatrix");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RibbonCtrlCalcFormulaSettingClick()
        {
            string content =
                Application.Current.Resources[@"Meet_condition"].ToString();
            string title = Application.Current.Resources[@"Title"].ToString();

            List<IdTextPair> listVariable = new List<IdTextPair>();

            // Only these project types have control layers, and the casts below rely on the model
            // being an AnpModel.
            if (ModelType != ProjectType.ANP && ModelType != ProjectType.ControlANP)
            {
                MessageBox.Show(content, title,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (((AnpModel)_model.AnpModelData).ControlLayers == null)
            {
                MessageBox.Show(content, title,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (((AnpModel)_model.AnpModelData).ControlLayers.Count < 1)
            {
                MessageBox.Show(content, title,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Only the last control layer supplies formula variables. Each criterion's Id is its
            // id and its Text is the display text.
            foreach (CtrlNodeInfo ctlNode in
                ((AnpModel)_model.AnpModelData).ControlLayers[
                    ((AnpModel)_model.AnpModelData).ControlLayers.Count - 1])
            {
                IdTextPair variable =
                    new IdTextPair(ctlNode.Id,
                    ctlNode.Text, @"");
                listVariable.Add(variable);
            }

            // At least two criteria are needed to combine. A single criterion gets the same
            // "condition not met" message as an empty layer.
            if (listVariable.Count <= 1)
            {
                MessageBox.Show(content, title,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            WindowCtrlElementFormulaEditor window;
            // The editor is built with the control-criteria formula and is then given the model's
            // current integer formula. Only IntegerFormula is read back.
            window = new WindowCtrlElementFormulaEditor(listVariable,
                _model.CtrlCriteriaFormulaInfo);
            window.FormulaInfo = _model.CtrlCriteriaFormulaInfo;

            bool? bResult = window.ShowDialog();
            bool bValidValue = true;

            // Changes are applied only when the editor closes with true. Cancelling leaves the
            // model and the Dirty flag as they were.
            if (bResult == bValidValue)
            {
                _model.CtrlCriteriaFormulaInfo = window.FormulaInfo;
                // These views depend on the formula, so they are refreshed before the model is
                // marked as changed.
                NotifyOfPropertyChange(() => VariablesOfFormula);
                NotifyOfPropertyChange(() => VariablesOfNetworkAlternative);
                NotifyOfPropertyChange(() => IntegerFormula);
                NotifyOfPropertyChange(() => AlternativesOfModel);
                Dirty = true;
            }
        }
    }
}
