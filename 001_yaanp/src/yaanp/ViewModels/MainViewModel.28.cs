/*
 * Handles the Next button of the Wjx survey wizard, acting on the page index being left. Page 0
 * gathers every name in the loaded ANP model, rejects reserved text and duplicate names, and then
 * either loads the matrix list for per-matrix settings or, with default settings, builds the
 * survey text at once and jumps to page 3. Page 1 turns the matrices picked in _gridViewJmSelect
 * into single-choice entries stored in JmsToWjxSurvey. Page 2 keeps only the model's pairwise
 * comparisons for the picked matrices and builds the survey text from them. Page 3 copies that
 * text to the clipboard and moves to page 4.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using Common.DataStruct;
using Common.WjxSurvey;
using Telerik.Windows.Controls;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// 问卷星向导下一步.
        /// </summary>
        public void WjxWizardNext(NavigationButtonsEventArgs e)
        {
            // Each case handles the page being left. A case that returns early leaves
            // e.SelectedPageIndex as it came in. Cases 0 and 3 may overwrite it to jump ahead.
            switch (e.SelectedPageIndex)
            {
                case 0:
                    {
                        // Refreshes command CanExecute state; this runs even when no model is
                        // loaded.
                        CommandManager.InvalidateRequerySuggested();
                        // With no model loaded there is nothing to count or scan: the step stops here.
                        if (_model.AnpModelData == null)
                        {
                            MessageBox.Show("未载入任何模型, 请载入后重试", "无可用模型", MessageBoxButton.OK, MessageBoxImage.Stop);
                            return;
                        }
                        // The network count decides naming below. With more than one network,
                        // cluster and element names carry the name of the network's control
                        // criterion as a prefix.
                        var networkNumber = GetNetworkNumber();
                        // Holds every name checked for duplicates, in the qualified form built
                        // below: control-layer names as they are, then cluster and element names.
                        var names = new List<string>();

                        if (_model.AnpModelData.CtrlLayerElements != null)
                        {
                            foreach (var ctrl in _model.AnpModelData.CtrlLayerElements)
                            {
                                if (ctrl == null) continue;

                                // Reserved text in any name ends the whole step: the backstage
                                // closes, the ribbon goes back to its first tab, and no survey
                                // text is produced. Every reserved-text check below exits the same
                                // way.
                                if (!CheckReservedTextOfName(ctrl.MainText))
                                {
                                    IsBackstageOpen = false;
                                    _ribbonViewMain.SelectedIndex = 0;
                                    return;
                                }

                                names.Add(ctrl.MainText);
                            }
                        }

                        if (_model.AnpModelData.Networks != null)
                        {
                            foreach (var an in _model.AnpModelData.Networks)
                            {
                                if (an?.Clusters == null) continue;
                                foreach (var cls in an.Clusters)
                                {
                                    if (cls == null) continue;

                                    string networkName;
                                    string str;
                                    // Worked example. With two networks, control criterion "C1",
                                    // cluster "K" and element "E", names gets "C1::K" and
                                    // "C1::K::E". With one network it gets "K" and "K::E".
                                    if (networkNumber > 1)
                                    {
                                        try
                                        {
                                            networkName = _model.AnpModelData.GetElementById(an.CtrlCriterionId).MainText;
                                            if (!CheckReservedTextOfName(networkName))
                                            {
                                                IsBackstageOpen = false;
                                                _ribbonViewMain.SelectedIndex = 0;
                                                return;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // A failed lookup is not an error here. It leaves
                                            // networkName null, so this cluster and its elements
                                            // fall back to the unprefixed single-network form.
                                            networkName = null;
                                        }

                                        str = networkName == null
                                            ? cls.MainText
                                            : $"{networkName}::{cls.MainText}";

                                        // This check runs only after the network name has passed.
                                        // If it fails, the method returns before str is added.
                                        if (!CheckReservedTextOfName(cls.MainText))
                                        {
                                            IsBackstageOpen = false;
                                            _ribbonViewMain.SelectedIndex = 0;
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        networkName = null;
                                        str = cls.MainText;
                                    }

                                    names.Add(str);

                                    if (cls.ElementsOfCluster != null)
                                    {
                                        foreach (var elm in cls.ElementsOfCluster)
                                        {
                                            if (elm == null) continue;

                                            if (!CheckReservedTextOfName(elm.MainText))
                                            {
                                                IsBackstageOpen = false;
                                                _ribbonViewMain.SelectedIndex = 0;
                                                return;
                                            }

                                            // networkName is null either for a single network or
                                            // after a failed lookup, and both cases give the
                                            // two-part cluster::element name.
                                            if (networkName == null)
                                            {
                                                names.Add($"{cls.MainText}::{elm.MainText}");
                                                continue;
                                            }

                                            names.Add($"{networkName}::{cls.MainText}::{elm.MainText}");
                                        }
                                    }
                                }
                            }
                        }

                        // 检查重名.
                        var hasDuplicate = false;
                        // Compares every pair by ordinal, case-sensitive equality, which is
                        // quadratic in the name count. The outer loop stops after the first match.
                        // Example: for ["A","B","A"], i = 0 meets j = 2 and sets hasDuplicate. Two
                        // null names also count as equal.
                        for (var i = 0; i < names.Count && !hasDuplicate; i++)
                        {
                            for (var j = 0; j < names.Count; j++)
                            {
                                if (j == i) continue;
                                if (!string.Equals(names[i], names[j])) continue;
                                hasDuplicate = true;
                                break;
                            }
                        }

                        if (hasDuplicate)
                        {
                            const string lineEnds = "\r\n";
                            // Joins five localized lines from application resources with CRLF,
                            // leaving a blank line before the last one.
                            var message = string.Concat(new[]
                            {
                                Application.Current.Resources["LanguageHandledContent:BackstageReportWjxDuplicateNameLine1"].ToString(),
                                lineEnds,
                                Application.Current.Resources["LanguageHandledContent:BackstageReportWjxDuplicateNameLine2"].ToString(),
                                lineEnds,
                                Application.Current.Resources["LanguageHandledContent:BackstageReportWjxDuplicateNameLine3"].ToString(),
                                lineEnds,
                                Application.Current.Resources["LanguageHandledContent:BackstageReportWjxDuplicateNameLine4"].ToString(),
                                lineEnds + lineEnds,
                                Application.Current.Resources["LanguageHandledContent:BackstageReportWjxDuplicateNameLine5"].ToString()
                            });
                            var caption = Application.Current.Resources["LanguageHandledContent:BackstageReportWjxDuplicateNameCaption"].ToString();
                            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            // After the warning, the step exits the same way as a failed
                            // reserved-text check.
                            IsBackstageOpen = false;
                            _ribbonViewMain.SelectedIndex = 0;
                            return;
                        }

                        // The out value is discarded; only the list of pairwise comparisons is
                        // used.
                        var pwInfos = GetPairwiseInfomations(networkNumber, out _);

                        // With non-default settings, the step only loads WjxJudgmentMatrices and
                        // returns without changing e.SelectedPageIndex. The survey text is built
                        // later in case 2 from the user's selection.
                        if (!_isWjxDefaultSetting)
                        {
                            WjxJudgmentMatrices = GetMatrixInfoForSurveySettings();
                            return;
                        }

                        // Localized fragments passed to the generator. The spaces added around
                        // them are part of the generated text.
                        var startNumber = Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyNumberLineSuffix"].ToString();
                        var information = Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyMajorPrefix"] + " ";
                        var surveyName = Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyName"] + " ";
                        var describe = " " + Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyDescription"] + " ";
                        var surveyType = " " + Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyType"];

                        int count;
                        // Maps the pairwise scale to the count passed to the generator: OneTo9
                        // gives 9, OneTo5 gives 5, OneTo3 gives 3 and Quaternary gives 2. Any
                        // other scale falls back to 5. Case 2 repeats this mapping, so both must
                        // change together.
                        switch (_model.PairwiseScaleType.TypeOfScale)
                        {
                            case ScaleType.OneTo9:
                                count = 9;
                                break;

                            case ScaleType.OneTo5:
                                count = 5;
                                break;

                            case ScaleType.OneTo3:
                                count = 3;
                                break;

                            case ScaleType.Quaternary:
                                count = 2;
                                break;

                            default:
                                count = 5;
                                break;
                        }

                        // Every pairwise comparison of the model goes into the survey, with the
                        // question type GetPairwiseInfomations gave it.
                        WjxSurveyText = SurveyTextGenerator.Generate(pwInfos, count, startNumber, information,
                            surveyName, describe, surveyType);
                        // With default settings no matrix selection is needed, so pages 1 and 2
                        // are skipped and the wizard jumps to page 3.
                        e.SelectedPageIndex = 3;
                        break;
                    }
                case 1:
                    {
                        // Without a grid or a selection, the step returns and JmsToWjxSurvey keeps
                        // its earlier value.
                        if (_gridViewJmSelect == null) return;
                        if (_gridViewJmSelect.SelectedItems == null) return;

                        var tempList = new List<IdTextPairWithQuestionType>();

                        // 获取问题类型.
                        foreach (var item in _gridViewJmSelect.SelectedItems)
                        {
                            // Rows of any other type are skipped, so the list holds only picked
                            // matrices, in the order the grid returns them.
                            if (!(item is IdTextPairWithSelection)) continue;
                            var temp = (IdTextPairWithSelection) item;
                            // Every picked matrix starts as a single-choice question. Its id is
                            // later matched against each comparison's JudgmentMatrixUuid in case
                            // 2.
                            tempList.Add(new IdTextPairWithQuestionType(temp.Id, temp.Text, temp.Prefix, QuestionType.SingleChoice));
                        }

                        // Case 2 builds the survey from this list.
                        JmsToWjxSurvey = tempList;
                        break;
                    }
                case 2:
                    {
                        // Case 1 has to have produced a list first; without one, nothing is
                        // generated.
                        if (_jmsToWjxSurvey == null) return;

                        if (_model.AnpModelData == null)
                        {
                            MessageBox.Show("未载入任何模型, 请载入后重试", "无可用模型", MessageBoxButton.OK, MessageBoxImage.Stop);
                            return;
                        }

                        var networkNumber = GetNetworkNumber();
                        // The pairwise list is rebuilt from the current model here rather than
                        // reused from case 0.
                        var pwInfos = GetPairwiseInfomations(networkNumber, out _);
                        var pwiToWjxSurvey = new List<PairwiseInformation>();

                        // A null list ends the step with no survey text.
                        if (pwInfos == null) return;

                        // The output follows the order of pwInfos, not the order of the selection.
                        foreach (var pwi in pwInfos)
                        {
                            foreach (var jm in _jmsToWjxSurvey)
                            {
                                // Matches by matrix id, ordinal comparison. Each pairwise
                                // entry takes the question type of the first selected matrix with equal id,
                                // then stops. Entries with no match are dropped, so an empty
                                // selection yields an empty survey.
                                if (!string.Equals(pwi.JudgmentMatrixUuid, jm.Id)) continue;
                                // Names come from the model's comparison entry, while the question
                                // type and id come from the selected matrix.
                                var temp = new PairwiseInformation(jm.QuesType, jm.Id, pwi.JudgmentMatrixName, pwi.Element1Name, pwi.Element2Name);
                                pwiToWjxSurvey.Add(temp);
                                break;
                            }
                        }

                        var startNumber = Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyNumberLineSuffix"].ToString();
                        var information = Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyMajorPrefix"] + " ";
                        var surveyName = Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyName"] + " ";
                        var describe = " " + Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyDescription"] + " ";
                        var surveyType = " " + Application.Current.Resources["LanguageHandledContent:BackstageReportSetWjxSurveyType"];

                        int count;
                        switch (_model.PairwiseScaleType.TypeOfScale)
                        {
                            case ScaleType.OneTo9:
                                count = 9;
                                break;

                            case ScaleType.OneTo5:
                                count = 5;
                                break;

                            case ScaleType.OneTo3:
                                count = 3;
                                break;

                            case ScaleType.Quaternary:
                                count = 2;
                                break;

                            default:
                                count = 5;
                                break;
                        }

                        // Unlike case 0, this path leaves e.SelectedPageIndex as it came in.
                        WjxSurveyText = SurveyTextGenerator.Generate(pwiToWjxSurvey, count, startNumber, information,
                            surveyName, describe, surveyType);
                        break;
                    }
                case 3:
                    {
                        // Copies the survey text to the clipboard and refreshes command state,
                        // then jumps to page 4.
                        WjxCopyToClipboard();
                        CommandManager.InvalidateRequerySuggested();
                        e.SelectedPageIndex = 4;
                        break;
                    }
            }
        }
    }
}
