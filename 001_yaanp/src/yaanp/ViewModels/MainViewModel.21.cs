/*
 * Imports expert judgement data from spreadsheet files into the view model's current model.
 * ImportAhpXls first decides whether the files belong to the open model, by matching Uuid, or need
 * a new model built from the first file's diagram strings. It then checks the expert limit and
 * hands the files to ImportExpertsDatasFromAnpXls. For a new model,
 * InitDiagramsFromModelDiagramStrings fills the control-layer and network diagrams, and
 * ResetUiElementsAfterLoadDiagram then sets tabs, edit modes and layout to suit the model type.
 * Each import reports back as a bool plus a list of error messages.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    // ReSharper disable UnusedParameter.Local
    // ReSharper disable CompareOfFloatsByEqualityOperator
// ReSharper disable MemberCanBeMadeStatic.Local

    public partial class MainViewModel : Screen
    {
        #region operation

        #region 主要菜单按钮对应相关事件


        /// <summary>
        /// Loads diagram strings into the control-layer and main diagrams according to modelType.
        /// Control and Network models use only the first entry. Other types expect one entry
        /// carrying the layer id for the control layer, plus network entries whose Id equals the Id
        /// of a control-layer shape.
        /// </summary>
        private void InitDiagramsFromModelDiagramStrings(List<DiagramStringInfo> modelStringInfo, ProjectType modelType)
        {
            // If either diagram control is absent, nothing is loaded and ModelType stays as it
            // was; a null or empty list also changes nothing.
            if (_model.DiagramControlLayer == null || _model.DiagramMain == null)
            {
                return;
            }
            else if (modelStringInfo != null && modelStringInfo.Count > 0)
            {
                _model.ModelType = modelType;
                if (modelType == ProjectType.Control)
                {
                    _model.DiagramControlLayer.Load(modelStringInfo[0].DiagramString);
                }
                else if(modelType == ProjectType.Network)
                {
                    _model.DiagramMain.Load(modelStringInfo[0].DiagramString);
                }
                else
                {
                    var ctrlSuccess = false;
                    foreach (var diagramStringInfo in modelStringInfo)
                    {
                        if (diagramStringInfo.Id.Equals("!@LayerDiagram@!"))
                        {
                            _model.DiagramControlLayer.Load(diagramStringInfo.DiagramString);
                            ctrlSuccess = true;
                            break;
                        }
                    }

                    // Without the layer entry the method returns before any network is loaded and
                    // before the UI reset, although ModelType has already been set above.
                    if (!ctrlSuccess)
                        return ;

                    // Only shapes whose TypeNumber is 202 or 101 get a network. Each is compared
                    // with every entry by Id, and a shape with no matching entry is skipped.
                    foreach (var shape in _model.DiagramControlLayer.Shapes)
                    {
                        if (shape is RadDiagramShape)
                        {
                            var diagramShape = (RadDiagramShape) shape;
                            if (diagramShape.TypeNumber == 202 || diagramShape.TypeNumber == 101)
                            {
                                foreach (var diagramStringInfo in modelStringInfo)
                                {
                                    if (diagramShape.Id.Equals(diagramStringInfo.Id))
                                    {
                                        // The shape is made the only selection before
                                        // DiagramMain.Load; the network is kept under the shape's
                                        // id, its criterion's network key.
                                        _model.DiagramControlLayer.DeselectAll();
                                        _model.DiagramControlLayer.SelectedItem = diagramShape;
                                        _model.RemoveNetWorkDiagram(diagramShape.Id);
                                        _model.AddNetWorkDiagram(diagramShape.Id, diagramStringInfo.DiagramString);
                                        _model.DiagramMain.Load(diagramStringInfo.DiagramString);
                                    }
                                }
                            }
                        }
                    }
                }

                // By this point DiagramMain holds the network of the last shape matched in the
                // loop, or the single diagram for Control and Network models.
                ResetUiElementsAfterLoadDiagram();
            }
        }

        /// <summary>
        /// Brings view flags and layout in line with the model just loaded. The model settings tab
        /// is shown for every type except Control, and review and sort-index edit modes are
        /// switched off.
        /// </summary>
        private void ResetUiElementsAfterLoadDiagram()
        {
            if (_model.ModelType != ProjectType.Control)
            {
                ShowModelSettingTab = true;
            }
            else
            {
                ShowModelSettingTab = false;
            }

            IsNetworkDiagramReview = false;
            IsNetworkSortIndexEditMode = false;
            IsCtrlSortIndexEditMode = false;

            // With more than one control criterion, the network diagram is cleared and disabled
            // whatever the type. Otherwise it is enabled for the three listed types, and a Control
            // model leaves it as it was.
            if (GetCtrlCriterionNumber() > 1)
            {
                ClearAndDisableNetworkDiagram();
            }
            else if (ModelType == ProjectType.Hierachy || ModelType == ProjectType.Hybrid ||
                     ModelType == ProjectType.Network)
            {
                EnableNetworkDiagram();
            }
            RefreshShapeAndConnNumberOfCurrentFocusedDiagram();

            // Control and Network models maximize their single diagram area, hide the splitter and
            // size button, and allow only the matching check. Every other type shows both areas
            // with both checks enabled; InitTools runs at the end of each branch.
            switch (ModelType)
            {
                case ProjectType.Control:
                    GridSplitterEnabled = false;
                    ShowDiagramSizeButton = false;
                    MaxCtrlDiagramArea();
                    CheckHierarchyEnabled = true;
                    CheckNetworkEnabled = false;
                    InitTools();
                    break;
                case ProjectType.Network:
                    GridSplitterEnabled = false;
                    ShowDiagramSizeButton = false;
                    MaxNetworkDiagramArea();
                    CheckHierarchyEnabled = false;
                    CheckNetworkEnabled = true;
                    InitTools();
                    break;
                default:
                    GridSplitterEnabled = true;
                    ShowDiagramSizeButton = true;
                    NormalizeCtrlAndNetworkArea();
                    CheckHierarchyEnabled = true;
                    CheckNetworkEnabled = true;
                    InitTools();
                    break;
            }
        }

        #endregion

        #endregion

        /// <summary>
        ///     导入xls表格数据
        /// </summary>
        /// <param name="filenames">要导入的文件列表</param>
        /// <param name="isNew"></param>
        /// <param name="importedNumber"></param>
        /// <param name="errorMsgs"></param>
        private bool ImportExpertsDatasFromAnpXls(string[] filenames, bool isNew, out int importedNumber,
            out List<string> errorMsgs)
        {
            // On success errorMsgs is an empty list and the count is read from the
            // _importedExportNumber field after the import call.
            var importDataErrors = new List<string>();
            try {
                ImportAnpJudgementMatrixDataFromXls(filenames);

                importedNumber = _importedExportNumber;
                errorMsgs = importDataErrors;
                return true;
            }
                
            catch (Exception exc)
            {
                // Any exception from the import becomes one message holding the exception text,
                // and the imported count is forced to zero.
                importDataErrors.Add(MessageText.ImportExcelExceptionDetail + exc.Message);
                errorMsgs = importDataErrors;
                importedNumber = 0;
                return false;
            }
        }

        #region operation

        #region 主要菜单按钮对应相关事件

        /// <summary>
        ///     从excel文件中导入数据
        /// </summary>
        /// <param name="filenames"></param>
        /// <param name="uuidAhpXls"></param>
        /// <param name="modelType"></param>
        /// <param name="errorMsgs"></param>
        /// 失败的输出信息：
        ///     1、导入的xls文件格式不正确无法导入
        ///     2、导入的专家数目不符合要求
        public bool ImportAhpXls(string[] filenames, string uuidAhpXls, ProjectType modelType,
            out List<string> errorMsgs)
        {
            #region ImportAhpXls

            // Every exit path assigns errorMsgs. Failures return false, sometimes with an empty
            // list when the user declined or a message box already explained the problem.
            var importDataErrors = new List<string>();
            bool isNew;

            // A null or empty file array fails at once with the invalid-selection message.
            if ((filenames == null) || (filenames.Length == 0))
            {
                var invalidFileMsg = Application.Current.Resources[MessageText.InvalidSelectedFile].ToString();
                importDataErrors.Add(invalidFileMsg);
                errorMsgs = importDataErrors;
                return false;
            }

            // With unsaved changes, any answer other than Yes aborts with false and an empty error
            // list; Yes saves before continuing.
            if (_model.IsModified)
            {
                if (MessageBoxResult.Yes !=
                    MessageBox.Show(
                        Application.Current.Resources[MessageText.ModelModifiedMsg].ToString() +
                        MessageText.MessageSeparator +
                        Application.Current.Resources[MessageText.SaveModifiedModelBeforeImport].ToString(),
                        Application.Current.Resources[MessageText.WarningMessageBoxCaption].ToString(),
                        MessageBoxButton.YesNo, MessageBoxImage.Question))
                {
                    errorMsgs = importDataErrors;
                    return false;
                }
                Save();
            }

            // A matching Uuid means the files belong to the open model. It is re-parsed from its
            // own serialized data with the model's limits; on success its control layers, nodes,
            // networks and AnpModel are replaced by the parser's, and GenMatrixAndCopyData runs.
            // The existing experts are kept.
            if (_model.Uuid != null && string.Equals(uuidAhpXls, _model.Uuid))
            {
                try
                {
                    // The parser reads the model's current state and limits.
                    // Any result from CheckModelAll rejects the import, and a parse exception is
                    // reported the same way.
                    var modelParser = new ModelParser(ModelType, _model.GenSerialData(), false, _model.MaxElementNumberOfCtrlLayer,
                        _model.MaxNetworkNumber, _model.MaxElementNumberOfNetwork, _model.MaxExpertNumber);
                    _modelParser = modelParser;
                    if (CheckModelAll(modelParser).Count > 0)
                    {
                        importDataErrors.Add(Application.Current.Resources[MessageText.ImportedModelCheckFailed].ToString());
                        errorMsgs = importDataErrors;
                        return false;
                    }

                    _model.ControlLayers = modelParser.AnpModel.ControlLayers;
                    _model.Nodes = modelParser.AnpModel.Nodes;
                    _model.Networks = modelParser.AnpModel.Networks;
                    _model.AnpModel = modelParser.AnpModel;
                    GenMatrixAndCopyData();
                }
                catch (Exception)
                {
                    importDataErrors.Add(Application.Current.Resources[MessageText.ImportedModelCheckFailed].ToString());
                    errorMsgs = importDataErrors;
                    return false;
                }
                isNew = false;
            }
            else
            {
                // A different or missing Uuid means a new model will replace the current one. If
                // the current model is in the database, Yes saves it first (a save exception
                // aborts with its text), No continues without saving, and Cancel aborts.
                if (_model.IsExistedInDb)
                {
                    var dialogResult = MessageBox.Show(
                        Application.Current.Resources[MessageText.ModelAlreadyExistedInDbIsSureToImport].ToString() +
                        MessageText.MessageSeparator +
                        Application.Current.Resources[MessageText.SaveAsDbBeforeImportQuestion].ToString(),
                        Application.Current.Resources[MessageText.WarningMessageBoxCaption].ToString(),
                        MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    if (dialogResult == MessageBoxResult.Yes)
                    {
                        try
                        {
                            Save();
                        }
                        catch (Exception exc)
                        {
                            importDataErrors.Add(MessageText.SaveAsDbBeforeImportAnpOrException + exc.Message);
                            errorMsgs = importDataErrors;
                            return false;
                        }
                    }
                    else if (dialogResult == MessageBoxResult.Cancel)
                    {
                        errorMsgs = importDataErrors;
                        return false;
                    }
                }

                // Uuid is assigned after New below, so the model being replaced keeps its own
                // Uuid.
                isNew = true;
            }

            if (isNew)
            {
                // The new model's structure comes only from filenames[0]. Its Uuid and pairwise
                // scale are set right after New so they belong to the new model.
                New(modelType);
                _model.Uuid = uuidAhpXls;
                _model.Scale = new PairwiseScale(_scaleTypeOfExcelData);

                List<DiagramStringInfo> modelStringInfo = GetModelFromAnpSurveyXls(filenames[0], modelType);
                // A null result means the first file could not supply diagram strings, and the
                // import stops with the survey-file message.
                if (modelStringInfo == null)
                {
                    importDataErrors.Add(MessageText.InvalidAnpSurveyXls);
                    errorMsgs = importDataErrors;
                    return false;
                }

                // The loaded diagrams are serialized back through GenSerialData below, so the
                // parser and CheckModelAll judge exactly what was loaded.
                InitDiagramsFromModelDiagramStrings(modelStringInfo, modelType);

                try
                {
                    var modelParser = new ModelParser(ModelType, _model.GenSerialData(), false, _model.MaxElementNumberOfCtrlLayer,
                        _model.MaxNetworkNumber, _model.MaxElementNumberOfNetwork, _model.MaxExpertNumber);
                    _modelParser = modelParser;
                    if (CheckModelAll(modelParser).Count > 0)
                    {
                        importDataErrors.Add(Application.Current.Resources[MessageText.ImportedModelCheckFailed].ToString());
                        errorMsgs = importDataErrors;
                        return false;
                    }

                    _model.ControlLayers = modelParser.AnpModel.ControlLayers;
                    _model.Nodes = modelParser.AnpModel.Nodes;
                    _model.Networks = modelParser.AnpModel.Networks;
                    _model.AnpModel = modelParser.AnpModel;
                }
                catch (Exception)
                {
                    importDataErrors.Add(Application.Current.Resources[MessageText.ImportedModelCheckFailed].ToString());
                    errorMsgs = importDataErrors;
                    return false;
                }
            }

            // The limit check runs before the clearing below. Example: with a limit of 5 and 3
            // experts present, 2 files give 5, which is not above 5, and pass; 3 files give 6 and
            // fail. With no experts present, only the file count is compared.
            bool expertNumExceeded;
            if (_model.Experts != null && _model.Experts.Count > 0)
            {
                expertNumExceeded = _model.Experts.Count >= _model.JudgeMatrixExpertNum ||
                                    _model.Experts.Count + filenames.Length > _model.JudgeMatrixExpertNum;
            }
            else
            {
                expertNumExceeded = filenames.Length > _model.JudgeMatrixExpertNum;
            }

            // The limit is shown in a message box, so the returned error list stays empty.
            if (expertNumExceeded)
            {
                MessageBox.Show(
                    Application.Current.Resources[MessageText.WillImportAnpXldMsgWhenExpertNumExceed].ToString() +
                    _model.JudgeMatrixExpertNum.ToString() +
                    Application.Current.Resources[MessageText.ExpertNumExceedMsgSuffix].ToString(),
                    Application.Current.Resources[MessageText.ErrorMessageBoxCaption].ToString(),
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                errorMsgs = importDataErrors;
                return false;
            }

            // A new model starts from zero experts; otherwise the existing count is stored in
            // _expertNumberBeforeImport before the import runs.
            if (isNew)
            {
                _model.Experts.Clear();
                _expertNumberBeforeImport = 0;
            }
            else
            {
                _expertNumberBeforeImport = _model.Experts != null ? _model.Experts.Count : 0;
            }

            int importedNumber;
            List<string> currentImportErrors;
            // On failure the caller receives the import's own error list in place of the local
            // one.
            if (!ImportExpertsDatasFromAnpXls(filenames, isNew, out importedNumber, out currentImportErrors))
            {
                errorMsgs = currentImportErrors;
                return false;
            }

            // On success errorMsgs is null rather than an empty list, so callers must check for
            // null before reading it.
            errorMsgs = null;
            return true;
            #endregion
        }

        #endregion

        #endregion
}

    // ReSharper restore CompareOfFloatsByEqualityOperator
    // ReSharper restore MemberCanBeMadeStatic.Local
    // ReSharper restore UnusedParameter.Local
}
