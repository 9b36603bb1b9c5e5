/*
 * Builds and exports an Excel survey from the view model's survey fields and the current ANP
 * model. SurveyGenTextButtonClicked checks the title, gathers the texts, scale wording, question
 * filter and comment colour into a SurveyExportParas, asks for a target file and then calls
 * ExportToXLS. ExportToXLS renders the model diagrams to temporary JPEG files, passes them to
 * SurveyExportXLS, and deletes them afterwards. SurveyRestoreDefaultText refills the same survey
 * fields from application resources. SurveyCustomInputFieldAddingNewDataItem supplies the object
 * for each row added to the custom-input grid.
 */
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using yaanp.DataStructures;
using yaanp.Helper;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {


        /// <summary>
        /// Hands the grid a fresh CustomInfoOfSurvey with empty text and 1 as its second argument,
        /// so every added row starts from the same values whatever row was selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SurveyCustomInputFieldAddingNewDataItem(GridViewAddingNewEventArgs e)
        {
            Models.CustomInfoOfSurvey ci = new Models.CustomInfoOfSurvey("", 1);
            e.NewObject = ci;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SurveyGenTextButtonClicked()
        {
            DateTime dt;
            yaanp.Models.SurveyExportParas para;
            string noteTemplate;
            string scaleText;

            // If the title contains any of ten strings produced by DecodeString, a message built
            // from three resources joined by a decoded separator is shown and the method returns
            // before any parameters are built or a dialog opens.
            if (_surveyTitle.Contains((string)DecodeString(16764))
                || _surveyTitle.Contains((string)DecodeString(34))
                || _surveyTitle.Contains((string)DecodeString(16770))
                || _surveyTitle.Contains((string)DecodeString(16776))
                || _surveyTitle.Contains((string)DecodeString(16782))
                || _surveyTitle.Contains((string)DecodeString(16788))
                || _surveyTitle.Contains((string)DecodeString(16794))
                || _surveyTitle.Contains((string)DecodeString(16800))
                || _surveyTitle.Contains((string)DecodeString(16806))
                || _surveyTitle.Contains((string)DecodeString(16812)))
            {
                string caption = Application.Current.Resources[DecodeString(3232)].ToString();
                string firstLine = Application.Current.Resources[DecodeString(16818)].ToString();
                string lastLine = Application.Current.Resources[DecodeString(16870)].ToString();
                string middleLine = Application.Current.Resources[DecodeString(16922)].ToString();
                MessageBox.Show(string.Concat(new string[] { firstLine, (string)DecodeString(12270), middleLine, (string)DecodeString(12270), lastLine }), caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // A date set by SurveyRestoreDefaultText is reused on every export; without one, the
            // current time is taken at the moment of export.
            if (_surveyCreateDate.HasValue == false)
            {
                dt = DateTime.Now;
            }
            else
            {
                dt = _surveyCreateDate.Value;
            }

            para = new yaanp.Models.SurveyExportParas();

            para.TitleAll = _surveyTitle;
            para.TitleSummary = _surveySummarySubTitle;
            para.Summary = _surveySummaryText;
            para.TitleNote = _surveyDescriptSubTitle;
            para.Note = _surveyDescript;
            // The same description text is used for both the general note and the first
            // spreadsheet note.
            para.NoteXls1 = _surveyDescript;

            noteTemplate = Application.Current.Resources[DecodeString(16984)].ToString();
            // Picks the wording that describes the model's scale. Scale1To9 and any unlisted scale
            // type share the same resource.
            switch (_model.AnpModelData.ScaleType)
            {
                case ScaleType.Scale1To9:
                    scaleText = Application.Current.Resources[DecodeString(17016)].ToString();
                    break;
                case ScaleType.Scale02To18:
                    scaleText = Application.Current.Resources[DecodeString(17052)].ToString();
                    break;
                case ScaleType.Scale01To09:
                    scaleText = Application.Current.Resources[DecodeString(17088)].ToString();
                    break;
                case ScaleType.Exponential:
                    scaleText = Application.Current.Resources[DecodeString(17124)].ToString();
                    break;
                default:
                    scaleText = Application.Current.Resources[DecodeString(17016)].ToString();
                    break;
            }

            // Reset on each export so a filter from an earlier export is not reused. The value
            // stays null when question selection is off or the grid or its selection is missing,
            // and that null is what ExportToXLS receives.
            _jmsToExcelSurvey = null;
            if (SelectPwQuestionsInSurvey)
            {
                if (_gridViewExcelJmSelect != null && _gridViewExcelJmSelect.SelectedItems != null)
                {
                    // Only items of type IdTextPairWithSelection are counted. Others in the
                    // selection or the item list are ignored in both loops.
                    var ids = new List<string>();
                    foreach (var item in _gridViewExcelJmSelect.SelectedItems)
                    {
                        if (item is Common.DataStruct.IdTextPairWithSelection pair)
                            ids.Add(pair.Id);
                    }

                    // The rows left unselected are listed, and the export hides the listed
                    // questions, so only the selected ones show. Example: items A, B, C with B
                    // selected gives [A, C].
                    var jmIds = new List<string>();
                    foreach (var item in _gridViewExcelJmSelect.Items)
                    {
                        if (item is Common.DataStruct.IdTextPairWithSelection pair)
                        {
                            if (ids.Contains(pair.Id) == false)
                            {
                                jmIds.Add(pair.Id);
                            }
                        }
                    }

                    _jmsToExcelSurvey = jmIds;
                }
            }

            // The placeholder produced by DecodeString is replaced in the note template with the
            // scale wording chosen above.
            para.NoteXls2 = noteTemplate.Replace((string)DecodeString(15748), scaleText);
            para.TitleContent = _surveyContentSubTitle;
            para.Thanks = _surveyThanksText;
            // A new list is made from the collection, so the export parameters hold their own list
            // of entries.
            para.ExtraInfos = new List<Models.CustomInfoOfSurvey>(_customInfosOfSurvey);
            para.ExtraText = SurveyCustomCommentText;

            // The checks run in order, so if several flags are true the last one wins: Red over
            // Blue over Gray over Black. If none is true, the colour stays as the constructor set
            // it.
            if (_blackSurveyCustomCommentTextColor)
                para.ExtraTextFontColor = Models.ExtraTextColor.Black;
            if (_graySurveyCustomCommentTextColor)
                para.ExtraTextFontColor = Models.ExtraTextColor.Gray;
            if (_blueSurveyCustomCommentTextColor)
                para.ExtraTextFontColor = Models.ExtraTextColor.Blue;
            if (_redSurveyCustomCommentTextColor)
                para.ExtraTextFontColor = Models.ExtraTextColor.Red;

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = Application.Current.Resources[DecodeString(17160)].ToString() + DecodeString(17200);

            string defaultFilename;
            // Any exception from reading the project file name, for example a missing or malformed
            // path, falls back to an empty suggested name rather than aborting the export.
            try
            {
                defaultFilename = Path.GetFileNameWithoutExtension(_model.ProjectFilePathname);
            }
            catch (Exception)
            {
                defaultFilename = "";
            }
            dlg.FileName = defaultFilename;

            // Show save file dialog box
            bool? result = dlg.ShowDialog(_model.MainWindow);

            // Process save file dialog box results
            if (result == true)
            {
                string filename = dlg.FileName;

                // The editable flag is inverted because ExportToXLS expects a read-only flag.
                ExportToXLS(filename, para, _jmsToExcelSurvey, dt, !IsSurveyCommentEditable, IsAdjustLineHeightOfSurvey);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SurveyRestoreDefaultText()
        {
            // Sets a fixed creation date, which SurveyGenTextButtonClicked then uses instead of
            // the time of export.
            _surveyCreateDate = DateTime.Now;

            string defaultTitle = Application.Current.Resources["DefaultSurveyTitle"].ToString();
            string projectName;
            try
            {
                projectName = Path.GetFileNameWithoutExtension(_model.ProjectFilePathname);
            }
            catch (Exception)
            {
                projectName = "";
            }
            // Each occurrence of Common.Consts.EnterNewLineChars in the title template is replaced
            // by the project file name. If that name can't be read, the occurrence is replaced by
            // an empty string.
            SurveyTitle = defaultTitle.Replace(Common.Consts.EnterNewLineChars, projectName);

            SurveySummarySubTitle = Application.Current.Resources["SummarySubTitle"].ToString();
            SurveySummaryText = Application.Current.Resources["DefaultSurveySummaryText"].ToString();
            SurveyDescriptSubTitle = Application.Current.Resources["DescriptSubTitle"].ToString();

            string descriptTemplate;
            // The description template depends on the scale type. Scale1To9 and any unlisted type
            // both use DefaultSurveyDescript.
            switch (_model.AnpModelData.ScaleType)
            {
                case ScaleType.Scale01To09:
                    descriptTemplate = Application.Current.Resources[DecodeString(16534)].ToString();
                    break;
                case ScaleType.Scale02To18:
                    descriptTemplate = Application.Current.Resources[DecodeString(16490)].ToString();
                    break;
                case ScaleType.Exponential:
                    descriptTemplate = Application.Current.Resources[DecodeString(16578)].ToString();
                    break;
                case ScaleType.Scale1To9:
                    descriptTemplate = Application.Current.Resources["DefaultSurveyDescript"].ToString();
                    break;
                default:
                    descriptTemplate = Application.Current.Resources["DefaultSurveyDescript"].ToString();
                    break;
            }

            string scaleText = Application.Current.Resources[DecodeString(16622)].ToString();
            // The same placeholder replacement as in SurveyGenTextButtonClicked, but with a single
            // scale text from one resource whatever the scale type.
            SurveyDescript = descriptTemplate.Replace((string)DecodeString(15748), scaleText);

            SurveyContentSubTitle = Application.Current.Resources["ContentSubTitle"].ToString();
            SurveyThanksText = Application.Current.Resources["DefaultSurveyThanksText"].ToString();

            // Custom input rows and the extra comment are emptied. The colour flags are set so
            // that only Black is true, leaving exactly one colour selected.
            CustomInfosOfSurvey.Clear();
            SurveyCustomCommentText = "";

            BlackSurveyCustomCommentTextColor = true;
            GraySurveyCustomCommentTextColor = false;
            BlueSurveyCustomCommentTextColor = false;
            RedSurveyCustomCommentTextColor = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportToXLS(string filename, yaanp.Models.SurveyExportParas exportParas, List<string> jmIds, DateTime customDt, bool isCommentReadonly = true, bool autoHeightOfRelativeRow = false)
        {
            // Collects every rendered image with its display name. SurveyExportXLS receives this
            // list, and the same list drives the clean-up afterwards.
            List<ImageNameAndFilepathname> imgs = new List<ImageNameAndFilepathname>();
            string tmpPathname;
            if (IsSurveyWithModelDiagram)
            {
                // The overall diagram is rendered for every project type except
                // MaximumDiscreteTest, at 1920 by 1080. The tick count in the name keeps repeated
                // exports from colliding. If the render fails, the image is skipped silently.
                if (_model.ModelType != (ProjectType.MaximumDiscreteTest))
                {
                    tmpPathname = Path.GetTempPath() + @"DiagramDataForSurvey" + DateTime.Now.Ticks.ToString() + ".jpg";
                    if (DiagramXmlHelper.SaveDiagramToFile(_model.DiagramControlLayer, tmpPathname, 1920, 1080))
                    {
                        string name;
                        if (_model.ModelType == ProjectType.Anp)
                        {
                            name = Application.Current.Resources["AnpNetwork"].ToString();
                        }
                        else
                        {
                            name = Application.Current.Resources["HierachyNetwork"].ToString();
                        }

                        ImageNameAndFilepathname imgname = new ImageNameAndFilepathname(name, tmpPathname);
                        imgs.Add(imgname);
                    }
                }

                // For non-ANP projects, one image is added per network diagram. Each diagram is
                // matched to the first network with the same control criterion. The inner break
                // stops at that match, so a network with fewer than two clusters adds nothing for
                // its diagram.
                if (_model.ModelType != (ProjectType.Anp))
                {
                    var networkNames = new List<IdTextPair>();
                    foreach (Common.Anp.AnpNetworkDiagram diagram in _model.NetworkDiagrams)
                    {
                        foreach (AnpNetwork network in _model.Networks)
                        {
                            if (network.CtrlCriterionId.Equals(diagram.CriterionId))
                            {
                                if (network.Clusters == null || network.Clusters.Count <= 1)
                                {
                                    break;
                                }

                                string text;
                                try
                                {
                                    // If the criterion name can't be resolved, a resource error
                                    // text is used as the label instead, so one bad element does
                                    // not stop the export.
                                    text = _model.AnpModelData.GetElementById(diagram.CriterionId).MainText;
                                }
                                catch (Exception)
                                {
                                    text = Application.Current.Resources["ErrWhenReadingElementName"].ToString();
                                }

                                // The loop below loads this pair's Text as diagram data and uses
                                // its Id as the image name.
                                IdTextPair pair = new IdTextPair(text, diagram.DiagramData, "");
                                networkNames.Add(pair);
                                break;
                            }
                        }
                    }

                    // A single shared diagram control is reused for every network. It is cleared
                    // before each load so the contents of earlier networks don't carry over into
                    // later images.
                    var diagramForSurvey = _model.Diagram4SurveyExport;
                    var kCount = 0;
                    foreach (IdTextPair pair in networkNames)
                    {
                        diagramForSurvey.Clear();
                        diagramForSurvey.Load(pair.Text);
                        // kCount is added to the name because several images are written in quick
                        // succession and could share the same tick value. Example: the first two
                        // files get prefixes 0_ and 1_.
                        tmpPathname = Path.GetTempPath() + @"DiagramDataForSurvey" + kCount.ToString() + "_" + DateTime.Now.Ticks.ToString() + ".jpg";
                        kCount++;
                        if (DiagramXmlHelper.SaveDiagramToFile(diagramForSurvey, tmpPathname, 1920, 1080))
                        {
                            ImageNameAndFilepathname imgname = new ImageNameAndFilepathname(pair.Id, tmpPathname);
                            imgs.Add(imgname);
                        }
                    }
                }
            }

            // The temporary images must still exist during this call, which is why deletion only
            // happens afterwards.
            SurveyExportXLS(filename, imgs, exportParas, jmIds, customDt, isCommentReadonly, autoHeightOfRelativeRow);

            bool isDelFileFailed = false;
            // Every temporary file is attempted even after a failure. A single warning is shown at
            // the end, however many deletions failed.
            foreach (ImageNameAndFilepathname item in imgs)
            {
                try
                {
                    File.Delete(item.FilePathname);
                }
                catch
                {
                    isDelFileFailed = true;
                }
            }

            if (isDelFileFailed)
            {
                MessageBox.Show("Some temporary image files could not be deleted.", "Warning", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // The success alert depends only on _surveyWriteDataSuccessed as read after the
            // export. Failed image deletion does not suppress it.
            if (_surveyWriteDataSuccessed)
            {
                var title = Application.Current.Resources["InfomationTitle"].ToString();
                var msg = Application.Current.Resources["ExcelFileCreateSuccessNextOpenIt"].ToString()
                 + filename;
                UiUtilities.UiUtilities.ShowDesktopAlert(title, msg);
            }
        }
    }
}
