/*
 * Command handlers for the main view model's ribbon and buttons; every dialog text except a few
 * fixed literals is looked up by key in the application resources. The formula-setting handler
 * checks that the project is an ANP or control ANP model with control layers, builds a variable
 * list from the last control layer's criteria, and opens a formula editor whose accepted result is
 * stored on the model. The license-transfer handler asks for confirmation twice, asks for a text
 * file path, invalidates the license, and then writes identifying lines to that file. The two
 * remaining handlers only start a process or show a message from a fixed string.
 */
namespace yaanp.ViewModels
{
    using System;
    using License;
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
            // The fixed string is passed to Process.Start, which hands it to the shell to open.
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

            // Each early return below shows the same "Meet_condition" message, so the user sees
            // one hint whichever condition fails.
            if (ModelType != ProjectType.ANP && ModelType != ProjectType.ControlANP)
            {
                MessageBox.Show(content, title,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // The cast to AnpModel throws if AnpModelData is another type. The null check must run
            // before the Count check, which would otherwise throw.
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

            // At least two criteria are required; a last layer with zero or one criterion ends
            // here without opening the editor.
            if (listVariable.Count <= 1)
            {
                MessageBox.Show(content, title,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            WindowCtrlElementFormulaEditor window;
            window = new WindowCtrlElementFormulaEditor(listVariable,
                _model.CtrlCriteriaFormulaInfo);
            window.FormulaInfo = _model.CtrlCriteriaFormulaInfo;

            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null (window closed) as a cancel and leaves the model untouched.
            bool? bResult = window.ShowDialog();
            bool bValidValue = true;

            if (bResult == bValidValue)
            {
                // These notifications refresh the bound properties that depend on the formula.
                // Dirty marks the project as having unsaved changes.
                _model.CtrlCriteriaFormulaInfo = window.FormulaInfo;
                NotifyOfPropertyChange(() => VariablesOfFormula);
                NotifyOfPropertyChange(() => VariablesOfNetworkAlternative);
                NotifyOfPropertyChange(() => IntegerFormula);
                NotifyOfPropertyChange(() => AlternativesOfModel);
                Dirty = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ButtonTransferLicense()
        {
            string content =
                Application.Current.Resources[@"Transfer_License_Question"].ToString();
            string detail =
                Application.Current.Resources[@"Transfer_License_Hint"].ToString();
            string title =
                Application.Current.Resources[@"Confirm"].ToString();

            // This is the first of two Yes/No confirmations, and any answer other than Yes returns
            // before anything changes. The second confirmation adds the irreversibility warning.
            if (MessageBox.Show(content + Environment.NewLine + detail, title,
                    MessageBoxButton.YesNo, MessageBoxImage.Question)
                != MessageBoxResult.Yes)
            {
                return;
            }

            content =
                Application.Current.Resources[@"Transfer_License_Warning"].ToString();
            detail =
                Application.Current.Resources[@"Transfer_License_Continue"].ToString();
            string warning =
                Application.Current.Resources[@"Transfer_License_Irreversible"].ToString();
            title =
                Application.Current.Resources[@"Warning"].ToString();

            if (MessageBox.Show(
                    content + Environment.NewLine + warning +
                    Environment.NewLine + Environment.NewLine + detail,
                    title, MessageBoxButton.YesNo, MessageBoxImage.Question)
                != MessageBoxResult.Yes)
            {
                return;
            }

            string fileType =
                Application.Current.Resources[@"License_Info_File"].ToString();

            SaveFileDialog sfd1 = new SaveFileDialog();
            sfd1.Filter = fileType + @" (*.txt)|*.txt";

            sfd1.Title =
                Application.Current.Resources[@"Save_License_Info_File"].ToString();
            string text;

            // As with the formula editor, a null or false result from the save dialog counts as a
            // cancel.
            bool? bResult = sfd1.ShowDialog();
            bool bValidLicense = true;

            if (bResult != bValidLicense)
            {
                return;
            }

            string fileName = sfd1.FileName;
            if (null == fileName)
            {
                return;
            }

            // The license is invalidated here, after a path is chosen but before the file is
            // opened. A null result shows an error and returns without writing anything; otherwise
            // the returned text becomes the last line of the file.
            if (null == (text = InvalidateLicense()))
            {
                content =
                    Application.Current.Resources[@"Invalidate_License_Failed"].ToString();
                title = Application.Current.Resources[@"Title"].ToString();
                MessageBox.Show(content, title, MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;
            }

            try
            {
                Stream fsTmp;
                StreamWriter swTmp;
                // Both usings dispose the writer first and then the file stream, including when a
                // write throws.
                using (
                    fsTmp = sfd1.OpenFile()
                )
                {
                    using (
                        swTmp = new StreamWriter(fsTmp)
                    )
                    {
                        // The file gets four lines in this order: the platform-id label followed
                        // by the id, the serial or a fallback literal, the product license or
                        // "Error", and the text from InvalidateLicense. If Settings is null, the
                        // null-conditional makes the first line only the label.
                        swTmp.WriteLine(
                            @"Platform_ID" +
                            (Global.Settings?.PlatformId)?.ToString()
                            );

                        if (null != _serial)
                        {
                            swTmp.WriteLine(_serial);
                        }
                        else
                        {
                            swTmp.WriteLine(@"No_license_available");
                        }

                        if (Global.ProductLicense != null)
                        {
                            swTmp.WriteLine(Global.ProductLicense);
                        }
                        else
                        {
                            swTmp.WriteLine(@"Error");
                        }

                        swTmp.WriteLine(text);
                    }
                }
            }

            catch (Exception)
            {
                content = Application.Current.Resources[@"No_write_permission"].ToString();
                title = Application.Current.Resources[@"Title"].ToString();
                // The error message appends the text from InvalidateLicense, so the user still
                // sees it when the file cannot be written.
                MessageBox.Show(
                    content + Environment.NewLine + text, title,
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // This message follows the try block, so it is shown after a successful write and also
            // after the catch has reported a failure.
            content =
                Application.Current.Resources[@"Transfer_OK"].ToString();
            title = Application.Current.Resources[@"Title"].ToString();
            MessageBox.Show(content, title,
                MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
