/*
 * Runs model validation for the editor and fills the model message pane with the results. Three
 * click handlers check the whole model, the control layer or the selected network. Each serializes
 * the current model with _model.GenSerialData, gives the text and the model's size limits to a
 * ModelParser, and turns the parser's errors into CheckErrorOfModel entries for display. Most
 * paths end by setting ModelCheckErrors, IsModelMessageActived and PaneModelMessageHeader
 * together: either to a list with its count in the header, or to null, false and the bare header.
 * The whole-model and control-layer handlers then select again the control-layer shape that
 * matched the network selected before the check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using AnpLib;
using Common.Anp;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Spreadsheet.Model;
#region Specific component


using AnpLib.DataStructure;
using AnpLib.Common;
using AnpLib.Algorithm;

using AnpLib.Exceptions;
#endregion

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen 
    {
        #region HM
        /// <summary>
        /// The selected criterion id is read before the check because CheckModelAll calls
        /// DeselectAll on the control layer. The id is then used afterwards to select the matching
        /// shape again. Both the parser and CheckModelAll run inside the try, so a parse failure
        /// never reaches that selection step.
        /// </summary>
        public void CheckModelAllClick()
        {

            // Stays null when no network diagram is selected or the selected one has no criterion
            // id. The null case later leads to clearing the network diagram instead of selecting a
            // shape.
            string selectedItemId = null;

            if (_model.CurrentSelectedNetworkDiagram != null && _model.CurrentSelectedNetworkDiagram.CriterionId != null)
            {
                selectedItemId = _model.CurrentSelectedNetworkDiagram.CriterionId.ToString();
            }

            try
            {
                string plainStr = _model.GenSerialData();

                // The four limits go to the parser so it can report InitialNumberOut errors, which
                // CheckModelAll turns into readable count sentences.
                ModelParser modelParser = new ModelParser(_model.ModelType, plainStr,false, _model.MaxElementNumberOfCtrlLayer,
                    _model.MaxNetworkNumber, _model.MaxElementNumberOfNetwork, _model.MaxExpertNumber);
                CheckModelAll( modelParser);
            }
            catch (AnpLib.Exceptions.AnpModelParseException ex)
            {
                // Errors carried by the exception are shown as they are, without the resource
                // lookup used elsewhere. If the exception carries no errors, a single generic
                // entry is shown so the pane is never opened empty.
                if (ex.Errors.Count > 0)
                {
                    var _modelParseErrors = new ObservableCollection<CheckErrorOfModel>(ex.Errors);
                    ModelCheckErrors = _modelParseErrors;
                    IsModelMessageActived = true;
                    // With one entry, for example, the header becomes the base text, then Space,
                    // then "1".
                    PaneModelMessageHeader = _paneMessageHeaderBase + UIResourceDictionaryIndexString.Space + _modelParseErrors.Count;
                }
                else
                {
                    var _modelParseErrors = new ObservableCollection<CheckErrorOfModel>();
                    _modelParseErrors.Add(new CheckErrorOfModel(null, "", UIResourceDictionaryIndexString.Model_InputModel_ModelParseErrorNotionProcessError, ErrorType.Normal));
                    ModelCheckErrors = _modelParseErrors;
                    IsModelMessageActived = true;
                    PaneModelMessageHeader = _paneMessageHeaderBase + UIResourceDictionaryIndexString.Space + _modelParseErrors.Count;
                }
                // Returning here skips the selection step below, so after a failed parse the
                // control layer keeps whatever selection it has.
                return;
            }
            catch (Exception e)
            {
                // Any other failure, whether in serialization, in the parser constructor or inside
                // CheckModelAll, is reduced to one internal-error entry.
                var _modelParseErrors = new ObservableCollection<CheckErrorOfModel>();
                _modelParseErrors.Add(new CheckErrorOfModel(null, "", UIResourceDictionaryIndexString.Model_InputModel_ModelParseErrorInternalError, ErrorType.Normal));
                ModelCheckErrors = _modelParseErrors;
                IsModelMessageActived = true;
                PaneModelMessageHeader = _paneMessageHeaderBase + UIResourceDictionaryIndexString.Space + _modelParseErrors.Count;
                return;
            }

            // There is nothing to select again when no network diagram was or is selected, or when
            // the control layer diagram does not exist.
            if (_model.CurrentSelectedNetworkDiagram == null)
                return;

            if (_model.DiagramControlLayer == null)
                return;

            // A diagram is selected but has no criterion. The control layer is cleared of
            // selection and the network diagram is cleared and disabled, so no stale network stays
            // editable.
            if (selectedItemId == null)
            {
                UIServices.SetBusyState();
                _model.DiagramControlLayer.DeselectAll();
                ClearAndDisableNetworkDiagram();
                return;
            }

            // Shapes are matched by Id against the criterion id (the network's key). If no shape
            // matches, the control layer stays deselected.
            foreach (RadDiagramItem shape in _model.DiagramControlLayer.Items)
            {
                if (selectedItemId.Equals(shape.Id))
                {
                    UIServices.SetBusyState();
                    _model.DiagramControlLayer.DeselectAll();
                    shape.IsSelected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// 单击控制层验证按钮
        /// </summary>
        public void CheckControlLayerClick()
        {
            // Follows the same steps as CheckModelAllClick: capture the selected criterion, run
            // the check, then select the matching control-layer shape again.
            string selectedItemId = null;

            if (_model.CurrentSelectedNetworkDiagram != null && _model.CurrentSelectedNetworkDiagram.CriterionId != null)
            {
                selectedItemId = _model.CurrentSelectedNetworkDiagram.CriterionId.ToString();
            }

            // CheckControlLayer reports its own failures and does not throw. The selection step
            // below therefore runs whether or not errors were found.
            CheckControlLayer();

            if (_model.CurrentSelectedNetworkDiagram == null)
                return;

            if (_model.DiagramControlLayer == null)
                return;

            // With no criterion id, the network diagram is cleared and disabled rather than a
            // shape being selected.
            if (selectedItemId == null)
            {
                UIServices.SetBusyState();
                _model.DiagramControlLayer.DeselectAll();
                ClearAndDisableNetworkDiagram();
                return;
            }

            // Same id match as in CheckModelAllClick. Only the first matching shape is selected,
            // and if none matches the layer stays deselected.
            foreach (RadDiagramItem shape in _model.DiagramControlLayer.Items)
            {
                if (selectedItemId.Equals(shape.Id))
                {
                    UIServices.SetBusyState();
                    _model.DiagramControlLayer.DeselectAll();
                    shape.IsSelected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Works in two stages. A serialization failure shows a message box and leaves the pane
        /// untouched. Otherwise the parser's control-layer errors are translated and shown, or the
        /// pane is cleared when none are found.
        /// </summary>
        private void CheckControlLayer()
        {
            string modelString;
            try
            {
                modelString = _model.GenSerialData();
            }
            catch (Exception)
            {
                string info = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(39756)].ToString();
                string title = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(11706)].ToString();
                MessageBox.Show(info, title, MessageBoxButton.OK);
                return;
            }

            try
            {
                // The parser is built only after serialization has succeeded, so a failure in this
                // try comes from parsing or checking, not from producing the text.
                ModelParser modelParser = new ModelParser(this.ModelType, modelString,false, _model.MaxElementNumberOfCtrlLayer,
                   _model.MaxNetworkNumber, _model.MaxElementNumberOfNetwork, _model.MaxExpertNumber);
                List<CheckErrorOfModel> errorsOfModel = modelParser.CheckControlLayer();

                // Each parser message is treated as a resource key. The WPF resource indexer
                // returns null for a missing key, so ToString then throws, and the catch falls
                // back to the raw message followed by a fixed suffix.
                if (errorsOfModel.Count > 0)
                {
                    var _modelParseErrors = new ObservableCollection<CheckErrorOfModel>();
                    foreach (CheckErrorOfModel error in errorsOfModel)
                    {
                        string errorInfo;
                        try
                        {
                            errorInfo = Application.Current.Resources[error.Message].ToString();
                        }
                        catch (Exception ex)
                        {
                            errorInfo = error.Message + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(39798);
                        }

                        // Rebuilt entries keep the item id and text, so the pane can still refer
                        // to the item. The type is always ErrorType.Normal.
                        CheckErrorOfModel newError = new CheckErrorOfModel(error.ItemId, error.ItemText, errorInfo, ErrorType.Normal);
                        _modelParseErrors.Add(newError);
                    }
                    ModelCheckErrors = _modelParseErrors;
                    IsModelMessageActived = true;
                    // For three translated errors, for example, the header becomes the base text,
                    // then Space, then "3".
                    PaneModelMessageHeader = _paneMessageHeaderBase
                   + UIResourceDictionaryIndexString.Space + _modelParseErrors.Count;
                }
                else
                {
                    // With no errors the pane is emptied and deactivated, so results from an
                    // earlier check do not linger.
                    ModelCheckErrors = null;
                    IsModelMessageActived = false;
                    PaneModelMessageHeader = _paneMessageHeaderBase;
                }
            }
            catch (AnpLib.Exceptions.AnpModelParseException ex)
            {
                // Exception errors are shown untranslated. An exception that carries no errors is
                // treated like a clean result and clears the pane.
                if (ex.Errors.Count > 0)
                {
                    var _modelParseErrors = new ObservableCollection<CheckErrorOfModel>(ex.Errors);
                    ModelCheckErrors = _modelParseErrors;
                    IsModelMessageActived = true;
                    PaneModelMessageHeader = _paneMessageHeaderBase
                        + UIResourceDictionaryIndexString.Space + _modelParseErrors.Count;
                }
                else
                {
                    ModelCheckErrors = null;
                    IsModelMessageActived = false;
                    PaneModelMessageHeader = _paneMessageHeaderBase;
                }
            }
        }

        /// <summary>
        /// Button entry point that runs the check of the currently selected network.
        /// </summary>
        public void CheckCurrentNetworkLayerClick()
        {
            CheckCurrentNetwork();
        }

        /// <summary>
        /// 验证当前网络层
        /// </summary>
        private void CheckCurrentNetwork()
        {
            // Begins empty. When there is nothing to check, it gets a single locally made entry
            // whose message then goes through the same resource translation as parser errors.
            List<CheckErrorOfModel> errorsOfModel = new List<CheckErrorOfModel>();

            if (_model.CurrentSelectedNetworkDiagram == null)
            {
                // No network diagram is selected.
                errorsOfModel.Add(new CheckErrorOfModel(null, "", btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(39946), ErrorType.Normal));
            }
            else if (_model.CurrentSelectedNetworkDiagram.CriterionId == null)
            {
                // The selected diagram has no criterion, so there is no network id to check.
                errorsOfModel.Add(new CheckErrorOfModel(null, "", btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(39880), ErrorType.Normal));
            }
            else
            {
                string criterionId = _model.CurrentSelectedNetworkDiagram.CriterionId.ToString();
                // The network's data is regenerated for this criterion before GenSerialData runs,
                // so the serialized text is produced after that regeneration.
                _model.GenNetworkData(criterionId);

                string modelString;
                try
                {
                    modelString = _model.GenSerialData();
                    // LoadNetwork shares this try, so a failure while loading also shows the
                    // serialization message box and ends the check without changing the pane.
                    LoadNetwork(criterionId);
                }
                catch (Exception)
                {
                    string info = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(39756)].ToString();
                    string title = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(11706)].ToString();
                    MessageBox.Show(info, title, MessageBoxButton.OK);
                    return;
                }
                try
                {
                    // The parser's result replaces the list. An empty result leads to the pane
                    // being cleared below.
                    // The model's own network (no control criterion) stands in the model text under the
                    // goal's reserved id (GenSerialData); a criterion's network under the criterion's id.
                    errorsOfModel = new ModelParser(ModelType, modelString,false, _model.MaxElementNumberOfCtrlLayer,
                        _model.MaxNetworkNumber, _model.MaxElementNumberOfNetwork, _model.MaxExpertNumber)
                        .CheckNetworkLayer(criterionId == Const.MainADiagramName ? ConstParam.TOP_LAST_CLUSTER_NODE_ID : criterionId);
                }
                catch (AnpLib.Exceptions.AnpModelParseException ex)
                {
                    // As in CheckControlLayer, exception errors are shown untranslated and an
                    // error-free exception clears the pane. The return skips the translation step
                    // below.
                    if (ex.Errors.Count > 0)
                    {
                        var _modelParseErrors = new ObservableCollection<CheckErrorOfModel>(ex.Errors);
                        ModelCheckErrors = _modelParseErrors;
                        IsModelMessageActived = true;
                        PaneModelMessageHeader = _paneMessageHeaderBase
                            + UIResourceDictionaryIndexString.Space + _modelParseErrors.Count;
                    }
                    else
                    {
                        ModelCheckErrors = null;
                        IsModelMessageActived = false;
                        PaneModelMessageHeader = _paneMessageHeaderBase;
                    }
                    return;
                }
            }

            // Translation step shared by the local entries and the parser's results. Each message
            // is looked up as a resource key, and a missing key falls back to the raw message plus
            // the suffix.
            if (errorsOfModel.Count > 0)
            {
                var _modelParseErrors = new ObservableCollection<CheckErrorOfModel>();
                foreach (CheckErrorOfModel error in errorsOfModel)
                {
                    string errorInfo;
                    try
                    {
                        errorInfo = Application.Current.Resources[error.Message].ToString();
                    }
                    catch (Exception ex)
                    {
                        errorInfo = error.Message + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(39798);
                    }

                    CheckErrorOfModel newError = new CheckErrorOfModel(error.ItemId, error.ItemText, errorInfo, ErrorType.Normal);
                    _modelParseErrors.Add(newError);
                }
                ModelCheckErrors = _modelParseErrors;
                IsModelMessageActived = true;
                PaneModelMessageHeader = _paneMessageHeaderBase
               + UIResourceDictionaryIndexString.Space + _modelParseErrors.Count;
            }
            else
            {
                // An empty result, whether from the parser or because nothing was added, clears
                // and deactivates the pane.
                ModelCheckErrors = null;
                IsModelMessageActived = false;
                PaneModelMessageHeader = _paneMessageHeaderBase;
            }
        }

        ///// <summary>
        ///// 验证模型
        ///// </summary>
        private List<CheckErrorOfModel> CheckModelAll(ModelParser modelParser)
        {
            // The caller supplies the parser. This method deselects the control layer, regenerates
            // every network's data, confirms that serialization still works, runs the full check,
            // copies the parsed structures into _model, and fills the pane. The list stays empty
            // when serialization fails.
            List<CheckErrorOfModel> errors = new List<CheckErrorOfModel>();


            UIServices.SetBusyState();

            // The selection is dropped here. CheckModelAllClick selects the previously chosen
            // shape again afterwards.
            _model.DiagramControlLayer.DeselectAll();

            // Each diagram's network data is regenerated before the serialization test below.
            foreach (AnpNetworkDiagram networkDiagram in _model.NetworkDiagrams)
            {
                _model.GenNetworkData(networkDiagram.CriterionId);
            }
            try
            {
                // The returned text is not used here, since the parser was already built by the
                // caller. A throw stops the check with the message box, and the pane is left as it
                // was.
                _model.GenSerialData();
            }
            catch (Exception ex)
            {
                    string info = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(39756)].ToString();
                    string title = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(11706)].ToString();
                    MessageBox.Show(info, title, MessageBoxButton.OK);
                return errors;
            }

            // Only the hierarchy passes false to CheckAll: it has no network layer to check. Every other kind passes true.
            bool canPositiveIonization = true;
            if (ModelType == ProjectType.Ahp)
            {
                canPositiveIonization = false;
            }
            else
            {
                canPositiveIonization = true;
            }
            // Any value other than Ahp, for example a network model, passes true.
            errors = modelParser.CheckAll(canPositiveIonization);

            // These assignments happen even when errors were found. They must come before the
            // loop, because the network-count branch reads _model.Networks and the per-network
            // branch reads _model.AnpModelData.
            _model.ControlLayers = modelParser.AnpModelData.ControlLayers;
            _model.ControlTree = modelParser.AnpModelData.ControlLayerTree;
            _model.Networks = modelParser.AnpModelData.Networks;

            _model.AnpModelData = modelParser.AnpModelData;
            // Only a non-empty error list fills the pane. An empty list clears it below.
            if (errors.Count > 0)
            {
                var _modelParseErrors = new ObservableCollection<CheckErrorOfModel>();
                foreach (CheckErrorOfModel error in errors)
                {
                    // A count error is rewritten as a sentence made of resource pieces and the two
                    // numbers. Only three message values are recognized. A count error with any
                    // other message adds no entry, so the pane count can differ from errors.Count.
                    if (error.EType == ErrorType.InitialNumberOut) //数量超越
                    {
                        string introduce = "";
                        int givenNumber = 0;
                        int usedNumber = 0;
                        // Control-layer element count. The used count comes from ItemText. A
                        // non-numeric text makes Convert.ToInt32 throw, and the catch uses 0; a
                        // null text converts to 0.
                        if (error.Message.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40006)))
                        {
                            givenNumber = _model.MaxElementNumberOfCtrlLayer;
                            try
                            {
                                usedNumber = Convert.ToInt32(error.ItemText);
                            }
                            catch (Exception)
                            {
                                usedNumber = 0;
                            }

                            introduce = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40082)].ToString();
                            string info1 = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40160)].ToString();
                            string info2 = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40238)].ToString();
                            string info3 = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40316)].ToString();
                            // With ItemText "12" and a limit of 10, for example, the message reads
                            // info1, then "12", then info2, then "10", then info3.
                            string strError = info1 + usedNumber.ToString() + info2 + givenNumber.ToString() + info3;
                            CheckErrorOfModel newError2 = new CheckErrorOfModel(null, introduce, strError, ErrorType.InitialNumberOut);
                            _modelParseErrors.Add(newError2);
                        }
                        else if (error.Message.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40394)))
                        {
                            // Network count. The used number is counted here rather than taken
                            // from the error: only networks with at least one cluster count, so
                            // five networks with two empty ones give 3.
                            givenNumber = _model.MaxNetworkNumber;
                            usedNumber = 0;
                            if (_model.Networks != null)
                            {
                                foreach (AnpLib.DataStructure.AnpNetwork net in _model.Networks)
                                {
                                    if (net.Clusters != null && net.Clusters.Count >= 1)
                                    {
                                        usedNumber++;
                                    }
                                }
                            }

                            introduce = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40448)].ToString();
                            string anMode = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40504)].ToString() +
                                            usedNumber.ToString() + Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40560)].ToString()
                                            + givenNumber.ToString() + Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40616)].ToString();
                            CheckErrorOfModel newError = new CheckErrorOfModel(null, introduce, anMode, ErrorType.InitialNumberOut);
                            _modelParseErrors.Add(newError);
                        }
                        else if (error.Message.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40672)))
                        {
                            // Per-network element count. One entry is added for each network whose
                            // control criterion id equals the error's item id. The used number is
                            // that network's node count.
                            foreach (AnpLib.DataStructure.AnpNetwork net in _model.AnpModelData.Networks)
                            {
                                if (net.CtrlCriterionId.Equals(error.ItemId))
                                {
                                    try
                                    {
                                        // The criterion element's main text names the network in
                                        // the message. If the lookup throws, an empty name is
                                        // used.
                                        introduce = _model.AnpModelData.GetElementById(net.CtrlCriterionId).MainText;
                                    }
                                    catch (Exception)
                                    {
                                        introduce = "";
                                    }

                                    string info = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40744)].ToString();

                                    givenNumber = _model.MaxElementNumberOfNetwork;
                                    usedNumber = net.Nodes.Count;

                                    string info1 = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40818)].ToString();
                                    string info2 = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40892)].ToString();
                                    string info3 = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(40966)].ToString();
                                    string info4 = Application.Current.Resources[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(41040)].ToString();

                                    string strError = info1 + introduce + info2 + usedNumber.ToString() + info3 + givenNumber.ToString() + info4;
                                    // The entry keeps the error's item id, so it still refers to
                                    // the offending network. The item text is the looked-up
                                    // heading rather than the network name.
                                    CheckErrorOfModel newError2 = new CheckErrorOfModel(error.ItemId, info, strError, ErrorType.InitialNumberOut);
                                    _modelParseErrors.Add(newError2);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Every other error is translated as in the other checks. A missing
                        // resource key falls back to the raw message plus the suffix.
                        string errorInfo;
                        try
                        {
                            errorInfo = Application.Current.Resources[error.Message].ToString();
                        }
                        catch (Exception ex)
                        {
                            errorInfo = error.Message + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(39798);
                        }

                        CheckErrorOfModel newError = new CheckErrorOfModel(error.ItemId, error.ItemText, errorInfo, ErrorType.Normal);
                        _modelParseErrors.Add(newError);
                    }
                }
                ModelCheckErrors = _modelParseErrors;
                IsModelMessageActived = true;
                // The count is that of the display entries, not of the parser errors.
                PaneModelMessageHeader = _paneMessageHeaderBase
                    + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9558) + _modelParseErrors.Count;
            }
            else
            {
                ModelCheckErrors = null;
                IsModelMessageActived = false;
                PaneModelMessageHeader = _paneMessageHeaderBase;
            }

            // Returns the parser's raw errors, not the display list. The caller shown here
            // discards the value.
            return errors;
        }

        #endregion
    }
}
