/*
 * Holds the survey wording and comment-colour flags bound to the survey wizard, and reacts to
 * backstage menu selections in the main ribbon. Picking the load-json or make-model item parses
 * the model's current input JSON with ModelParser and validates it with CheckModelAll. On failure
 * the handler shows an error and sends the ribbon back to backstage tab 1. On success it copies
 * the parsed model parts into _model, regenerates matrices and resets every survey text to
 * quick-start defaults. Either way the network diagram is cleared and disabled afterwards.
 */
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using Common.DataStruct;
using Microsoft.Win32;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using yaanp.Models;
using yaanp.Views;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Each setter raises a change notification so the bound wizard view refreshes;
        /// BackstageSelectionChanged reassigns all of these through the setters on a successful
        /// parse.
        /// </summary>
        public string SurveySummaryText { get { return _surveySummaryText; } set { _surveySummaryText = value; NotifyOfPropertyChange(() => SurveySummaryText); } }
        public string SurveyDescriptSubTitle { get { return _surveyDescriptSubTitle; } set { _surveyDescriptSubTitle = value; NotifyOfPropertyChange(() => SurveyDescriptSubTitle); } }
        public string SurveyDescript { get { return _surveyDescript; } set { _surveyDescript = value; NotifyOfPropertyChange(() => SurveyDescript); } }
        public string SurveyContentSubTitle { get { return _surveyContentSubTitle; } set { _surveyContentSubTitle = value; NotifyOfPropertyChange(() => SurveyContentSubTitle); } }
        public string SurveyThanksText { get { return _surveyThanksText; } set { _surveyThanksText = value; NotifyOfPropertyChange(() => SurveyThanksText); } }
        public string SurveyCustomCommentText { get { return _surveyCustomCommentText; } set { _surveyCustomCommentText = value; NotifyOfPropertyChange(() => SurveyCustomCommentText); } }

        /// <summary>
        /// The success path sets black to true and the other three to false, so the flags act as a
        /// one-of choice whose default is black.
        /// </summary>
        public bool BlackSurveyCustomCommentTextColor { get { return _blackSurveyCustomCommentTextColor; } set { _blackSurveyCustomCommentTextColor = value; NotifyOfPropertyChange(() => BlackSurveyCustomCommentTextColor); } }
        public bool GraySurveyCustomCommentTextColor { get { return _graySurveyCustomCommentTextColor; } set { _graySurveyCustomCommentTextColor = value; NotifyOfPropertyChange(() => GraySurveyCustomCommentTextColor); } }
        public bool BlueSurveyCustomCommentTextColor { get { return _blueSurveyCustomCommentTextColor; } set { _blueSurveyCustomCommentTextColor = value; NotifyOfPropertyChange(() => BlueSurveyCustomCommentTextColor); } }
        public bool RedSurveyCustomCommentTextColor { get { return _redSurveyCustomCommentTextColor; } set { _redSurveyCustomCommentTextColor = value; NotifyOfPropertyChange(() => RedSurveyCustomCommentTextColor); } }

        /// <summary>
        /// The handler clears this collection in place, so no change notification for the property
        /// itself is raised then, only the collection's own change events.
        /// </summary>
        public ObservableCollection<CustomInfoOfSurvey> CustomInfosOfSurvey { get { return _customInfosOfSurvey; } set { _customInfosOfSurvey = value; NotifyOfPropertyChange(() => CustomInfosOfSurvey); } }
        /// <summary>
        /// BackstageSelectionChanged writes the backing field _surveyCreateDate directly, so that
        /// assignment raises no change notification for this property.
        /// </summary>
        public DateTime? SurveyCreateDate { get { return _surveyCreateDate; } set { _surveyCreateDate = value; NotifyOfPropertyChange(() => SurveyCreateDate); } }



        /// <summary>
        /// Handles a selection in the ribbon backstage; it returns nothing and acts only through
        /// side effects on _model, the survey properties and the ribbon.
        /// </summary>
        public void BackstageSelectionChanged(RadSelectionChangedEventArgs e)
        {
            // Skips selections that add no item, add several at once, or add something other than
            // a backstage item; deselections arrive with no added items and stop here too.
            if (e.AddedItems == null || e.AddedItems.Count != 1 || !(e.AddedItems[0] is RadRibbonBackstageItem))
            {
                return;
            }

            var elem = (RadRibbonBackstageItem)e.AddedItems[0];
            bool isLoadJson = false;
            bool isMakeAnpModel = false;

            // Items are matched on their header text; `as string` yields null for a non-string
            // header, so such an item matches neither case.
            if (elem.Header as string == "Load json file")
            {
                isLoadJson = true;
            }
            if (elem.Header as string == "Make ANP model")
            {
                isMakeAnpModel = true;
            }

            // This runs before the early return below, so choosing make-model or any other
            // backstage item closes an open wizard survey; only load-json leaves it open.
            if (!isLoadJson && _wjxWizardSurvey != null)
            {
                (_wjxWizardSurvey as IWizard).Close(0);
            }

            // Only the two recognised items go on to parse the model; the early returns happen
            // before the try, so the finally block does not run for them.
            if (!(isMakeAnpModel || isLoadJson))
            {
                return;
            }

            try
            {
                // The parser is kept in _modelParser before validation, so the field holds it even
                // when the checks below fail.
                string modelInputJson = _model.GetCreatedModelInputJson();
                var modelParser = new ModelParser(ModelType, modelInputJson,isNetworksIndependent: false, useFullNetworkNodeName: _model.UseFullNetworkNodeName, moveOverInvalidNode: _model.MoveOverInvalidNode, useUncertainJudgmentRange:_model.UseUncertainJudgmentRange, projectSettings:_model.ProjectSettings);
                _modelParser = modelParser;
                // Any entry returned by CheckModelAll counts as a failure, and the model parts are
                // then left unchanged in _model.
                if (CheckModelAll(modelParser).Count > 0)
                {
                    // The dialog wording depends on which item was chosen; both start empty so an
                    // unmatched case still shows only the general error title.
                    string header = "";
                    string contents = "";
                    if (isMakeAnpModel)
                    {
                        header = CommonResources.GetResource("DialogCheckCreateModelHeader").ToString();
                        contents = CommonResources.GetResource("DialogCheckCreateModelContents").ToString();
                    }
                    else if(isLoadJson)
                    {
                        header = CommonResources.GetResource("DialogCheckLoadModelHeader").ToString();
                        contents = CommonResources.GetResource("DialogCheckLoadModelContents").ToString();

                    }
                    var errHeader = CommonResources.GetResource("DialogGeneralErrorTitle").ToString();

                    MessageBox.Show((header + Consts.EnterNewLineChars + contents), errHeader, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                   
                    // Hides the backstage and selects backstage index 1, so after an error the
                    // user lands on that tab.
                    _ribbonViewMain.ShowBackstage = false;
                    _ribbonViewMain.Backstage.SelectedIndex = 1;
                }
                else
                {
                    // The parsed control layers, settings, networks and metadata are copied into
                    // _model before GenMatrixAndCopyData runs.
                    _model.ControlLayers = modelParser.AnpModel.ControlLayers;
                    _model.ProjectSettings = modelParser.AnpModel.ProjectSettings;
                    _model.Networks = modelParser.AnpModel.Networks;
                    _model.AdditionalMetaData = modelParser.AnpModel.AdditionalMetaData;

                    GenMatrixAndCopyData();

                    string title = CommonResources.GetResource("WizardSurveyQuickStartTitle").ToString();
                    _surveyCreateDate = DateTime.Now;

                    string createdDate;
                    // If GetCreatedDate throws, or returns something that is not a string so the
                    // cast throws, the title falls back to an empty date line instead of aborting
                    // the whole setup.
                    try
                    {
                        createdDate = (string)(_model.GetCreatedDate());
                    }
                    catch (Exception) { createdDate = ""; }
                    SurveyTitle = title + Consts.EnterNewLineChars + createdDate;
                    SurveySummarySubTitle = CommonResources.GetResource("WizardSurveyQuickStartSummarySubTitle").ToString();
                    SurveySummaryText = CommonResources.GetResource("WizardSurveyQuickStartSummaryText").ToString();
                    SurveyDescriptSubTitle = CommonResources.GetResource("WizardSurveyQuickStartDescriptSubTitle").ToString();
                    string scaleType;
                    // Maps the model's scale type to descriptive text; ImportanceAHPto9 and any
                    // unlisted value share the default text.
                    switch (_model.GetModelScaleType())
                    {
                        case ScaleType.ImportanceAHPto9:
                            scaleType = CommonResources.GetResource("ScaleTypeDefaultText").ToString();
                            break;
                        case ScaleType.ImportanceAllto9:
                            scaleType = CommonResources.GetResource("ScaleTypeImportanceAllto9Text").ToString();
                            break;
                        case ScaleType.Count:
                            scaleType = CommonResources.GetResource("ScaleTypeCountText").ToString();
                            break;
                        case ScaleType.Ratio:
                            scaleType = CommonResources.GetResource("ScaleTypeRatioText").ToString();
                            break;
                        default:
                            scaleType = CommonResources.GetResource("ScaleTypeDefaultText").ToString();
                            break;
                    }
                    var descriptText = CommonResources.GetResource("WizardSurveyQuickStartDescriptText").ToString();
                    SurveyDescript = scaleType + Consts.EnterNewLineChars + descriptText;
                    SurveyContentSubTitle = CommonResources.GetResource("WizardSurveyQuickStartContentSubTitle").ToString();
                    SurveyThanksText = CommonResources.GetResource("WizardSurveyQuickStartThanksText").ToString();
                    // Previous custom survey entries and comment text are wiped, so each
                    // successful parse starts the survey settings fresh.
                    CustomInfosOfSurvey.Clear();
                    SurveyCustomCommentText = "";
                    BlackSurveyCustomCommentTextColor = true;
                    GraySurveyCustomCommentTextColor = false;
                    BlueSurveyCustomCommentTextColor = false;
                    RedSurveyCustomCommentTextColor = false;
                    // The judgment-matrix info is assigned last, after all survey wording has been
                    // reset.
                    var info = GetMatrixInfoForSurveySettings();
                    ExcelJudgmentMatrices = info;
                }
            }
            catch (Exception)
            {
                // Any exception from parsing, matrix generation or the setup above lands here and
                // gets the same dialog and backstage reset as a failed check.
                string header = "";
                string contents = "";
                if (isMakeAnpModel)
                {
                    header = CommonResources.GetResource("DialogCheckCreateModelHeader").ToString();
                    contents = CommonResources.GetResource("DialogCheckCreateModelContents").ToString();
                }
                else if (isLoadJson)
                {
                    header = CommonResources.GetResource("DialogCheckLoadModelHeader").ToString();
                    contents = CommonResources.GetResource("DialogCheckLoadModelContents").ToString();
                }
                var errHeader = CommonResources.GetResource("DialogGeneralErrorTitle").ToString();
                MessageBox.Show((header + Consts.EnterNewLineChars + contents), errHeader, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                _ribbonViewMain.ShowBackstage = false;
                _ribbonViewMain.Backstage.SelectedIndex = 1;
            }
            finally
            {
                // Runs after both the success and failure paths, so the diagram is always cleared
                // and disabled once parsing has been attempted.
                ClearAndDisableNetworkDiagram();
            }

        }
    }
}
