/*
 * Main-window commands that turn the weights shown in the result grid into other outputs: a
 * survey-wizard dialog or an exported weights file. Both commands first require an open project
 * and non-null grid rows. The survey command labels each row, looks up the matching model
 * element's XML in the ANP model data and hands the rows, plus AHP calculation results for AHP
 * projects, to the wizard. The export command writes one "name, separator, value" line per row to
 * a file the user picks. The rest are list-backed calculation-result properties and survey option
 * properties that raise change notifications for the bound view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using AnpLib;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using Common.DataStruct;
using FensaZa;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.FunctionDialogs;
using yaanp.Models;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.MessageBox;

namespace yaanp.ViewModels
{
    public partial class MainViewModel: Screen
    {
        /// <summary>
        /// Builds one (label, element XML, weight) triple per grid row and opens the survey wizard
        /// modally. With no project, a warning is shown; with no rows, it returns silently.
        /// </summary>
        public void ButtonWeightDataGenFceSurvey()
        {
            // Becomes true once two rows share an element name, so that every label also carries
            // its cluster name.
            var flag = false;
            if (_model == null)
            {
                MessageBox.Show(rm.GetString("PleaseCreateOrOpenAProjectFirst"), rm.GetString("ToolTip"),MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (_data2View == null)
            {
                return;
            }
            var list = new List<StringStringDoubleTriple>(_data2View.Count);
            // The duplicate scan runs only for non-AHP projects, so AHP labels are always the bare
            // element name.
            if (_model.ModelType != ProjectType.Ahp)
            {
                var list2 = new List<string>(_data2View.Count);
                foreach (var element in _data2View)
                {
                    // Linear search of the names seen so far. The outer loop stops at the first
                    // repeat, since one repeat is enough to set the flag.
                    foreach (var text in list2)
                    {
                        if (text != element.ElementName)
                            continue;
                        flag = true;
                        break;
                    }
                    if (flag)
                    {
                        break;
                    }
                    list2.Add(element.ElementName);
                }
            }
            foreach (var data2View in _data2View)
            {
                // For example, element "Cost" in cluster "Budget" becomes "Cost(Budget)" when the
                // flag is set, and "Cost" otherwise.
                var text2 = flag ? data2View.ElementName + "(" + data2View.ClusterName + ")" : data2View.ElementName;
                // Stays empty when no element matches the row's name, or when several match and
                // none of them sits in the row's cluster.
                var text3 = "";
                // The model data is cast to AnpModel whatever the project type, so the AHP branch
                // uses the same lookup.
                var enumerable = ((AnpModel) _model.AnpModelData).GetElementIdByElementMainText(data2View.ElementName);
                if (enumerable != null)
                {
                    // A single match is used directly, without checking its cluster against the
                    // row's cluster name.
                    if (enumerable.Count() == 1)
                    {
                        var modelElement = ((AnpModel) _model.AnpModelData).GetElementById(enumerable.First());
                        if (modelElement != null)
                        {
                            text3 = modelElement.ToXmlString();
                        }
                    }
                    else if (enumerable.Count() > 1)
                    {
                        // Several elements share this main text, so only those whose cluster's
                        // name equals the row's cluster name are kept.
                        var list3 = new List<string>();
                        var enumerator2 = enumerable.GetEnumerator();
                        while (enumerator2.MoveNext())
                        {
                            var id = enumerator2.Current;
                            var modelElement2 = ((AnpModel) _model.AnpModelData).GetElementById(id);
                            var basicJudgementMatrix = ((AnpModel) _model.AnpModelData).GetClusterOfNode(id);
                            // Elements outside any cluster are skipped rather than matched.
                            if (basicJudgementMatrix == null)
                            {
                                continue;
                            }
                            if (data2View.ClusterName != basicJudgementMatrix.MainText)
                            {
                                continue;
                            }
                            list3.Add(modelElement2.ToXmlString());
                        }
                        // Picks the longest XML string among the cluster matches. Ties keep the
                        // earlier one, because equal lengths are skipped: lengths 40, 55, 55
                        // select the first 55.
                        foreach (var element2 in list3)
                        {
                            if (element2.Length <= text3.Length)
                            {
                                continue;
                            }
                            text3 = element2;
                        }
                    }
                }
                // The label, the element XML (possibly empty) and the row's weight travel together
                // into the wizard.
                var item = new StringStringDoubleTriple(text2, text3, data2View.Val);
                list.Add(item);
            }
            WindowsFceSurveyWizard dialog;
            // Only AHP projects pass the diagram layer, the model and this calculation's result
            // matrices and final results. Other project types pass null for all four.
            if (_model.ModelType != ProjectType.Ahp)
            {
                dialog = new WindowsFceSurveyWizard(list, ColorOfAccentBrush, _model.ModelType, null, null, null, null);
            }
            else
            {
                dialog = new WindowsFceSurveyWizard(list, ColorOfAccentBrush, _model.ModelType, DiagramControlLayer,
                    (AnpModel) _model.AnpModelData, _resultMatricesOfAhpOfThisCalculation, _finalResultsOfAhpOfThisCalculation);
            }
            // Owned by the main window and shown modally, so this method returns only after the
            // wizard closes.
            dialog.Owner = _mainViewWindow;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Exports the grid weights as text lines. The suggested file name comes from the current
        /// document name, and success is announced by a desktop alert.
        /// </summary>
        public void ButtonWeightDataGenWeightData()
        {
            var num = -1;
            if (_model == null)
            {
                MessageBox.Show(rm.GetString("PleaseCreateOrOpenAProjectFirst"), rm.GetString("ToolTip"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (_data2View == null)
            {
                return;
            }
            var filter = rm.GetString("UnreadableKey1");
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog {Filter = filter + "UnreadableText1"};
            saveFileDialog.Title = rm.GetString("UnreadableKey2");
            // A document name with no dot stops the export with a warning before the save dialog
            // opens.
            num = CurrentDocumentName.LastIndexOf(".");
            if (num < 0)
            {
                MessageBox.Show(rm.GetString("UnreadableKey3"), rm.GetString("ToolTip"), MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }
            // Keeps only the text after the last dot. For "proj.x" this gives "x", which is then
            // cut at the first match of the searched text counted from the end, if there is one.
            var file = CurrentDocumentName.Substring(num + 1);
            var extensionIndex = file.LastIndexOf("UnreadableText2");
            if (extensionIndex >= 0)
            {
                file = file.Substring(0, extensionIndex);
            }
            saveFileDialog.FileName = file + "csv";
            // ShowDialog returns a nullable bool, so Cancel (false) and null both end the export.
            var nullable = saveFileDialog.ShowDialog();
            if (nullable != true)
            {
                return;
            }
            var defaultFileName = saveFileDialog.FileName;
            if (defaultFileName == null)
            {
                return;
            }
            try
            {
                // The writer is disposed before the stream; disposing it flushes the buffered
                // lines into the file.
                var stream = saveFileDialog.OpenFile();
                try
                {
                    var streamWriter = new StreamWriter(stream);
                    try
                    {
                        foreach (var data2View in _data2View)
                        {
                            file = data2View.ElementName;
                            // This sequence inside an element name is replaced with the configured
                            // new-line characters before the row is written.
                            if (file.Contains("UnreadableText3"))
                            {
                                file = file.Replace("UnreadableText3", Common.Consts.EnterNewLineChars);
                            }
                            // Each line is the element name, the weights file separator and the
                            // weight converted by string concatenation.
                            streamWriter.WriteLine(file + Const.WeightsDataFileSeparator +
                                                   data2View.Val);
                        }
                    }
                    finally
                    {
                        if (streamWriter != null)
                        {
                            ((IDisposable) streamWriter).Dispose();
                        }
                    }
                }
                finally
                {
                    if (stream != null)
                    {
                        ((IDisposable) stream).Dispose();
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(rm.GetString("FileIsLocked"), rm.GetString("ToolTip"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            var text = rm.GetString("ExportWeightsSucceed");
            var text2 = rm.GetString("MetaDecMokCanbeImported");
            // The alert stays for 5000 ms and shows the saved path after the import hint.
            UiUtilities.UiUtilities.ShowDesktopAlert(text, text2 + "UnreadableText4" + defaultFileName, 5000, Urls.RenvaTorOfficalWeb,
                UiUtilities.MessageLevel.Information, true, true, _model.AppWindowMain, _popAlterInfoPosition);
        }

        /// <summary>
        /// Only shows a prompt; no calculation is run here.
        /// </summary>
        public void ButtonWeightedCalc()
        {
            MessageBox.Show(rm.GetString("PleaseSelectDorsarixCalcFile"));
        }

        /// <summary>
        /// The setter empties the backing store and copies the items of value into it instead of
        /// replacing the reference. A list obtained earlier from the getter therefore sees the new
        /// items.
        /// </summary>
        private List<JudgementMatrix4Calc> _aggregatedMatricesOfThisCalculation
        {
            get
            {
                return cq;
            }
            set
            {
                cq.Clear();
                cq.AddRange(value);
            }
        }

        /// <summary>
        /// Same copy-in setter as the aggregated matrices. The survey command passes this list to
        /// the wizard for AHP projects.
        /// </summary>
        private List<JudgementMatrix4Calc> _resultMatricesOfAhpOfThisCalculation
        {
            get
            {
                return cr;
            }
            set
            {
                cr.Clear();
                cr.AddRange(value);
            }
        }

        /// <summary>
        /// Same copy-in setter. The survey command passes these final AHP results to the wizard.
        /// </summary>
        private List<AhpResultItem> _finalResultsOfAhpOfThisCalculation
        {
            get
            {
                return cs;
            }
            set
            {
                cs.Clear();
                cs.AddRange(value);
            }
        }

        /// <summary>
        /// Plain accessor with no change notification. SelectPwQuestionsInSurvey needs it set
        /// before being turned on.
        /// </summary>
        public RadGridView GridViewExcelJmSelect
        {
            get
            {
                return _gridViewExcelJmSelect;
            }
            set
            {
                _gridViewExcelJmSelect = value;
            }
        }

        /// <summary>
        /// Replaces the list reference and notifies the view, so bindings re-read the whole
        /// collection.
        /// </summary>
        public List<IdTextPairWithSelection> ExcelJudgmentMatrices
        {
            get
            {
                return _excelJudgmentMatrices;
            }
            set
            {
                _excelJudgmentMatrices = value;
                NotifyOfPropertyChange(() => ExcelJudgmentMatrices);
            }
        }

        public bool SelectPwQuestionsInSurvey
        {
            get
            {
                return _selectPwQuestionsInSurvey;
            }
            set
            {
                // Turning the option on clears the grid's selected matrices, so the grid must
                // already be assigned. Turning it off leaves the selection as it is.
                _selectPwQuestionsInSurvey = value;
                if (_selectPwQuestionsInSurvey)
                {
                    _gridViewExcelJmSelect.SelectedItems.Clear();
                }
                NotifyOfPropertyChange(() => SelectPwQuestionsInSurvey);
            }
        }

        /// <summary>
        /// This and the following survey options only store the value and raise a change
        /// notification; nothing here validates them.
        /// </summary>
        public bool IsSurveyWithModelDiagram
        {
            get
            {
                return _isSurveyWithModelDiagram;
            }
            set
            {
                _isSurveyWithModelDiagram = value;
                NotifyOfPropertyChange(() => IsSurveyWithModelDiagram);
            }
        }

        public bool IsSurveyModelDiagramVertical
        {
            get
            {
                return _isSurveyModelDiagramVertical;
            }
            set
            {
                _isSurveyModelDiagramVertical = value;
                NotifyOfPropertyChange(() => IsSurveyModelDiagramVertical);
            }
        }

        public bool IsSurveyCommentEditable
        {
            get
            {
                return _isSurveyCommentEditable;
            }
            set
            {
                _isSurveyCommentEditable = value;
                NotifyOfPropertyChange(() => IsSurveyCommentEditable);
            }
        }

        public bool IsAdjustLineHeightOfSurvey
        {
            get
            {
                return _isAdjustLineHeightOfSurvey;
            }
            set
            {
                _isAdjustLineHeightOfSurvey = value;
                NotifyOfPropertyChange(() => IsAdjustLineHeightOfSurvey);
            }
        }

        public bool IsCustomCreateData
        {
            get
            {
                return _isCustomCreateData;
            }
            set
            {
                _isCustomCreateData = value;
                NotifyOfPropertyChange(() => IsCustomCreateData);
            }
        }

        /// <summary>
        /// Stored as given, null or empty included, and then announced to the view.
        /// </summary>
        public string SurveyTitle
        {
            get
            {
                return _surveyTitle;
            }
            set
            {
                _surveyTitle = value;
                NotifyOfPropertyChange(() => SurveyTitle);
            }
        }

        public string SurveySummarySubTitle
        {
            get
            {
                return _surveySummarySubTitle;
            }
            set
            {
                _surveySummarySubTitle = value;
                NotifyOfPropertyChange(() => SurveySummarySubTitle);
            }
        }
    }
}
