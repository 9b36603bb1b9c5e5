/*
 * Reads an ANP model from XML text or from a UTF-8 file into an AnpModel, checks its control layer
 * and networks, and builds the unfilled judgement matrices the model needs. The constructor parses
 * the XML and installs a default control setting, then throws AnpModelParseException if reading or
 * parsing reported any error. CheckAll, or CheckControlLayer followed by CheckNetworkLayer for
 * each criterion, must run before GenMatrices. The control check stores ControlLayers and
 * ControlLayerTree, and each network check fills the absorbed sets, in-counts and structure type
 * that matrix generation reads. All methods share state only through _anpModelData, which they
 * both read and change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

namespace AnpLib.Algorithm
{
    /// <summary>
    /// Xml 模型解析工具。
    /// </summary>
    public partial class ModelParser
    {
        /// <summary>
        /// The model being built. The constructor creates it empty and ReadDataFromXml fills it.
        /// The check methods later change it in place: ControlLayers, ControlLayerTree, absorbed
        /// sets, InCount, StructureType and network SortIndex.
        /// </summary>
        private AnpModel _anpModelData;
        /// <summary>
        /// Used by CheckControlLayer to decide whether a missing goal or missing criteria is an
        /// error. That is the case only for ProjectType.EvaluateWithAnp.
        /// </summary>
        private ProjectType _modelType;
        /// <summary>
        /// The XML text. It stays null when the file could not be read, and that makes the
        /// constructor skip parsing altogether.
        /// </summary>
        private string _modelString;

        /// <summary>
        /// These limits are checked later. The control-element count (types 201 and 202) is checked
        /// in CheckControlLayer, the number of control-layer roots in CheckAll, and the node count
        /// per network in CheckNetworkLayer. Going over any of them gives an ErrorType.NoFree entry
        /// instead of ErrorType.Error, and the other checks keep running.
        /// </summary>
        private int _maxElementNumberOfCtrlLayer;
        private int _maxNetworkNumber;
        private int _maxElementNumberOfNetwork;
        private int _maxExpertNumber;

        /// <summary>
        /// 解析得到的 Anp 模型
        /// </summary>
        public AnpModel AnpModelData => _anpModelData;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="modelType">模型类型</param>
        /// <param name="modelString">模型</param>
        /// <param name="fromFile">模型字符串是从文件获得</param>
        /// <param name="maxElementNumberOfCtrlLayer">控制层允许的最大元素数量</param>
        /// <param name="maxNetworkNumber">网络层允许的最大网络数量</param>
        /// <param name="maxElementNumberOfNetwork">网络中允许的最大元素数量</param>
        /// <param name="maxExpertNumber">允许的最大专家数量</param>
        public ModelParser(
            ProjectType modelType, 
            string modelString, 
            bool fromFile = false,
            int maxElementNumberOfCtrlLayer = 18,
            int maxNetworkNumber = 2,
            int maxElementNumberOfNetwork = 18,
            int maxExpertNumber = 2)
        {
            // Collects the file-read error and the parse error. Both are thrown together once
            // construction ends, so the caller is not stopped at the first failure.
            List<CheckErrorOfModel> allErrors = new List<CheckErrorOfModel>();
            
            _maxElementNumberOfCtrlLayer = 18;
            _maxNetworkNumber = 2;
            _maxElementNumberOfNetwork = 18;
            _maxExpertNumber = 2;

            // The arguments overwrite the preset values just above. The limits in effect are
            // therefore the parameter defaults (18, 2, 18, 2) unless the caller passes others.
            _maxElementNumberOfCtrlLayer = maxElementNumberOfCtrlLayer;
            _maxNetworkNumber = maxNetworkNumber;
            _maxElementNumberOfNetwork = maxElementNumberOfNetwork;
            _maxExpertNumber = maxExpertNumber;

            // When fromFile is set, modelString is a path and its whole content is read as UTF-8.
            // Any exception while opening or reading, such as a missing file, a bad path or denied
            // access, becomes one error that embeds the path, and _modelString is left null.
            if (fromFile)
            {
                // 从文件中读取
                try
                {
                    using (StreamReader sr = new StreamReader(modelString, Encoding.UTF8))
                    {
                        _modelString = sr.ReadToEnd();
                    }
                }
                catch (Exception e)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, null, $@"错误：无法从文件""{modelString}""中读取。", ErrorType.Error);

                    allErrors.Add(checkErrorOfModel);

                    _modelString = null;
                }
            }
            else
            {
                _modelString = modelString;
            }

            // A fresh AnpModel is created even when there is nothing to parse. SetCtrlSettingData
            // below then always has an object to write into.
            _anpModelData = new AnpModel();

            _modelType = modelType;

            // ReadDataFromXml stops at the first problem and returns at most one error. Elements
            // parsed before that point stay in _anpModelData, but the constructor throws
            // afterwards in that case anyway.
            if (_modelString != null)
            {
                // 从模型字符串解析模型数据。
                List<CheckErrorOfModel> readErrors = ParseModelData();
                foreach (CheckErrorOfModel err in readErrors)
                {
                    allErrors.Add(err);
                }
            }

            // 模型文本不含控制结构设置：使用缺省的控制结构（AHP加公式）。
            SetCtrlSettingData();

            // The control setting is installed before this check, so the error path leaves it in
            // place too. The exception is built from every collected error: at most one from
            // reading the file and one from parsing.
            if (allErrors.Count > 0)
            {
                throw new Exceptions.AnpModelParseException(allErrors);
            }
        }

        /// <summary>
        /// Installs the ControlSetting on the model. WeightdFormula stores the given
        /// ctrlSettingData object as it is, null included. For any other type, a supplied
        /// expression always creates a new setting with that expression and ctrlCalcArgs. With no
        /// expression, a setting with an empty expression is created only when ControlLayers is
        /// null or holds exactly one level. With more levels the existing ControlSettingData is
        /// left untouched. The constructor calls this with all defaults, before any check method
        /// has set ControlLayers.
        /// </summary>
        private void SetCtrlSettingData(
            ControlStructureType ctrlType = ControlStructureType.AhpWithFormula, 
            string ctrlCalcExpress = null,
            List<double> ctrlCalcArgs = null,
            ControlSetting ctrlSettingData = null
            )
        {
            // 如果是自定义控制结构类型，则设置为自定义。
            if (ctrlType == ControlStructureType.WeightdFormula)
            {
                _anpModelData.ControlSettingData = ctrlSettingData;
            }
            else
            {
                // 如果计算公式无值，则只在没有控制层或只有一个控制层时设置控制结构类型。
                if (ctrlCalcExpress == null)
                {
                    if (_anpModelData.ControlLayers == null)
                    {
                        _anpModelData.ControlSettingData = new ControlSetting();
                        _anpModelData.ControlSettingData.ControlStructure = ctrlType;
                        _anpModelData.ControlSettingData.CalcExpression = "";
                    }
                    else if (_anpModelData.ControlLayers.Count == 1)
                    {
                        _anpModelData.ControlSettingData = new ControlSetting();
                        _anpModelData.ControlSettingData.ControlStructure = ctrlType;
                        _anpModelData.ControlSettingData.CalcExpression = "";
                    }
                }
                else
                {
                    _anpModelData.ControlSettingData = new ControlSetting();
                    _anpModelData.ControlSettingData.ControlStructure = ctrlType;
                    _anpModelData.ControlSettingData.CalcExpression = ctrlCalcExpress;
                    _anpModelData.ControlSettingData.CalcArgs = ctrlCalcArgs;
                }
            }

        }

        /// <summary>
        /// 解析模型元数据
        /// </summary>
        /// <returns>错误信息</returns>
        private List<CheckErrorOfModel> ParseModelData()
        {
            // Parses the text held in _modelString. The constructor calls this only when that text
            // is non-null.
            return ReadDataFromXml(_modelString);
        }


        /// <summary>
        /// 从指定的 Xml 解析 Anp 模型的数据（只进行语法分析，不进行结构分析）
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        private List<CheckErrorOfModel> ReadDataFromXml(string xmlString)
        {
            // Every error branch below adds one entry and returns at once. Callers therefore get
            // either an empty list or exactly one error.
            List<CheckErrorOfModel> errs = new List<CheckErrorOfModel>();

            // Xml加载测试。
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the model
            // text may reference.
            xDoc.XmlResolver = null;
            try
            {
                // Malformed text ends parsing here. LoadXml drops insignificant whitespace between
                // elements by default. This matters below, because the child loops cast every
                // child node to XmlElement, and a text or comment child would fail that cast.
                xDoc.LoadXml(xmlString);
            }
            catch (Exception e)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"无法解析 Xml", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            // 获得项目
            string type;
            try
            {
                // The document must have a root <project> with a <relation> child whose trimmed
                // text is exactly "ahpanp". The XmlNode string indexer returns null for a missing
                // child element. A missing <project> therefore shows up as a
                // NullReferenceException on the next lookup, which the catch turns into an error.
                type = xDoc["project"]["relation"].InnerText.Trim();
            }
            catch (Exception e)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"无法解析项目类型", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            // 如果该项目不是 Anp 模型，则报告错误。
            if (type==null || !type.Equals("ahpanp"))
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"错误：该项目并非 Anp 问题模型。", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            // 获得控制层结点。
            XmlElement xElementRelations;
            try
            {
                // Control elements come from <project><relations><relation0>. If <relations> is
                // missing, the chained lookup throws; if only <relation0> is missing, the lookup
                // yields null. Both cases give the same error through the catch or the null test
                // below.
                xElementRelations = xDoc["project"]["relations"]["relation0"];
            }
            catch (Exception e)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"没有控制层", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            if (xElementRelations == null)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"没有控制层", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            // 获得控制层的连接。
            XmlElement xElementConnections;
            try
            {
                // Control connections live in the <connection> sibling of <relation0> inside
                // <relations>. The same split between throwing and returning null applies as for
                // <relation0>.
                xElementConnections = xDoc["project"]["relations"]["connection"];

            }
            catch (Exception e)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"没有控制层的连接", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            if (xElementConnections == null)
            {

                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"没有控制层的连接", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }


            // 获得网络层。
            XmlElement xElementNetworks;
            try
            {
                // Networks come from <project><relation1>, with one child element per network.
                xElementNetworks = xDoc["project"]["relation1"];
            }
            catch (Exception e)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"没有控制层的连接", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            if (xElementNetworks == null)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"没有控制层的连接", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            // 解析控制层结点。
            try
            {
                // Each child of <relation0> becomes a control ModelElement. A missing typenumber
                // or sortindex attribute comes back from GetAttribute as an empty string, and
                // Convert.ToInt32 throws FormatException on it. A non-element child fails the
                // cast. Either failure reports the whole control layer as failed.
                foreach (XmlElement xElementRelation in xElementRelations.ChildNodes)
                {
                    string id = xElementRelation.GetAttribute("id");
                    string typeNumber = xElementRelation.GetAttribute("typenumber");
                    string text = xElementRelation.GetAttribute("text");
                    string shortText = xElementRelation.GetAttribute("shorttext");
                    string comment = xElementRelation.GetAttribute("comment");
                    string sortIndex = xElementRelation.GetAttribute("sortindex");

                    ModelElement modelElement = new ModelElement();
                    modelElement.Id = id;
                    // Invariant-culture parsing reads typenumber and sortindex the same way under
                    // every machine locale. The values must be plain integers such as 201 or 202.
                    modelElement.TypeNumber = Convert.ToInt32(typeNumber, CultureInfo.InvariantCulture);
                    modelElement.MainText = text;
                    modelElement.ShortText = shortText;
                    modelElement.Comment = comment;
                    modelElement.SortIndex = Convert.ToInt32(sortIndex, CultureInfo.InvariantCulture);
                    // Control elements never carry a member list; only network clusters get one,
                    // further below.
                    modelElement.ElementsOfCluster = null;
                    
                    // Elements keep document order in CtrlLayerElements. Later loops that take the
                    // first or the last element of a type rely on that order.
                    _anpModelData.CtrlLayerElements.Add(modelElement);

                    // Type 201 marks the goal. If several elements carry it, the last one read
                    // sets GoalId and GoalText.
                    if (modelElement.TypeNumber == 201)
                    {
                        _anpModelData.GoalId = id;
                        _anpModelData.GoalText = text;
                    }
                }
            }
            catch (Exception e)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"解析控制层失败", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            // 解析控制层连接。
            try
            {
                // Each child of the control <connection> element becomes a ModelConnection. Its
                // source and target attributes give the endpoint element ids, held for a moment in
                // the locals named comment and sortIndex. Endpoints are stored only as ids;
                // nothing here confirms that they name an existing control element.
                foreach (XmlElement xElementConnection in xElementConnections.ChildNodes)
                {
                    string id = xElementConnection.GetAttribute("id");
                    string typeNumber = xElementConnection.GetAttribute("typenumber");
                    string text = xElementConnection.GetAttribute("text");
                    string comment = xElementConnection.GetAttribute("source");
                    string sortIndex = xElementConnection.GetAttribute("target");

                    ModelConnection modelConnection = new ModelConnection();
                    modelConnection.Id = id;
                    modelConnection.TypeNumber = Convert.ToInt32(typeNumber, CultureInfo.InvariantCulture);
                    modelConnection.Text = text;
                    modelConnection.SourceElementId = comment;
                    modelConnection.TargetElementId = sortIndex;

                    _anpModelData.CtrlLayerConnections.Add(modelConnection);
                }

            }
            catch (Exception e)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"解析控制层连接失败", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }
            

            // 解析网络层结点
            try
            {
                // Each network element must have exactly two children: <relationset> holding the
                // clusters and <connection> holding the links, in either order. Its criterion
                // attribute becomes CtrlCriterionId. CheckAll and CheckNetworkLayer look networks
                // up by that value, using "__goal__" when the network belongs to the goal or to
                // the synthetic criterion.
                foreach (XmlElement xElementNetwork in xElementNetworks.ChildNodes)
                {
                    try
                    {
                        XmlNode xNodeCluster;
                        XmlNode xNodeNetwork;

                        // This counts child nodes, not only elements, so a comment or text node
                        // inside a network element also makes the count differ from 2.
                        if (xElementNetwork.ChildNodes.Count != 2)
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                null, null, @"解析网络层失败", ErrorType.Error);
                            errs.Add(checkErrorOfModel);
                            return errs;
                        }

                        // Element names are trimmed and compared exactly. The two branches accept
                        // both orders and assign the cluster container and the connection
                        // container accordingly.
                        if (xElementNetwork.ChildNodes[0].Name.Trim().Equals("relationset")
                            && xElementNetwork.ChildNodes[1].Name.Trim().Equals("connection"))
                        {
                            xNodeCluster = xElementNetwork.ChildNodes[0];
                            xNodeNetwork = xElementNetwork.ChildNodes[1];

                        }
                        else if (xElementNetwork.ChildNodes[1].Name.Trim().Equals("relationset")
                                 && xElementNetwork.ChildNodes[0].Name.Trim().Equals("connection"))
                        {
                            xNodeCluster = xElementNetwork.ChildNodes[1];
                            xNodeNetwork = xElementNetwork.ChildNodes[0];
                        }
                        else
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                null, null, @"解析网络层失败", ErrorType.Error);
                            errs.Add(checkErrorOfModel);
                            return errs;
                        }

                        if (xNodeCluster == null || xNodeNetwork == null)
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                null, null, @"解析网络层失败", ErrorType.Error);
                            errs.Add(checkErrorOfModel);
                            return errs;
                        }


                        AnpNetwork anpNetwork = new AnpNetwork();

                        string ctrlCriterionId = xElementNetwork.GetAttribute("criterion");
                        anpNetwork.CtrlCriterionId = ctrlCriterionId;

                        // Each <relationset> child is a cluster and its own children are that
                        // cluster's nodes. Every node is added twice: to the cluster's
                        // ElementsOfCluster and to the network's flat Nodes list. Both views
                        // therefore share the same ModelElement objects, and later changes such as
                        // absorbed sets and InCount are seen through either list.
                        foreach (XmlElement xElementCluster in xNodeCluster.ChildNodes)
                        {
                            string id = xElementCluster.GetAttribute("id");
                            string typeNumber = xElementCluster.GetAttribute("typenumber");
                            string text = xElementCluster.GetAttribute("text");
                            string shortText = xElementCluster.GetAttribute("shorttext");
                            string comment = xElementCluster.GetAttribute("comment");
                            string sortIndex = xElementCluster.GetAttribute("sortindex");

                            ModelElement modelElement = new ModelElement();
                            modelElement.Id = id;
                            modelElement.TypeNumber = Convert.ToInt32(typeNumber, CultureInfo.InvariantCulture);
                            modelElement.MainText = text;
                            modelElement.ShortText = shortText;
                            modelElement.Comment = comment;
                            modelElement.SortIndex = Convert.ToInt32(sortIndex, CultureInfo.InvariantCulture);
                            // A cluster with no node children still gets an empty, non-null member
                            // list. CheckNetworkLayer then reports it as an empty cluster.
                            modelElement.ElementsOfCluster = new List<ModelElement>();

                            foreach (XmlElement xElementNode in xElementCluster.ChildNodes)
                            {
                                string nid = xElementNode.GetAttribute("id");
                                string ntypeNumber = xElementNode.GetAttribute("typenumber");
                                string ntext = xElementNode.GetAttribute("text");
                                string nshortText = xElementNode.GetAttribute("shorttext");
                                string ncomment = xElementNode.GetAttribute("comment");
                                string nsortIndex = xElementNode.GetAttribute("sortindex");

                                ModelElement nmodelElement = new ModelElement();
                                nmodelElement.Id = nid;
                                nmodelElement.TypeNumber = Convert.ToInt32(ntypeNumber, CultureInfo.InvariantCulture);
                                nmodelElement.MainText = ntext;
                                nmodelElement.ShortText = nshortText;
                                nmodelElement.Comment = ncomment;
                                nmodelElement.SortIndex = Convert.ToInt32(nsortIndex, CultureInfo.InvariantCulture);

                                modelElement.ElementsOfCluster.Add(nmodelElement);
                                anpNetwork.Nodes.Add(nmodelElement);
                            }

                            anpNetwork.Clusters.Add(modelElement);
                        }

                        // Enumerating the XmlNode itself walks its child nodes, just as ChildNodes
                        // does. Network links keep their source and target as unresolved ids.
                        // Their typenumber (901 or 902 in the check code) later decides whether a
                        // link counts in one direction or in both.
                        foreach (XmlElement xElementConnection in xNodeNetwork)
                        {
                            string id = xElementConnection.GetAttribute("id");
                            string typeNumber = xElementConnection.GetAttribute("typenumber");
                            string text = xElementConnection.GetAttribute("text");
                            string source = xElementConnection.GetAttribute("source");
                            string target = xElementConnection.GetAttribute("target");

                            ModelConnection modelConnection = new ModelConnection();
                            modelConnection.Id = id;
                            modelConnection.TypeNumber = Convert.ToInt32(typeNumber, CultureInfo.InvariantCulture);
                            modelConnection.Text = text;
                            modelConnection.SourceElementId = source;
                            modelConnection.TargetElementId = target;

                            anpNetwork.Connections.Add(modelConnection);
                        }

                        // A network is added only after all of its clusters and links have parsed.
                        // On any failure the method returns, and the networks read so far stay in
                        // the model.
                        _anpModelData.Networks.Add(anpNetwork);
                    }
                    catch(Exception e)
                    {
                        // The inner catch covers failures inside one network element. The outer
                        // catch covers failures of the enumeration over network elements itself.
                        // Both report the same message.
                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            null, null, @"解析网络层失败", ErrorType.Error);
                        errs.Add(checkErrorOfModel);
                        return errs;
                    }
                    
                }
            }
            catch (Exception e)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, null, @"解析网络层失败", ErrorType.Error);
                errs.Add(checkErrorOfModel);
                return errs;
            }

            // Reaching this point means nothing failed, so the list is empty.
            return errs;
        }
        /// <summary>
        /// 获得控制层图形数量（除去连接线）。
        /// </summary>
        /// <param name="goalCount"></param>
        /// <param name="ctrlCriterionCount"></param>
        /// <returns></returns>
        private int GetControlLayerShapeCount(out int goalCount, out int ctrlCriterionCount)
        {
            // Counts goals (type 201) and control criteria (type 202) among CtrlLayerElements;
            // every other type is ignored. The result is their sum. For example, one goal and
            // three criteria give goalCount 1, ctrlCriterionCount 3 and a return value of 4.
            int count = 0;
            int gCount = 0;
            int cCount = 0;

            foreach (ModelElement element in _anpModelData.CtrlLayerElements)
            {
                if (element.TypeNumber == 201)
                {
                    gCount++;
                    count++;
                    continue;
                }

                if (element.TypeNumber == 202)
                {
                    cCount++;
                    count++;
                    continue;
                }
            }

            goalCount = gCount;
            ctrlCriterionCount = cCount;

            return count;
        }

        /// <summary>
        /// 获得只连接两个结点中的源结点和目标结点。
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private void GetConnectionSourceAndTargetElement(
            ModelConnection conn, out ModelElement source, out ModelElement target)
        {
            // Resolves a connection's endpoint ids against CtrlLayerElements only, never against
            // network nodes. Either out value stays null when no control element has that id. The
            // source test runs first and skips the target test for the same element, so one
            // element fills at most one side.
            ModelElement s = null;
            ModelElement t = null;

            foreach (ModelElement element in _anpModelData.CtrlLayerElements)
            {
                if (conn.SourceElementId.Equals(element.Id))
                {
                    s = element;
                    continue;
                }

                if (conn.TargetElementId.Equals(element.Id))
                {
                    t = element;
                    continue;
                }

                // Scanning stops once both ends are known, but only when it reaches an element
                // that matches neither id.
                if (s!=null && t!=null)
                {
                    break;
                }
            }

            source = s;
            target = t;
        } 

        /// <summary>
        /// 获得当前层级的元素的子元素（按照第一顺位的连接）。
        /// </summary>
        /// <param name="iterationCtrlList">当前层级的元素列表</param>
        /// <param name="upperConnections"></param>
        /// <param name="loopConnection">存在循环的连接</param>
        /// <returns></returns>
        private List<CtrlNodeInfo> GetChildren(List<CtrlNodeInfo> iterationCtrlList, List<string> upperConnections, out string loopConnection)
        {
            // Expands one level of the breadth-first walk used by CheckControlLayer. For each
            // element of the current level it takes the downstream targets from
            // GetItemChildrenByShape, which also records used connection ids in upperConnections.
            // It then merges them into the result without duplicate ids. If any control connection
            // joins two children of the same parent, null is returned and loopConnection holds
            // that connection's id. Example: with G→A, G→B and A→B, expanding [G] gives children A
            // and B. A→B has both ends among them, so the call returns null with A→B's id.
            List<CtrlNodeInfo> result = new List<CtrlNodeInfo>();
            loopConnection = null;

            foreach (CtrlNodeInfo shape in iterationCtrlList)
            {
                List<CtrlNodeInfo> itemChildren = GetItemChildrenByShape(shape, upperConnections);

                bool hasLoop = false;
                // The two flags accumulate over all children of this parent, so a connection
                // counts only when both its source and its target are among them. The connection
                // loop does not stop early, so loopConnection ends up as the last such connection
                // in CtrlLayerConnections order.
                foreach (ModelConnection conn in _anpModelData.CtrlLayerConnections)
                {
                    bool isSourceExistInArray = false;
                    bool isTargetExistInArray = false;

                    foreach (CtrlNodeInfo itemChild in itemChildren)
                    {
                        if (conn.SourceElementId.Equals(itemChild.Id))
                        {
                            isSourceExistInArray = true;
                        }

                        if (conn.TargetElementId.Equals(itemChild.Id))
                        {
                            isTargetExistInArray = true;
                        }

                        if (isSourceExistInArray && isTargetExistInArray)
                        {
                            hasLoop = true;
                            loopConnection = conn.Id;

                            break;
                        }
                    }
                }

                if (hasLoop)
                {
                    return null;
                }

                // A child reached from several parents on the same level appears once, at its
                // first position.
                foreach (CtrlNodeInfo itemChild in itemChildren)
                {
                    bool isExist = false;
                    foreach (CtrlNodeInfo nodeInfo in result)
                    {
                        if (nodeInfo.Id.Equals(itemChild.Id))
                        {
                            isExist = true;
                            break;
                        }
                    }

                    if (!isExist)
                    {
                        result.Add(itemChild);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 判断一个结点是否为备选方案结点（即没有向下游的连接）。
        /// </summary>
        /// <param name="elementId">结点的ID。</param>
        /// <returns></returns>
        private bool IsAhpAlternativeElement(string elementId)
        {
            // Returns true when no control connection has elementId as its source, that is, when
            // the element has nothing downstream. The connection id list only keeps one connection
            // from being counted twice within this call. Example: with G→C1 and C1→C2, C2 is an
            // alternative and G and C1 are not.
            List<CtrlNodeInfo> result = new List<CtrlNodeInfo>();
            List<string> lowerConnections = new List<string>();

            foreach (ModelConnection conn in _anpModelData.CtrlLayerConnections)
            {
                if (conn.SourceElementId.Equals(elementId))
                {
                    GetConnectionSourceAndTargetElement(conn, out ModelElement source, out ModelElement target);

                    bool isExist = false;
                    foreach (string lowerConnection in lowerConnections)
                    {
                        if (conn.Id.Equals(lowerConnection))
                        {
                            isExist = true;
                            break;
                        }
                    }

                    if (!isExist)
                    {
                        if (conn.SourceElementId.Equals(elementId))
                        {
                            bool itemIsAdded = false;
                            foreach (CtrlNodeInfo nodeInfo in result)
                            {
                                if (nodeInfo.Id.Equals(conn.TargetElementId))
                                {
                                    itemIsAdded = true;
                                    break;
                                }
                            }

                            if (!itemIsAdded)
                            {
                                result.Add(new CtrlNodeInfo(conn.TargetElementId, target.MainText));
                            }
                        }

                        lowerConnections.Add(conn.Id);
                    }
                }
            }

            return result.Count <= 0;
        }

        /// <summary>
        /// 获得元素的下游元素（按照第一顺位的连接）。
        /// </summary>
        /// <param name="shape">当前元素</param>
        /// <param name="upperConnections">以前的连接</param>
        /// <returns></returns>
        private List<CtrlNodeInfo> GetItemChildrenByShape(CtrlNodeInfo shape, List<string> upperConnections)
        {
            // Collects the distinct targets of connections that start at shape and whose ids are
            // not yet in upperConnections. Each such connection id is appended to
            // upperConnections, so the list is shared state across the whole walk. A connection
            // yields a child only the first time its source is expanded. CheckControlLayer later
            // reads the same list to tell which goal-to-criterion and criterion-to-criterion links
            // have been used.
            List<CtrlNodeInfo> result = new List<CtrlNodeInfo>();

            foreach (ModelConnection connection in _anpModelData.CtrlLayerConnections)
            {
                if (connection.SourceElementId.Equals(shape.Id))
                {
                    GetConnectionSourceAndTargetElement(connection, out ModelElement source, out ModelElement target);

                    bool isExist = false;

                    foreach (string existedConnectionId in upperConnections)
                    {
                        if (connection.Id.Equals(existedConnectionId))
                        {
                            isExist = true;
                            break;
                        }
                    }

                    if (!isExist)
                    {
                        if (connection.SourceElementId.Equals(shape.Id))
                        {
                            bool itemIsAdded = false;
                            foreach (CtrlNodeInfo nodeInfo in result)
                            {
                                if (nodeInfo.Id.Equals(connection.TargetElementId))
                                {
                                    itemIsAdded = true;
                                    break;
                                }
                            }

                            if (!itemIsAdded)
                            {
                                result.Add(new CtrlNodeInfo(connection.TargetElementId, target.MainText));
                            }

                            
                        }

                        upperConnections.Add(connection.Id);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 判断元素是否与该群组之一连接。
        /// </summary>
        /// <param name="node"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        private bool IsConnectedToLayerItem(CtrlNodeInfo node, List<CtrlNodeInfo> layer)
        {
            // Reports whether node is directly linked, in either direction, to any member of
            // layer. Only connections whose two ends are both goals or criteria (types 201 and
            // 202) are considered. Example: with G→C1, a call for C1 against [G] returns true,
            // while a link from C1 to a type-101 element never counts. Endpoints are looked up in
            // CtrlLayerElements.
            bool result = false;

            foreach (ModelConnection connection in _anpModelData.CtrlLayerConnections)
            {
                GetConnectionSourceAndTargetElement(connection, out ModelElement source, out ModelElement target);

                // Links touching any other element type are skipped before their direction is
                // examined.
                if (source.TypeNumber != 201 && source.TypeNumber != 202)
                {
                    continue;
                }

                if (target.TypeNumber != 201 && target.TypeNumber != 202)
                {
                    continue;
                }

                if (source.Id.Equals(node.Id))
                {
                    foreach (CtrlNodeInfo layerItem in layer)
                    {
                        if (layerItem.Id.Equals(target.Id))
                        {
                            result = true;
                            break;
                        }
                    }
                }

                if (target.Id.Equals(node.Id))
                {
                    foreach (CtrlNodeInfo layerItem in layer)
                    {
                        if (layerItem.Id.Equals(source.Id))
                        {
                            result = true;
                            break;
                        }
                    }
                }

                if (result)
                {
                    break;
                }
            }

            return result;
        }
        #region 生成所有判断矩阵
        /// <summary>
        /// 生成所有判断矩阵，包括网络层判断矩阵和控制层判断矩阵。
        /// </summary>
        /// <param name="precise">加速的精度</param>
        /// <returns></returns>
        public JudgementMatrices GenMatrices(MinimumChangePrecise precise)
        {
            // Builds unfilled judgement matrices from the state the checks left behind. Control
            // matrices come from ControlLayerTree, which a successful CheckControlLayer sets.
            // Network matrices come only from the AbsorbedElements that CheckNetworkLayer fills.
            // Every matrix uses EmMethod.Power with tolerance 1e-8 and the given precise value.
            // Argument lists are element ids in sorted order, and every sort here works in place
            // on the model's own lists.
            JudgementMatrices judgementMatrices = new JudgementMatrices();

            // 生成控制层判断矩阵
            if (_anpModelData.ControlSettingData.ControlStructure == ControlStructureType.AhpWithFormula)
            {
                // Control matrices are made only for the AhpWithFormula control structure. There
                // is one matrix per node returned by GetAllNoLeafNode, over the ids of that node's
                // children.
                foreach (AhpTreeNode node in _anpModelData.ControlLayerTree.GetAllNoLeafNode())
                {
                    List<AhpTreeNode> children = _anpModelData.ControlLayerTree.GetChildren(node);
                    // Sorting fixes the argument order, so the rows follow the children's
                    // comparison order rather than their insertion order.
                    children.Sort();

                    List<string> arguments = new List<string>(children.Count);
                    foreach (AhpTreeNode treeNode in children)
                    {
                        arguments.Add(treeNode.Element.Id);
                    }

                    // The first argument is null here; network matrices fill it with their
                    // network's criterion id. The third argument is also null; node matrices fill
                    // it with a cluster id.
                    JudgementMatrix.JudgementMatrix nodeMatrix = new JudgementMatrix.JudgementMatrix(
                        null, node.Element.Id, null, arguments, false, MatrixType.Control, EmMethod.Power,
                        1e-8, null, precise);
                    judgementMatrices.ControlMatrices.Add(nodeMatrix);
                }
            }

            // 按照对应子准则的排序索引设置网络的排序索引。
            foreach (AnpNetwork network in _anpModelData.Networks)
            {
                // Each network takes the SortIndex of the control element whose id equals its
                // CtrlCriterionId. A network whose criterion id matches no control element keeps
                // its own SortIndex.
                foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                {
                    if (element.Id.Equals(network.CtrlCriterionId))
                    {
                        network.SortIndex = element.SortIndex;
                        break;
                    }
                }
            }

            // The sort uses AnpNetwork's own comparison and runs after the indices are copied.
            // Both matrix loops below therefore visit networks in the same order.
            _anpModelData.Networks.Sort();

            foreach (AnpNetwork network in _anpModelData.Networks)
            {
                // Networks without clusters get no entry. Both loops apply the same test, so
                // NetworkClusterMatrices and NetworkNodeMatrices stay parallel, with one entry per
                // network that has clusters.
                if (network.Clusters.Count > 0)
                {
                    network.Clusters.Sort();

                    // 生成网络层群组判断矩阵
                    JudgementMatricesOfANetwork judgementMatricesOfNetwork = new JudgementMatricesOfANetwork();
                    // Each network's group of matrices is identified by its criterion id and
                    // carries that network's SortIndex.
                    judgementMatricesOfNetwork.NetworkId = network.CtrlCriterionId;
                    judgementMatricesOfNetwork.SortIndex = network.SortIndex;

                    foreach (ModelElement validCluster in network.Clusters)
                    {
                        // Member lists are sorted in place as well. Later code reading
                        // ElementsOfCluster sees the sorted order.
                        validCluster.ElementsOfCluster.Sort();
                    
                        // A cluster's absorbed set lists the clusters its nodes link to;
                        // CheckNetworkLayer builds it. Each non-empty set yields one
                        // NetworkCluster matrix comparing those clusters with respect to this
                        // cluster. Example: if nodes of cluster X link into clusters Y and Z, X
                        // gets one matrix over Y and Z.
                        foreach (AbsorbedSet absorbedSet in validCluster.AbsorbedElements)
                        {
                            if (absorbedSet.Elements.Count <= 0)
                            {
                                continue;
                            }

                            List<ModelElement> elements = absorbedSet.Elements;
                            elements.Sort();

                            List<string> arguments = new List<string>(elements.Count);
                            foreach (ModelElement element in elements)
                            {
                                arguments.Add(element.Id);
                            }

                            JudgementMatrix.JudgementMatrix clusterMatrix = new JudgementMatrix.JudgementMatrix(
                                network.CtrlCriterionId,
                                validCluster.Id,
                                null,
                                arguments,
                                false,
                                MatrixType.NetworkCluster,
                                EmMethod.Power,
                                1e-8,
                                null,
                                precise);
                            judgementMatricesOfNetwork.Matrices.Add(clusterMatrix);
                        }
                    }

                    judgementMatrices.NetworkClusterMatrices.Add(judgementMatricesOfNetwork);
                }
            }

            foreach (AnpNetwork network in _anpModelData.Networks)
            {
                if (network.Clusters.Count > 0)
                {
                    // 生成网络层节点判断矩阵
                    JudgementMatricesOfANetwork judgementMatricesOfNetwork = new JudgementMatricesOfANetwork();
                    judgementMatricesOfNetwork.NetworkId = network.CtrlCriterionId;
                    judgementMatricesOfNetwork.SortIndex = network.SortIndex;

                    // A node holds one absorbed set per cluster it reaches. It therefore gets one
                    // NetworkNode matrix per such cluster, keyed by the node id and that set's
                    // ClusterId. Example: a node linked to b and c in cluster Y and to d in
                    // cluster Z gets a two-element matrix for Y and a one-element matrix for Z.
                    foreach (ModelElement node in network.Nodes)
                    {
                        foreach (AbsorbedSet elements in node.AbsorbedElements)
                        {
                            if (elements.Elements.Count > 0)
                            {
                                List<ModelElement> elements1 = elements.Elements;
                                elements1.Sort();
                                List<string> arguments = new List<string>(elements1.Count);
                                foreach (ModelElement element in elements1)
                                {
                                    arguments.Add(element.Id);
                                }
                                
                                JudgementMatrix.JudgementMatrix nodeMatrix = new JudgementMatrix.JudgementMatrix(
                                    network.CtrlCriterionId, node.Id, elements.ClusterId, arguments, false, MatrixType.NetworkNode, EmMethod.Power,
                                    1e-8, null, precise);
                                judgementMatricesOfNetwork.Matrices.Add(nodeMatrix);
                            }
                        }
                    }

                    judgementMatrices.NetworkNodeMatrices.Add(judgementMatricesOfNetwork);
                }
            }

            return judgementMatrices;
        } 
        #endregion
        #region 解析检查模型
        /// <summary>
        /// 检查整个模型，返回错误信息。
        /// </summary>
        /// <param name="withNetwork">是否检查网络层</param>
        /// <returns></returns>
        public List<CheckErrorOfModel> CheckAll(bool withNetwork)
        {
            // Runs the control-layer check first. When withNetwork is set and that check found
            // nothing, it then runs one network check per control-layer root. The result lists
            // control errors first, then network-count and lookup errors, then each network's
            // errors in root order. A mismatch between the roots and the tree leaves is thrown as
            // AhpTreeGenException rather than returned.
            List<CheckErrorOfModel> errors =
                new List<CheckErrorOfModel>();

            List<CheckErrorOfModel> ctrlError = new List<CheckErrorOfModel>();
            List<CheckErrorOfModel> networkError = new List<CheckErrorOfModel>();
            List<CheckErrorOfModel> allErrors = new List<CheckErrorOfModel>();

            // 异常层指针为 null，则报告错误。
            if (_anpModelData == null)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, "", @"错误：模型为 Null。", ErrorType.Error);
                errors.Add(checkErrorOfModel);
                return errors;
            }
            else
            {
                // These guards repeat the ones in CheckControlLayer, so a model with a null
                // collection yields exactly one error and the control check never runs.
                if (_anpModelData.CtrlLayerElements == null)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：控制层元素集合为 Null。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                    return errors;
                }
                if (_anpModelData.CtrlLayerConnections == null)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：控制层连接集合为 Null。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                    return errors;
                }
                if (_anpModelData.Networks == null)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：网络集合集合为 Null。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                    return errors;
                }
            }

            // 检查所有控制层。
            ctrlError = CheckControlLayer();
            // On success CheckControlLayer also stores ControlLayers and ControlLayerTree. The
            // network part below reads both, and it runs only while allErrors is still empty.
            if (ctrlError != null)
            {
                foreach (CheckErrorOfModel error in ctrlError)
                {
                    allErrors.Add(error);
                }
            }

            // 然后检查所有网络层。
            // 先获得所有存在于控制层的子准则（为了减少代码冗余，使用正常的AHP层次结构获取算法）。
            ctrlError = new List<CheckErrorOfModel>();
            if (withNetwork && allErrors.Count <= 0)
            {
                List<List<CheckErrorOfModel>> netErrList
                    = new List<List<CheckErrorOfModel>>();

                List<CtrlNodeInfo> ctrlLayerRoots;
                // The roots are the last level stored by CheckControlLayer. An empty or missing
                // level list means there is no goal and no criterion. The single network is then
                // looked up under the synthetic id "__goal__", the same id GenCtrlTree gives its
                // synthetic criterion.
                if (_anpModelData.ControlLayers != null)
                {
                    if (_anpModelData.ControlLayers.Count == 0)
                    {
                        CtrlNodeInfo nodeInfo = new CtrlNodeInfo("__goal__", "");
                        ctrlLayerRoots = new List<CtrlNodeInfo>();
                        ctrlLayerRoots.Add(nodeInfo);
                    }
                    else
                    {
                        // The last level holds the control elements with no outgoing connection,
                        // and each of them is the criterion of one network.
                        ctrlLayerRoots = _anpModelData.ControlLayers[_anpModelData.ControlLayers.Count - 1];
                    }
                }
                else
                {
                    CtrlNodeInfo nodeInfo = new CtrlNodeInfo("__goal__", "");
                    ctrlLayerRoots = new List<CtrlNodeInfo>();
                    ctrlLayerRoots.Add(nodeInfo);
                }

                // With several roots, every root id must equal the element id of one of the nodes
                // returned by GetAllLeafNode, and the two counts must match. Either mismatch
                // throws instead of adding an error.
                if (ctrlLayerRoots.Count > 1)
                {
                    List<AhpTreeNode> leafNodes = _anpModelData.ControlLayerTree.GetAllLeafNode();
                    if (leafNodes.Count != ctrlLayerRoots.Count)
                    {
                        throw new Exceptions.AhpTreeGenException("叶子节点数量和控制层根节点不符。");
                    }

                    bool isCreated = false;
                    foreach (CtrlNodeInfo ctrlinfo in ctrlLayerRoots)
                    {
                        bool existed = false;
                        foreach (AhpTreeNode leafNode in leafNodes)
                        {
                            if (ctrlinfo.Id.Equals(leafNode.Element.Id))
                            {
                                existed = true;
                                break;
                            }
                        }

                        if (!existed)
                        {
                            isCreated = true;
                            break;
                        }
                    }

                    if (isCreated)
                    {
                        throw new Exceptions.AhpTreeGenException("叶子节点数量和控制层根节点不符。");
                    }

                }

                // 检测子准则数量是否匹配。
                if (ctrlLayerRoots.Count > _maxNetworkNumber)
                {
                    // Too many roots is a NoFree entry. Checking continues, so each network's own
                    // errors are still reported.
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：网络层数量超过了系统允许的最大值。", ErrorType.NoFree);
                    networkError.Add(checkErrorOfModel);
                }
                

                // 检测每一个结点。
                foreach (CtrlNodeInfo ctrlRoot in ctrlLayerRoots)
                {
                    // A root that is the goal element itself (type 201 in the tree) maps to the
                    // "__goal__" network. Any other root maps to the network keyed by its own id.
                    // Example: a model with one goal and no criteria has the single level [goal],
                    // so its network is checked under "__goal__".
                    bool isExist = false;
                    if (ctrlRoot.Id.Equals("__goal__"))
                    {
                        errors = CheckNetworkLayer(ctrlRoot.Id);
                        netErrList.Add(errors);
                    }
                    else
                    {
                        string cirId = null;
                        foreach (AhpTreeNode node in _anpModelData.ControlLayerTree.GetAllNode())
                        {
                            if (node.Element.Id.Equals(ctrlRoot.Id))
                            {
                                if (node.Element.TypeNumber == 201)
                                {
                                    cirId = "__goal__";
                                    isExist = true;
                                    break;
                                }
                                else
                                {
                                    cirId = ctrlRoot.Id;
                                    isExist = true;
                                    break;
                                }
                            }
                        }

                        if (isExist)
                        {
                            errors = CheckNetworkLayer(cirId);
                            netErrList.Add(errors);
                        }
                        else
                        {
                            string errMes = "错误：无法根据结点“{cirId}”生成对应的准则。";
                            // A root missing from ControlLayerTree gets an error instead of a
                            // network check.
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                null, @"错误：无法根据结点“" + ctrlRoot.Id, errMes, ErrorType.Error);
                            networkError.Add(checkErrorOfModel);
                        }
                    }

                }

                // Count and lookup errors come before the per-network lists in the result.
                foreach (CheckErrorOfModel error in networkError)
                {
                    allErrors.Add(error);
                }

                foreach (List<CheckErrorOfModel> errorOfModels in netErrList)
                {
                    foreach (CheckErrorOfModel error in errorOfModels)
                    {
                        allErrors.Add(error);
                    }
                }
            }

            return allErrors;
        }

        /// <summary>
        /// 检查模型的控制层，返回错误信息。
        /// </summary>
        /// <returns></returns>
        public List<CheckErrorOfModel> CheckControlLayer()
        {
            // Checks the control layer and derives its levels. ctrlLayers is a list of levels of
            // CtrlNodeInfo: the first holds the goal when there is one, and after the full walk
            // the last holds every element with no outgoing connection. Cases split by goal count
            // (zero, one, or more, which is an error) and then by criterion count. ControlLayers
            // and ControlLayerTree are stored only when no error was recorded; otherwise
            // ControlLayers is reset to null. Each call recomputes them from the current elements
            // and connections.
            List<CheckErrorOfModel> errors = 
                new List<CheckErrorOfModel>();

            List<List<CtrlNodeInfo>> ctrlLayers 
                = new List<List<CtrlNodeInfo>>();

            // 是否结束检查（跳过后续的名称检查）。
            bool endCheck = false;
            
            // 异常层指针为 null，则报告错误。
            if (_anpModelData == null)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, "", @"错误：模型为 Null。", ErrorType.Error);
                errors.Add(checkErrorOfModel);
                return errors;
            }
            else
            {
                if (_anpModelData.CtrlLayerElements == null)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：控制层元素集合为 Null。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                    return errors;
                }
                if (_anpModelData.CtrlLayerConnections == null)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：控制层连接集合为 Null。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                    return errors;
                }
                if (_anpModelData.Networks == null)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：网络集合集合为 Null。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                    return errors;
                }
            }

            // 检查图形数量
            int goalCount;
            int ctrlCriterionCount;
            // Only goals and criteria count toward the limit. Other element types in the control
            // layer, such as the 101 and 102 types later treated as alternatives, are not counted.
            GetControlLayerShapeCount(out goalCount, out ctrlCriterionCount);

            // 图形数量大于 _maxElementNumberOfCtrlLayer 个，则报告错误。
            if (goalCount + ctrlCriterionCount > _maxElementNumberOfCtrlLayer)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, (goalCount + ctrlCriterionCount).ToString(),
                    @"错误：控制层元素数量已超过系统允许的最大数量了。", ErrorType.NoFree);
                errors.Add(checkErrorOfModel);
            }

            // No goal. This is an error only when evaluating with ANP. Zero criteria leave
            // ctrlLayers empty, and GenCtrlTree then adds a synthetic goal and a synthetic
            // criterion set. One criterion becomes a single one-element level. Several criteria
            // must have no connections at all and together form one level.
            if (goalCount == 0)
            {
                // 没有目标。
                if (_modelType== ProjectType.EvaluateWithAnp)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：控制层没有目标元素。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                }

                if (ctrlCriterionCount == 0)
                {
                    // 没有目标，没有准则。
                }
                else if (ctrlCriterionCount == 1)
                {

                    // Only the first type-202 element is taken; in this branch it is the only one.
                    foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                    {
                        if (element.TypeNumber == 202)
                        {
                            CtrlNodeInfo nodeInfo
                                = new CtrlNodeInfo(element.Id, element.MainText.ToString());
                            List<CtrlNodeInfo> layer = new List<CtrlNodeInfo>();

                            layer.Add(nodeInfo);
                            ctrlLayers.Add(layer);
                            break;
                        }
                    }
                }
                else
                {
                    if (_anpModelData.CtrlLayerConnections != null)
                    {
                        if (_anpModelData.CtrlLayerConnections.Count > 0)
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                null, "", @"错误：若无目标元素，则不应该存在控制层连接。", ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                        }
                        else
                        {
                            // Criteria without a goal form one flat level in document order.
                            List<CtrlNodeInfo> layer = new List<CtrlNodeInfo>();

                            foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                            {
                                if (element.TypeNumber == 202)
                                {
                                    CtrlNodeInfo nodeInfo
                                        = new CtrlNodeInfo(element.Id, element.MainText.ToString());
                                    layer.Add(nodeInfo);
                                }
                            }

                            ctrlLayers.Add(layer);
                        }
                    }
                }

                
            }
            else if (goalCount == 1)
            {
                // One goal and no criteria. The goal alone forms the only level, and CheckAll then
                // looks the network up under "__goal__".
                if (ctrlCriterionCount == 0)
                {
                    // 没有评价准则的情况下，如果进行评价，则报告错误。
                    if (_modelType == ProjectType.EvaluateWithAnp)
                    {
                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            null, "", @"错误：以 Anp 方案评优，控制层应至少有一个评价准则。", ErrorType.Error);
                        errors.Add(checkErrorOfModel);
                    }

                    foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                    {
                        if (element.TypeNumber == 201)
                        {
                            CtrlNodeInfo nodeInfo 
                                = new CtrlNodeInfo(element.Id, element.MainText.ToString());
                            List<CtrlNodeInfo> layer = new List<CtrlNodeInfo>();

                            layer.Add(nodeInfo);
                            ctrlLayers.Add(layer);
                            break;
                        }
                    }
                }
                else if (ctrlCriterionCount == 1)
                {
                    // One goal and one criterion require exactly one control connection, running
                    // from the goal to the criterion. It yields two levels, [goal] and
                    // [criterion]. A reversed link, an unresolved endpoint or any other connection
                    // count is an error.
                    if (_anpModelData.CtrlLayerConnections != null 
                        && _anpModelData.CtrlLayerConnections.Count == 1)
                    {
                        GetConnectionSourceAndTargetElement(_anpModelData.CtrlLayerConnections[0],
                            out ModelElement source, out ModelElement target);
                        
                        if (source != null && target != null)
                        {
                            if (source.TypeNumber == 201 && target.TypeNumber == 202)
                            {
                                foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                                {
                                    if (element.TypeNumber == 201)
                                    {
                                        CtrlNodeInfo nodeInfo
                                            = new CtrlNodeInfo(element.Id, element.MainText.ToString());
                                        List<CtrlNodeInfo> layer = new List<CtrlNodeInfo>();

                                        layer.Add(nodeInfo);
                                        ctrlLayers.Add(layer);
                                        break;
                                    }
                                }

                                foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                                {
                                    if (element.TypeNumber == 202)
                                    {
                                        CtrlNodeInfo nodeInfo
                                            = new CtrlNodeInfo(element.Id, element.MainText.ToString());
                                        List<CtrlNodeInfo> layer = new List<CtrlNodeInfo>();

                                        layer.Add(nodeInfo);
                                        ctrlLayers.Add(layer);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                    _anpModelData.CtrlLayerConnections[0].Id,
                                    _anpModelData.CtrlLayerConnections[0].Text.ToString(),
                                    @"错误：目标元素与评价准则的连接不正确。", ErrorType.Error);
                                errors.Add(checkErrorOfModel);
                            }
                        }
                        else
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                _anpModelData.CtrlLayerConnections[0].Id,
                                _anpModelData.CtrlLayerConnections[0].Text.ToString(),
                                @"错误：目标元素与评价准则的连接不正确。", ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                        }
                    }
                    else
                    {
                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            null, "", @"错误：只有一个评价准则的情况下，目标元素与评价准则之间应该有且仅有一个连接。", ErrorType.Error);
                        errors.Add(checkErrorOfModel);
                    }
                }
                else if (ctrlCriterionCount > 1)
                {
                    // 有目标，但准则数量大于 1，则一个一个地判断。
                    ModelElement goal = null;

                    // Several criteria. The checks below run in order, and each failure sets
                    // endCheck, which skips the later structural checks and the name checks. Only
                    // the first failing group of structural errors is reported.
                    foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                    {
                        if (element.TypeNumber==201)
                        {
                            goal = element;
                            break;
                        }
                    }

                    if (goal == null)
                    {
                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            null, "", @"错误：找不到目标元素。", ErrorType.Error);
                        errors.Add(checkErrorOfModel);
                        endCheck = true;
                    }

                    if (!endCheck)
                    {
                        // 如果不存在与模型的目标连接的元素，则报告错误。
                        bool goalHasChild = false;
                        // The goal must link directly to at least one criterion (type 202). Links
                        // from the goal to other element types do not count.
                        foreach (ModelConnection connection in _anpModelData.CtrlLayerConnections)
                        {
                            GetConnectionSourceAndTargetElement(connection, out ModelElement source, out ModelElement target);
                            if (connection.SourceElementId.Equals(goal.Id))
                            {
                                if (target.TypeNumber == 202)
                                {
                                    goalHasChild = true;
                                    break;
                                }
                            }
                        }

                        if (!goalHasChild)
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                goal.Id, goal.MainText.ToString(),
                                @"错误：目标结点没有与任何评价准则连接。", ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                            endCheck = true;
                        }
                    }

                    if (!endCheck)
                    {
                        // 不存在孤立的评价准则。
                        ModelElement criterion = null;
                        bool criterionIsolated = false;
                        // A criterion counts as connected when it points to another criterion, or
                        // when it receives a link from a criterion or from the goal. A criterion
                        // that only points to alternatives, or is only linked by them, is
                        // reported. Every isolated criterion gets its own error before checking
                        // stops.
                        foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                        {
                            if (element.TypeNumber==202)
                            {
                                criterion = element;
                                bool connectedToCriterion = false;

                                foreach (ModelConnection connection in _anpModelData.CtrlLayerConnections)
                                {
                                    GetConnectionSourceAndTargetElement(connection, out ModelElement source, out ModelElement target);
                                    if (connection.SourceElementId.Equals(criterion.Id) 
                                        && target.TypeNumber == 202)
                                    {
                                        connectedToCriterion = true;
                                        break;
                                    }

                                    if (connection.TargetElementId.Equals(criterion.Id))
                                    {
                                        if (source.TypeNumber == 202 || source.TypeNumber == 201)
                                        {
                                            connectedToCriterion = true;
                                            break;
                                        }
                                    }
                                }

                                if (!connectedToCriterion)
                                {
                                    criterionIsolated = true;
                                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                        criterion.Id, criterion.MainText.ToString(),
                                        @"错误：评价准则没有与其他任何评价准则连接。", ErrorType.Error);
                                    errors.Add(checkErrorOfModel);
                                }
                            }
                        }

                        if (criterionIsolated)
                        {
                            endCheck = true;
                        }
                    }

                    if (!endCheck)
                    {
                        // 生成 AHP 层次结构。
                        List<ModelElement> allAhpAlternatives 
                            = new List<ModelElement>();

                        // Alternatives are elements of type 201, 202, 101 or 102 with no outgoing
                        // control connection. During the walk they are the only nodes allowed to
                        // be reached a second time.
                        foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                        {
                            if (element.TypeNumber==201 || element.TypeNumber == 202
                                || element.TypeNumber == 101 || element.TypeNumber == 102)
                            {
                                if (IsAhpAlternativeElement(element.Id))
                                {
                                    allAhpAlternatives.Add(element);
                                }
                            }
                        }

                        // 先添加目标结点。
                        List<CtrlNodeInfo> firstLayer = new List<CtrlNodeInfo>();
                        // The goal forms level 0. It seeds both allList, the nodes seen so far,
                        // and currentList, the level about to be expanded.
                        firstLayer.Add(
                            new CtrlNodeInfo(goal.Id, goal.MainText.ToString()));

                        ctrlLayers.Add(firstLayer);

                        // AHP层次结构。
                        List<string> loopCheck = new List<string>();

                        // 总表。
                        List<CtrlNodeInfo> allList 
                            = new List<CtrlNodeInfo>();
                        // 本次循环的表
                        List<CtrlNodeInfo> currentList 
                            = new List<CtrlNodeInfo>();

                        foreach (CtrlNodeInfo info in firstLayer)
                        {
                            allList.Add(info);
                            currentList.Add(info);
                        }

                        // Breadth-first walk from the goal. Each pass asks GetChildren for the
                        // next level, which also marks used connections in loopCheck. The walk
                        // stops on a loop, on a level with no children, or once every
                        // goal-or-criterion to criterion link has been used. Example: with G→C1,
                        // G→C2, C1→C3 and C1→C4, all criteria, pass one gives [C1, C2] while C1→C3
                        // is still unused. Pass two gives [C3, C4] and uses every such link, so
                        // the levels become [[G], [C1, C2], [C3, C4]].
                        while (currentList.Count > 0)
                        {
                            // 获得下一层级的元素，并判断是否有循环。
                            List<CtrlNodeInfo> children = GetChildren(currentList, loopCheck, out string loopConnectionId);

                            // A null result means GetChildren found a link between two children of
                            // one parent. The error points at that connection and stops all
                            // further checks.
                            if (children == null)
                            {

                                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                    loopConnectionId, "",
                                    @"错误：控制层中有循环。", ErrorType.Error);
                                errors.Add(checkErrorOfModel);
                                endCheck = true;
                                break;
                            }
                            else
                            {
                                bool hasChildrenNotCriterionOrR = false;
                                CtrlNodeInfo errorNode = null;

                                // A child that already appeared on an earlier level is accepted
                                // only if it is an alternative; reaching any other node again is
                                // reported as a loop. Example: with G→C1, C1→C2 and C2→C1, the
                                // third pass brings back C1, which still has an outgoing link, so
                                // C1 is reported.
                                foreach (CtrlNodeInfo ctrlInfo in allList)
                                {
                                    foreach (CtrlNodeInfo child in children)
                                    {
                                        if (child.Id.Equals(ctrlInfo.Id))
                                        {
                                            bool isCriterionOrR = false;
                                            foreach (ModelElement element in allAhpAlternatives)
                                            {
                                                if (element.Id.Equals(ctrlInfo.Id))
                                                {
                                                    isCriterionOrR = true;
                                                    break;
                                                }
                                            }

                                            if (!isCriterionOrR)
                                            {
                                                hasChildrenNotCriterionOrR = true;
                                                errorNode = ctrlInfo;
                                                break;
                                            }
                                        }
                                    }

                                    if (hasChildrenNotCriterionOrR)
                                    {
                                        break;
                                    }
                                }

                                if (hasChildrenNotCriterionOrR)
                                {
                                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                        errorNode.Id,
                                        errorNode.Text,
                                        @"错误：控制层中有循环。", ErrorType.Error);
                                    errors.Add(checkErrorOfModel);
                                    endCheck = true;
                                    break;
                                }

                                // The new level becomes currentList for the next pass, while
                                // allList keeps every node seen so far without duplicates.
                                if (children.Count > 0)
                                {
                                    // 将子元素添加到列表。
                                    ctrlLayers.Add(children);

                                    // 首先清除 C 层的元素。
                                    currentList.Clear();

                                    // 判断 children 是否最终可以到达 P 和 R 层。
                                    // 对于层级无关的判断，只需要考虑自身的连接。
                                    foreach (CtrlNodeInfo child in children)
                                    {
                                        bool isExist = false;
                                        foreach (CtrlNodeInfo node in allList)
                                        {
                                            if (node.Id.Equals(child.Id))
                                            {
                                                isExist = true;
                                                break;
                                            }
                                        }
                                        if (!isExist)
                                        {
                                            allList.Add(child);
                                        }

                                        currentList.Add(child);
                                    }

                                    // The walk may end before every reachable node is expanded. It
                                    // stops once every link from a goal or criterion to a
                                    // criterion is in loopCheck; links ending at other element
                                    // types do not have to be used.
                                    bool allLeafNodeCriterionR = true;
                                    foreach (ModelConnection connection in _anpModelData.CtrlLayerConnections)
                                    {
                                        GetConnectionSourceAndTargetElement(connection, out ModelElement source, out ModelElement target);

                                        if (source.TypeNumber == 201 || source.TypeNumber == 202)
                                        {
                                            if (target.TypeNumber == 202)
                                            {
                                                bool isProcessed = false;
                                                foreach (string str in loopCheck)
                                                {
                                                    if (str.Equals(connection.Id))
                                                    {
                                                        isProcessed = true;
                                                        break;
                                                    }
                                                }

                                                if (!isProcessed)
                                                {
                                                    allLeafNodeCriterionR = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (allLeafNodeCriterionR)
                                    {
                                        break;
                                    }

                                }
                                else
                                {
                                    // No children means the current level has no unused outgoing
                                    // links left.
                                    break;
                                }
                            }
                        }

                        if (!endCheck)
                        {
                            // 处理与备选方案的连接关系。
                            List<CtrlNodeInfo> notProcessedShapes 
                                = new List<CtrlNodeInfo>();

                            // After the walk, every control element with no outgoing connection,
                            // of any type and whether reached or not, is moved to the last level
                            // and removed from the levels between the first and the last.
                            // Continuing the walk example, C2 has no outgoing link, so the levels
                            // become [[G], [C1], [C2, C3, C4]].
                            foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                            {
                                bool isExist = true;
                                foreach (ModelConnection connection in _anpModelData.CtrlLayerConnections)
                                {
                                    if (connection.SourceElementId.Equals(element.Id))
                                    {
                                        isExist = false;
                                        break;
                                    }
                                }

                                if (isExist)
                                {
                                    CtrlNodeInfo info
                                        = new CtrlNodeInfo(element.Id, element.MainText);

                                    notProcessedShapes.Add(info);
                                }
                            }

                            // The last level is rebuilt from that set, so elements without
                            // outgoing links end up on one level no matter how deep the walk found
                            // them.
                            ctrlLayers[ctrlLayers.Count - 1].Clear();

                            foreach (CtrlNodeInfo item in notProcessedShapes)
                            {
                                ctrlLayers[ctrlLayers.Count - 1].Add(item);
                            }

                            for (int i = 1; i < ctrlLayers.Count - 1; i++)
                            {
                                List<CtrlNodeInfo> layer = ctrlLayers[i];

                                for (int j = layer.Count - 1; j >= 0; j--)
                                {
                                    bool exist = false;
                                    foreach (CtrlNodeInfo item in notProcessedShapes)
                                    {
                                        if (item.Id.Equals(layer[j].Id))
                                        {
                                            exist = true;
                                            break;
                                        }
                                    }

                                    if (exist)
                                    {
                                        layer.RemoveAt(j);
                                    }
                                }
                            }

                            // 假定层级正确，判断同一结点不能在不同层级存在。（其实这一步还可以省略。）
                            for (int i = 1; i < ctrlLayers.Count - 1; i++)
                            {
                                // Only the levels between the first and the last are compared, so
                                // neither the goal level nor the final level takes part. One error
                                // is added for each such level that shares a node with another,
                                // naming that level's first node.
                                bool isRepeated = false;
                                List<CtrlNodeInfo> layer1 = ctrlLayers[i];
                                
                                // 与其他层比较。
                                for (int j = 1; j < ctrlLayers.Count - 1; j++)
                                {
                                    if (i == j)
                                    {
                                        continue;
                                    }

                                    List<CtrlNodeInfo> layer2 = ctrlLayers[j];

                                    foreach (CtrlNodeInfo a in layer1)
                                    {
                                        foreach (CtrlNodeInfo b in layer2)
                                        {
                                            if (a.Id.Equals(b.Id))
                                            {
                                                isRepeated = true;
                                                break;
                                            }
                                        }

                                        if (isRepeated)
                                        {
                                            break;
                                        }
                                    }

                                    if (isRepeated)
                                    {
                                        break;
                                    }
                                }

                                // The reported id and text are those of the level's first node, or
                                // null and empty text for an empty level.
                                if (isRepeated)
                                {
                                    string id = null;
                                    string text = "";
                                    if (layer1 != null && layer1.Count >= 1)
                                    {
                                        id = layer1[0].Id;
                                        text = layer1[0].Text;
                                    }

                                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                        id, text,
                                        @"错误：控制层中存在循环。", ErrorType.Error);
                                    errors.Add(checkErrorOfModel);
                                }
                            }
                        }
                    }
                }
                else
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：评价准则元素的数量为负数。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                }
            }
            else
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, "", @"错误：控制层元素数量大于 1。", ErrorType.Error);
                errors.Add(checkErrorOfModel);
            }

            // Name rules for goals and criteria. A name must not start with an ASCII digit, must
            // differ from the names of goals and criteria with other ids, and must not contain
            // Const.EnterNewLineChars. A duplicated name is reported once for each element that
            // carries it; two criteria both named "Cost" give two errors.
            if (!endCheck)
            {
                // 检查是否存在以数字开头的项目，以及元素名称是否重复。
                List<ModelElement> allCtrlList = new List<ModelElement>();
                foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                {
                    if (element.TypeNumber == 201 || element.TypeNumber == 202)
                    {
                        allCtrlList.Add(element);
                    }
                }

                foreach (ModelElement element in allCtrlList)
                {
                    string id = element.Id;
                    string text = element.MainText;
                    // An empty name yields '\0', which passes the digit test.
                    char c = text.Length > 0 ? text[0] : '\0';
                    
                    if (c=='0' ||c=='1' ||c=='2' ||c=='3' ||c=='4' ||c=='5' ||c=='6' ||c=='7' ||c=='8' ||c=='9')
                    {
                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            id, text, @"错误：元素名称不能以数字开头", ErrorType.Error);
                        errors.Add(checkErrorOfModel);
                    }

                    foreach (ModelElement element2 in allCtrlList)
                    {
                        if (element2.Id.Equals(id))
                        {
                            continue;
                        }

                        if (element2.MainText.Equals(text))
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                id, text, @"错误：重名结点。", ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                            break;
                        }
                    }
                }

                foreach (ModelElement element in allCtrlList)
                {
                    string id = element.Id;
                    string text = element.MainText;

                    if (element.MainText.Contains(Const.EnterNewLineChars))
                    {
                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            id, text, @"错误：存在非法字符“\n”", ErrorType.Error);
                        errors.Add(checkErrorOfModel);
                    }
                }
            }

            // The levels and the tree are stored only together, on success. After a failure
            // ControlLayers is null, while ControlLayerTree keeps whatever value it held before.
            if (errors.Count == 0)
            {
                _anpModelData.ControlLayers = ctrlLayers;
                _anpModelData.ControlLayerTree = GenCtrlTree();
            }
            else
            {
                _anpModelData.ControlLayers = null;
            }

            return errors;
        }

        /// <summary>
        /// 检查模型的网络层，返回错误信息。
        /// </summary>
        /// <param name="criterionId">评价准则的ID</param>
        /// <returns></returns>
        public List<CheckErrorOfModel> CheckNetworkLayer(string criterionId)
        {
            // Checks the networks keyed by criterionId and, when no error was found, derives their
            // dependency data: node absorbed sets, cluster absorbed sets, in-counts and the
            // structure type. Every network with a matching CtrlCriterionId goes through the
            // structural checks, but the name checks and the derived data use only the last match.
            // An id that matches no network returns an empty list.
            List<CheckErrorOfModel> errors =
                new List<CheckErrorOfModel>();

            // 异常层指针为 null，则报告错误。
            if (_anpModelData == null)
            {
                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                    null, "", @"错误：模型为 Null。", ErrorType.Error);
                errors.Add(checkErrorOfModel);
                return errors;
            }
            else
            {
                if (_anpModelData.CtrlLayerElements == null)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：控制层元素集合为 Null。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                    return errors;
                }
                if (_anpModelData.CtrlLayerConnections == null)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：控制层连接集合为 Null。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                    return errors;
                }
                if (_anpModelData.Networks == null)
                {
                    CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                        null, "", @"错误：网络集合集合为 Null。", ErrorType.Error);
                    errors.Add(checkErrorOfModel);
                    return errors;
                }
            }

            AnpNetwork network = null;
            foreach (AnpNetwork anpNetwork in _anpModelData.Networks)
            {
                if (anpNetwork.CtrlCriterionId.Equals(criterionId))
                {
                    network = anpNetwork;

                    // Going over the node limit is NoFree; the remaining checks still run.
                    if (network.Nodes.Count > _maxElementNumberOfNetwork)
                    {
                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            network.CtrlCriterionId, "", @"错误：每个网络层中的元素数量超过了系统允许的最大值", ErrorType.NoFree);
                        errors.Add(checkErrorOfModel);
                    }

                    // The error text is the name of the control element whose id equals the
                    // network's criterion id, or empty when no element matches.
                    if (anpNetwork.Connections.Count < 1)
                    {
                        string errMes = @"错误：网络中没有任何连接。";
                        string text = "";
                        if (_anpModelData.CtrlLayerElements != null)
                        {
                            foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                            {
                                if (element.Id.Equals(anpNetwork.CtrlCriterionId))
                                {
                                    text = element.MainText?.ToString();
                                    break;
                                }
                            }
                        }

                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            anpNetwork.CtrlCriterionId, text, errMes, ErrorType.Error);
                        errors.Add(checkErrorOfModel);
                    }

                    if (anpNetwork.Clusters.Count < 1)
                    {
                        string errMes = @"错误：网络不存在簇。";
                        string text = "";
                        if (_anpModelData.CtrlLayerElements != null)
                        {
                            foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                            {
                                if (element.Id.Equals(anpNetwork.CtrlCriterionId))
                                {
                                    text = element.MainText?.ToString();
                                    break;
                                }
                            }
                        }

                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            anpNetwork.CtrlCriterionId, text, errMes, ErrorType.Error);
                        errors.Add(checkErrorOfModel);
                    }
                    else
                    {
                        // Every cluster must be non-empty. Every node must appear as the source or
                        // the target of at least one connection in this network, whatever the link
                        // type.
                        foreach (ModelElement cluster in anpNetwork.Clusters)
                        {
                            if (cluster.ElementsOfCluster==null || cluster.ElementsOfCluster.Count<1)
                            {
                                string errMes = @"错误：簇为空集。";
                                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                    cluster.Id, cluster.MainText?.ToString(), errMes, ErrorType.Error);
                                errors.Add(checkErrorOfModel);
                            }
                            else
                            {
                                foreach (ModelElement element in cluster.ElementsOfCluster)
                                {
                                    bool isExist = false;

                                    foreach (ModelConnection connection in anpNetwork.Connections)
                                    {
                                        if (connection.SourceElementId.Equals(element.Id))
                                        {
                                            isExist = true;
                                            break;
                                        }
                                        else if (connection.TargetElementId.Equals(element.Id))
                                        {
                                            isExist = true;
                                            break;
                                        }
                                    }

                                    if (!isExist)
                                    {
                                        string errMes = @"错误：网络元素没有与任何内部被影响或外部被影响元素之间有连接。";
                                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                            element.Id, element.MainText?.ToString(), errMes, ErrorType.Error);
                                        errors.Add(checkErrorOfModel);
                                    }
                                }
                            }
                        }
                    }

                }
            }

            // 检查名称是否正确
            if (network != null)
            {
                // 检查是否存在空元素以及是否重复。
                List<string> existedNodeNames = new List<string>();
                // Name rules inside the network. Cluster names must be non-blank, unique across
                // the network by exact text, free of Const.EnterNewLineChars and must not start
                // with an ASCII digit. Node names must be unique within their own cluster,
                // non-blank, and follow the same character rules. The same node name may appear in
                // different clusters.
                foreach (ModelElement cluster in network.Clusters)
                {
                    if (cluster.MainText.Trim().Length <= 0)
                    {
                        string errMes = @"错误：簇的文本不能为空。";
                        CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                            cluster.Id, cluster.MainText?.ToString(), errMes, ErrorType.Error);
                        errors.Add(checkErrorOfModel);
                    }
                    else
                    {
                        // Only the second and later clusters with a given name are reported; the
                        // first is recorded without error.
                        if (existedNodeNames.IndexOf(cluster.MainText) >= 0)
                        {
                            string errMes = @"错误：簇重名。";
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                cluster.Id, cluster.MainText?.ToString(), errMes, ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                        }
                        else
                        {
                            existedNodeNames.Add(cluster.MainText);
                        }

                        string clusterId = cluster.Id;
                        string clusterText = cluster.MainText;

                        if (cluster.MainText.Contains(Const.EnterNewLineChars))
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                clusterId, clusterText, @"错误：存在非法字符“\n”", ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                        }

                        // clusterText is non-blank in this branch, so index 0 exists.
                        char c = clusterText[0];

                        if (c == '0'
                            || c == '1'
                            || c == '2'
                            || c == '3'
                            || c == '4'
                            || c == '5'
                            || c == '6'
                            || c == '7'
                            || c == '8'
                            || c == '9')
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                clusterId, clusterText, @"错误：元素名称不能以数字开头", ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                        }
                    }

                    List<string> existedNodeInClusterNames = new List<string>();
                    foreach (ModelElement node in cluster.ElementsOfCluster)
                    {
                        // As with clusters, the first node with a name is recorded and only later
                        // repeats within the same cluster are reported.
                        if (existedNodeInClusterNames.IndexOf(node.MainText) >= 0)
                        {
                            string errMes = @"错误：簇中结点重名。";
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                node.Id, node.MainText?.ToString(), errMes, ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                        }
                        else
                        {
                            existedNodeInClusterNames.Add(node.MainText);
                        }
                    }

                    foreach (ModelElement node in cluster.ElementsOfCluster)
                    {
                        string nodeId = node.Id;
                        string nodeText = node.MainText;

                        if (node.MainText.Contains(Const.EnterNewLineChars))
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                nodeId, nodeText, @"错误：存在非法字符“\n”", ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                        }

                        if (node.MainText.Trim().Length <= 0)
                        {
                            CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                nodeId, nodeText, @"错误：簇中结点不能为空。", ErrorType.Error);
                            errors.Add(checkErrorOfModel);
                        }
                        else
                        {
                            char c = nodeText[0];

                            if (c == '0'
                                || c == '1'
                                || c == '2'
                                || c == '3'
                                || c == '4'
                                || c == '5'
                                || c == '6'
                                || c == '7'
                                || c == '8'
                                || c == '9')
                            {
                                CheckErrorOfModel checkErrorOfModel = new CheckErrorOfModel(
                                    nodeId, nodeText, @"错误：元素名称不能以数字开头", ErrorType.Error);
                                errors.Add(checkErrorOfModel);
                            }
                        }

                    }
                }
            }

            // 没有错误时，生成影响关系并解析网络结构类型。
            if (errors.Count == 0 && network != null)
            {
                // For each node, allAbsorbedNodes gathers the nodes it is linked to. A 902 link
                // counts for both of its ends; a 901 link counts only from its source toward its
                // target. Example: with a→b (901) and a link between c and a (902), node a
                // collects b and c, node b collects nothing, and node c collects a. Ids outside
                // this network are skipped.
                foreach (ModelElement node in network.Nodes)
                {
                    List<ModelElement> allAbsorbedNodes = new List<ModelElement>();
                    foreach (ModelConnection connection in network.Connections)
                    {
                        if (connection.TypeNumber==902)
                        {
                            if (connection.SourceElementId.Equals(node.Id))
                            {
                                ModelElement target = GetNodeInNetworkById(connection.TargetElementId, network);
                                if(target!=null)
                                    allAbsorbedNodes.Add(target);
                            }

                            if (connection.TargetElementId.Equals(node.Id))
                            {
                                ModelElement source = GetNodeInNetworkById(connection.SourceElementId, network);
                                if (source != null)
                                    allAbsorbedNodes.Add(source);
                            }
                        }
                        else if(connection.TypeNumber == 901)
                        {
                            if (connection.SourceElementId.Equals(node.Id))
                            {
                                ModelElement target = GetNodeInNetworkById(connection.TargetElementId, network);
                                if (target != null)
                                    allAbsorbedNodes.Add(target);
                            }

                        }
                    }

                    // The linked nodes are split by cluster into one AbsorbedSet per cluster. Each
                    // set is keyed by ClusterId and kept in that cluster's element order, and
                    // clusters the node does not reach get no set. Continuing the example, if b
                    // and c both belong to cluster Y, node a gets a single set for Y holding b and
                    // c.
                    foreach (ModelElement cluster in network.Clusters)
                    {
                        AbsorbedSet absorbedSet 
                            = new AbsorbedSet(node);
                        absorbedSet.ClusterId = cluster.Id;
                        absorbedSet.SetType = AbsorbedSetType.Node;

                        foreach (ModelElement modelElement in cluster.ElementsOfCluster)
                        {
                            bool isAdded = false;
                            foreach (ModelElement item in allAbsorbedNodes)
                            {
                                if (item.Id.Equals(modelElement.Id))
                                {
                                    isAdded = true;
                                    break;
                                }
                            }

                            if (isAdded)
                            {
                                absorbedSet.Elements.Add(modelElement);
                            }
                        }

                        if (absorbedSet.Elements.Count > 0)
                        {
                            node.AbsorbedElements.Add(absorbedSet);
                        }
                    }
                }

                // Each cluster then gets one cluster-level AbsorbedSet with an empty ClusterId. It
                // lists each cluster reached by any of its nodes exactly once. A cluster whose
                // nodes reach nothing gets no set here. ParseNetworkType reads only clusters that
                // have exactly one such entry.
                foreach (ModelElement cluster in network.Clusters)
                {
                    AbsorbedSet absorbedSet
                        = new AbsorbedSet(cluster);
                    absorbedSet.ClusterId = "";
                    absorbedSet.SetType = AbsorbedSetType.Cluster;

                    foreach (ModelElement node in cluster.ElementsOfCluster)
                    {
                        foreach (AbsorbedSet ast in node.AbsorbedElements)
                        {
                            // Only node-level sets carry a ClusterId. The null-conditional length
                            // test skips null or empty ids.
                            if (ast.ClusterId?.Length>0)
                            {
                                ModelElement absorbedCluster 
                                    = GetClusterInNetworkById(ast.ClusterId, network);
                                if (absorbedCluster != null)
                                {
                                    bool same = false;
                                    foreach (ModelElement inClusters in absorbedSet.Elements)
                                    {
                                        if (inClusters.Id.Equals(absorbedCluster.Id))
                                        {
                                            same = true;
                                            break;
                                        }
                                    }

                                    if (!same)
                                    {
                                        absorbedSet.Elements.Add(absorbedCluster);
                                    }
                                }

                            }
                        }
                    }

                    if (absorbedSet.Elements.Count > 0)
                    {
                        cluster.AbsorbedElements.Add(absorbedSet);
                    }
                }

                // InCount is the number of links a node receives: 901 links where it is the
                // target, plus 902 links at either end. Example: a→b (901) and b↔c (902) give b an
                // InCount of 2. A cluster's InCount is the sum over its nodes.
                foreach (ModelElement node in network.Nodes)
                {
                    int count = 0;
                    foreach (ModelConnection connection in network.Connections)
                    {
                        if (connection.TypeNumber==902
                            || connection.TypeNumber == 901)
                        {
                            if (connection.TypeNumber == 901)
                            {
                                if (connection.TargetElementId.Equals(node.Id))
                                {
                                    count++;
                                }
                            }
                            else
                            {
                                if (connection.TargetElementId.Equals(node.Id)
                                    || connection.SourceElementId.Equals(node.Id))
                                {
                                    count++;
                                }
                            }
                        }
                    }

                    node.InCount = count;
                }

                foreach (ModelElement cluster in network.Clusters)
                {
                    if (cluster!=null)
                    {
                        int count = 0;
                        foreach (ModelElement node in cluster.ElementsOfCluster)
                        {
                            count += node.InCount;
                        }

                        cluster.InCount = count;
                        
                    }
                }

                // The structure type is computed last because it reads the cluster-level absorbed
                // sets built above.
                network.StructureType = ParseNetworkType(network);
            }

            return errors;
        }

        /// <summary>
        /// 解析网络结构类型。
        /// </summary>
        /// <param name="network"></param>
        /// <returns></returns>
        private NetworkType ParseNetworkType(AnpNetwork network)
        {
            // Classifies a network by two properties. The first is whether any connection joins
            // two elements of the same cluster, that is, inner dependence. The second is whether
            // the cluster dependency graph passes Graph.TopologicalSort. The graph has an edge
            // from cluster i to cluster j when j appears in i's single cluster-level absorbed set.
            // The four NetworkType values are chosen from these two flags.
            bool isInnerIndependence = true;
            bool[][] adjMatrix;

            // 判断是否存在同一簇内元素之间的连接。
            foreach (ModelElement cluster in network.Clusters)
            {
                foreach (ModelElement element in cluster.ElementsOfCluster)
                {
                    foreach (ModelConnection connection in network.Connections)
                    {
                        // Any link type counts, in either direction. A link from an element to
                        // itself also marks the network as inner-dependent.
                        if (connection.SourceElementId.Equals(element.Id)
                            || connection.TargetElementId.Equals(element.Id))
                        {
                            string id;
                            if (connection.SourceElementId.Equals(element.Id))
                            {
                                id = connection.TargetElementId;
                            }
                            else
                            {
                                id = connection.SourceElementId;
                            }

                            foreach (ModelElement other in cluster.ElementsOfCluster)
                            {
                                if (id.Equals(other.Id))
                                {
                                    isInnerIndependence = false;
                                    break;
                                }
                            }

                            if (!isInnerIndependence)
                            {
                                break;
                            }
                        }
                    }

                    if (!isInnerIndependence)
                    {
                        break;
                    }
                }

                if (!isInnerIndependence)
                {
                    break;
                }
            }

            // An n×n jagged boolean matrix for n clusters, all false initially; an empty network
            // gives a 0×0 matrix.
            adjMatrix = new bool[network.Clusters.Count][];
            for (int i = 0; i < network.Clusters.Count; i++)
            {
                adjMatrix[i] = new bool[network.Clusters.Count];
            }

            // 根据簇的影响关系生成邻接矩阵。
            for (int i = 0; i < network.Clusters.Count; i++)
            {
                // Clusters that reach nothing, and clusters with more than one entry, get no
                // outgoing edges.
                if (network.Clusters[i].AbsorbedElements.Count != 1)
                {
                    continue;
                }

                // Cluster i's set lists the clusters it depends on. Their positions in Clusters
                // give the column indices.
                foreach (ModelElement element in network.Clusters[i].AbsorbedElements[0].Elements)
                {
                    int index = -1;
                    for (int j = 0; j < network.Clusters.Count; j++)
                    {
                        if (element.Id.Equals(network.Clusters[j].Id))
                        {
                            index = j;
                            break;
                        }
                    }

                    // Ids that name no cluster, and the cluster itself, are skipped. A cluster
                    // depending on itself is only possible through a link inside that cluster,
                    // which the inner-dependence test above already catches.
                    if (index == -1 || index == i)
                    {
                        continue;
                    }

                    adjMatrix[i][index] = true;
                }
            }

            // Only the success flag of the sort is used; the order it produces is discarded.
            bool isSortFailed = !Graph.TopologicalSort(adjMatrix, out _);

            if (isInnerIndependence)
            {
                if (isSortFailed)
                {
                    return NetworkType.InnerIndependenceHierarchical;
                }
                else
                {
                    return NetworkType.InnerIndependenceCyclic;
                }
            }

            if (isSortFailed)
            {
                return NetworkType.InnerDependenceHierarchical;
            }

            return NetworkType.InnerDependenceCyclic;
        }

        /// <summary>
        /// Linear search of the network's flat Nodes list, returning the first match or null.
        /// Callers use null to skip links that end outside this network.
        /// </summary>
        private ModelElement GetNodeInNetworkById(string id, AnpNetwork network)
        {
            ModelElement result = null;
            foreach (ModelElement node in network.Nodes)
            {
                if (node.Id.Equals(id))
                {
                    result = node;
                    break;
                }
            }

            return result;
        }
        /// <summary>
        /// Same search over Clusters. The caller ignores absorbed-set ClusterIds that name no
        /// cluster.
        /// </summary>
        private ModelElement GetClusterInNetworkById(string id, AnpNetwork network)
        {
            ModelElement result = null;
            foreach (ModelElement node in network.Clusters)
            {
                if (node.Id.Equals(id))
                {
                    result = node;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 生成控制层树。
        /// </summary>
        /// <returns></returns>
        private AhpTree GenCtrlTree()
        {
            // Builds the AHP tree of the control layer from ControlLayers as CheckControlLayer
            // stored it. With no levels it makes a synthetic root "__root__" with one synthetic
            // criterion "__goal__". With one level it places the single goal or criterion, or the
            // several criteria, under a real or synthetic root. With two or more levels it starts
            // from the first goal element and follows 901 connections recursively. The synthetic
            // criterion id matches the one CheckAll uses to find the network.
            AhpTree tree = null;

            if (_anpModelData.ControlLayers.Count == 0)
            {
                // 没有控制层，则生成虚拟目标和评价准则集。
                ModelElement root = new ModelElement();
                // The synthetic root and criterion get the fixed SortIndex values 1 and 2.
                root.Id = "__root__";
                root.TypeNumber = 201;
                root.MainText = @"目标";
                root.SortIndex = 1;
                tree = new AhpTree(root);

                ModelElement criteria = new ModelElement();
                criteria.Id = "__goal__";
                criteria.TypeNumber = 202;
                criteria.MainText = @"评价准则集";
                criteria.SortIndex = 2;
                AhpTreeNode criteriaNode = new AhpTreeNode(criteria);
                tree.AddChild(tree.Root, criteriaNode);
            }
            else if (_anpModelData.ControlLayers.Count == 1)
            {
                // A lone goal gets a synthetic criterion set below it with the next SortIndex. A
                // lone criterion gets a synthetic root, and its own SortIndex is overwritten with
                // 2 on the model element itself. If the level's single entry matches no goal or
                // criterion element, tree stays null.
                if (_anpModelData.ControlLayers[0].Count == 1)
                {
                    foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                    {
                        if (!_anpModelData.ControlLayers[0][0].Id.Equals(element.Id))
                        {
                            continue;
                        }

                        if (element.TypeNumber == 201)
                        {
                            // 只有目标，则在目标下添加评价准则集。
                            tree = new AhpTree(element);

                            ModelElement criteria = new ModelElement();
                            criteria.Id = "__goal__";
                            criteria.TypeNumber = 202;
                            criteria.MainText = @"评价准则集";
                            criteria.SortIndex = element.SortIndex + 1;
                            AhpTreeNode criteriaNode = new AhpTreeNode(criteria);
                            tree.AddChild(tree.Root, criteriaNode);
                            break;
                        }

                        if (element.TypeNumber == 202)
                        {
                            // 只有一个评价准则，则添加虚拟目标。
                            ModelElement root = new ModelElement();
                            root.Id = "__root__";
                            root.TypeNumber = 201;
                            root.MainText = @"目标";
                            root.SortIndex = 1;
                            tree = new AhpTree(root);

                            element.SortIndex = 2;
                            AhpTreeNode criterionNode = new AhpTreeNode(element);
                            tree.AddChild(tree.Root, criterionNode);
                            break;
                        }
                    }
                }
                else
                {
                    // 多个评价准则，则添加虚拟目标。
                    ModelElement root = new ModelElement();
                    root.Id = "__root__";
                    root.TypeNumber = 201;
                    root.MainText = @"目标";
                    root.SortIndex = 1;
                    tree = new AhpTree(root);

                    // Several criteria on one level are attached directly under a synthetic root.
                    // Any other element type on that level throws AhpTreeGenException.
                    foreach (CtrlNodeInfo info in _anpModelData.ControlLayers[0])
                    {
                        foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                        {
                            if (info.Id.Equals(element.Id))
                            {
                                if (element.TypeNumber != 202)
                                {
                                    throw new Exceptions.AhpTreeGenException(@"控制层不能由备选方案开始。");
                                }

                                AhpTreeNode currentNode = new AhpTreeNode(element);
                                tree.AddChild(tree.Root, currentNode);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Both lists are shared by every recursive call. processedConnections lets each
                // connection add a child only once, so the recursion ends even when connections
                // form a cycle. createdTreeNodes lets an element reached from several parents
                // reuse its tree node.
                List<string> processedConnections = new List<string>();
                List<AhpTreeNode> createdTreeNodes = new List<AhpTreeNode>();

                ModelElement goal = null;

                foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                {
                    if (element.TypeNumber == 201)
                    {
                        goal = element;
                        break;
                    }
                }

                if (goal == null)
                {
                    throw new Exceptions.AhpTreeGenException("无法找到节点。");
                }

                // The tree starts at the first type-201 element in document order.
                tree = new AhpTree(goal);

                AddChildrenElementsToNode(tree, tree.Root, processedConnections, createdTreeNodes);
            }

            return tree;
        }

        /// <summary>
        /// Attaches one child per unprocessed 901 connection leaving node. It recurses into the new
        /// children only after all of this node's children are attached, so siblings come before
        /// any grandchild. Other connection types are not followed, and a target missing from
        /// CtrlLayerElements throws AhpTreeGenException. Example: with G→C1, G→C2 and C1→C3, all
        /// 901, G receives C1 and C2, then C1 receives C3, and C2 receives nothing.
        /// </summary>
        private void AddChildrenElementsToNode(
            AhpTree tree, 
            AhpTreeNode node, 
            List<string> processedConnections,
            List<AhpTreeNode> createdTreeNodes)
        {
            List<AhpTreeNode> lowerlings = new List<AhpTreeNode>();

            foreach (ModelConnection connection in _anpModelData.CtrlLayerConnections)
            {
                if (connection.TypeNumber == 901)
                {
                    // internal 连接。

                    ModelElement correctElement = null;
                    string targetId = null;

                    if (connection.SourceElementId.Equals(node.Element.Id))
                    {
                        // 正向。
                        bool processed = false;
                        foreach (string str in processedConnections)
                        {
                            if (connection.Id.Equals(str))
                            {
                                processed = true;
                                break;
                            }
                        }

                        if (!processed)
                        {
                            targetId = connection.TargetElementId;
                            foreach (ModelElement element in _anpModelData.CtrlLayerElements)
                            {
                                if (element.Id.Equals(targetId))
                                {
                                    correctElement = element;
                                    break;
                                }
                            }

                            if (correctElement != null)
                            {
                                AhpTreeNode treeNode = null;
                                // The loop keeps the last matching entry. createdTreeNodes can
                                // hold the same node more than once, because a node is appended
                                // each time it is attached.
                                foreach (AhpTreeNode createdNode in createdTreeNodes)
                                {
                                    if (createdNode.Element.Id.Equals(correctElement.Id))
                                    {
                                        treeNode = createdNode;
                                    }
                                }

                                if (treeNode == null)
                                {
                                    treeNode = new AhpTreeNode(correctElement);
                                }

                                tree.AddChild(node, treeNode);
                                lowerlings.Add(treeNode);
                                // The connection is marked as processed only after its child is
                                // attached. A later call from another parent therefore cannot
                                // attach it again.
                                processedConnections.Add(connection.Id);
                                createdTreeNodes.Add(treeNode);
                            }
                            else
                            {
                                throw new Exceptions.AhpTreeGenException("无法找到节点。");
                            }
                            
                        }
                    }

                }
            }

            // Recursion happens after this node's connection loop, so the shared lists already
            // include every link handled at this node.
            foreach (AhpTreeNode lowerling in lowerlings)
            {
                AddChildrenElementsToNode(tree, lowerling, processedConnections, createdTreeNodes);
            }
        }
        #endregion
    }
}
