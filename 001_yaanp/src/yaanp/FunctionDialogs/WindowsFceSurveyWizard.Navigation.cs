using System.Windows;
using FuzzyComprehensiveEvaluation.Model;
using Telerik.Windows.Controls;
using yaanp.Controls;
using yaanp.Controls.ViewModels;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    // The two handlers WindowsFceSurveyWizard.xaml names (Next, the level-type button), which follow wizard_Previous,
    // the page order of the XAML and the FCE survey wizard control beside it.
    public partial class WindowsFceSurveyWizard
    {
        /// <summary>
        /// The forward counterpart of wizard_Previous: 0 welcome, 1 spreadsheet mode, 2 online mode,
        /// 3 criteria settings (advanced mode only), 4 summary, 5 spreadsheet completion, 6 online text.
        /// The criteria are made on the way to page 3, the survey on the way from the summary, from the criteria
        /// as the survey wizard control makes them (NewCriteriaOfSurvey, GetSurveyCriteria) and the AHP results.
        /// </summary>
        private void wizard_Next(object sender, NavigationButtonsEventArgs e)
        {
            if (DataContext is WindowFceSurveyWizardViewModel ctx)
            {
                switch (Wizard.SelectedPageIndex)
                {
                    case 0:
                        if (ctx.ExcelFceChecked)
                        {
                            e.SelectedPageIndex = 1;
                        }
                        else if (ctx.WjxFceChecked)
                        {
                            e.SelectedPageIndex = 2;
                        }
                        break;
                    case 1:
                        e.SelectedPageIndex = ctx.ExcelAdvModeChecked ? 3 : 4;
                        break;
                    case 2:
                        e.SelectedPageIndex = ctx.WjxAdvModeChecked ? 3 : 4;
                        break;
                    case 4:
                        if (ctx.ExcelFceChecked)
                        {
                            e.SelectedPageIndex = 5;
                            _canChangePage = ControlFceSurveyWizard.MakeSurveyOrKeepPage(this, () => WriteExcelSurvey(ctx));
                        }
                        else if (ctx.WjxFceChecked)
                        {
                            e.SelectedPageIndex = 6;
                            _canChangePage = ControlFceSurveyWizard.MakeSurveyOrKeepPage(this, () => CreateWjxSurveyText(ctx));
                        }
                        break;
                    default: break;
                }
                if (e.SelectedPageIndex == 3)
                {
                    ctx.CriteriaOfSurvey = ControlFceSurveyWizardViewModel.NewCriteriaOfSurvey(ctx.Data, ListBoxFceLevelTypes, true);
                }
            }
        }

        private void WriteExcelSurvey(WindowFceSurveyWizardViewModel ctx)
        {
            var weights = ControlFceSurveyWizardViewModel.GetSurveyCriteria(ctx.ExcelAdvModeChecked, ctx.QuickLevelsOfExcel,
                ctx.CriteriaOfSurvey, ListBoxFceLevelTypes, ctx.Data, out var levelTypes, out var levelTypeOfCriterion);
            FceSurveyWorkbook.Write(ctx.ExcelSurveyFilename, Const.FceSurveyHeaderV2, ctx.ExcelSheetName, ctx.ExcelSurveyTitle,
                ctx.IsExcelSingleTestee ? ctx.ExcelSurveySingleTestee : "", weights, levelTypes, levelTypeOfCriterion, GetAhpMatrices(weights));
        }

        private void CreateWjxSurveyText(WindowFceSurveyWizardViewModel ctx)
        {
            var weights = ControlFceSurveyWizardViewModel.GetSurveyCriteria(ctx.WjxAdvModeChecked, ctx.QuickLevelsOfWjx,
                ctx.CriteriaOfSurvey, ListBoxFceLevelTypes, ctx.Data, out var levelTypes, out var levelTypeOfCriterion);
            var template = FceSurveyQuesGenerator.GetWjxModelTemplate(weights, levelTypes, levelTypeOfCriterion, GetAhpMatrices(weights));
            if (_diagramAhp != null)
            {
                template.ModelXml = GetAhpModelXml(null, null);
            }
            ctx.WjxSurveyCreateText = FceSurveyQuesGenerator.GetWjxSurveyText(template, ctx.IsWjxSingleTestee);
            ctx.WjxMetaDataText = FceSurveyQuesGenerator.GetWjxMetaText(template, ctx.IsWjxSingleTestee,
                ctx.IsWjxSingleTestee ? ctx.WjxSurveySingleTestee : "");
        }

        /// <summary>
        /// The AHP results the wizard was given (AHP models only) as the survey carries them: one matrix per judgement
        /// matrix with its lower elements' local weights, and each judged element below the goal as a middle weight with
        /// its weight to the goal. Elements are named by their text, as the survey's criteria are; the goal keeps its id,
        /// which becomes the weights' goal. Null without AHP results.
        /// </summary>
        private AhpMatricesResult GetAhpMatrices(AHPWeights weights)
        {
            if (_anpModel == null || _matrices == null || _matrices.Count == 0)
            {
                return null;
            }
            string Key(string id) => id == _anpModel.GoalId ? id : _anpModel.GetTextById(id) ?? id;
            weights.GoalId = _anpModel.GoalId;
            weights.AddMiddleLay(0);
            var result = new AhpMatricesResult(_matrices.Count);
            foreach (var m in _matrices)
            {
                var matrix = new AhpMatrixResult(Key(m.UpperElementID), m.LowerElementCount);
                for (int i = 0; i < m.LowerElementCount; i++)
                {
                    matrix.AddLower(Key(m.LowerElementsId[i]), m.Weights[i]);
                }
                result.AddMatrix(matrix);
                if (m.UpperElementID != _anpModel.GoalId)
                {
                    weights.AddWeightVectorToMiddleLay(0, m.UpperElementID, Key(m.UpperElementID), m.WeightinessToGoal);
                }
            }
            return result;
        }

        private void ButtonModifyFceLevelTypes_OnClick(object sender, RoutedEventArgs e)
        {
            ControlFceSurveyWizard.ModifyFceLevelTypes(this, true, ListBoxFceLevelTypes);
        }
    }
}
