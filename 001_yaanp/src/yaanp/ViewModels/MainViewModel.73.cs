using AnpLib.DataStructure;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using yaanp.Models;
using RadDiagramShape = Telerik.Windows.Controls.RadDiagramShape;
using RadDiagramItem = Telerik.Windows.Controls.Diagrams.RadDiagramItem;
using IConnection = Telerik.Windows.Diagrams.Core.IConnection;
namespace yaanp.ViewModels
{
    /// <summary>
    /// NOTE
    /// model에서 관리되던 것을 viewModel로 이동하여 관리합니다.
    /// model은 viewModel 하위 관계임.
    /// </summary>
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        #region network 인터페이스 컨트롤
        /// <summary>
        /// 네트워크 다이어그램의 도형 모델
        /// </summary>
        public ObservableCollection<ShapeGalleryItem> AnpNetworkShapeModels { get => _anpNetworkShapeModels; set { _anpNetworkShapeModels = value; NotifyOfPropertyChange(() => AnpNetworkShapeModels); } }

        /// <summary>
        /// 컨트롤 계층 다이어그램의 도형 모델
        /// </summary>
        public ObservableCollection<ShapeGalleryItem> AnpControlShapeModels { get => _anpControlShapeModels; set { _anpControlShapeModels = value; NotifyOfPropertyChange(() => AnpControlShapeModels); } }

        /// <summary>
        /// NDN 활성화
        /// </summary>
        public void EnableNetworkDiagram()
        {
            CheckNetworkEnabled = true;

            NetworkLayerNavigationPaneEnabled = true;
            NetworkShapeToolEnabled = true;
            NetworkOtherToolEnabled = true;

            // The network diagram must be set here. Unlike the clear path, this method has
            // no null guard.
            _model.DiagramMain.IsEnabled = true;
        }

        /// <summary>
        /// viewModel에서 network diagram let off & clear
        /// 
        /// network diagram이 두 개 이상일 때만 비우고 전부 비활성화
        /// 
        /// diagram list만 비우고 NetworkDiagrams는 null로 만들지 않음
        /// </summary>
        void ClearAndDisableNetworkDiagram()
        {
            // A missing model or diagram collection counts as zero diagrams.
            int networkDiagramCount = 0;
            if (_model != null && _model.NetworkDiagrams != null)
                networkDiagramCount = _model.NetworkDiagrams.Count;

            // With zero or one network diagram nothing is cleared, and the tools keep their
            // current enabled state.
            if (networkDiagramCount <= 1)
                return;

            // Only the diagram on screen is emptied: it shows no criterion's network any more (no
            // tag, so nothing is saved over one), and the networks kept for the criteria stay.
            _model.DiagramMain.Clear();
            _model.DiagramMain.Tag = null;

            _model.DiagramMain.IsEnabled = false;

            CheckNetworkEnabled = false;
            NetworkLayerNavigationPaneEnabled = false;
            NetworkShapeToolEnabled = false;
            NetworkOtherToolEnabled = false;
        }
        #endregion

        /// <summary>
        /// Save all of ANP Network Diagram
        /// </summary>
        void SaveNetwork()
        {
            // Sort-index edit mode and review mode are turned off before saving, through their
            // properties, so their change handling runs before the diagrams are written.
            if (_isNetworkSortIndexEditMode == true)
            {
                IsNetworkSortIndexEditMode = false;
            }
            if (_isNetworkDiagramReview == true)
            {
                IsNetworkDiagramReview = false;
            }
            _model.SaveNetwork();
        }

        /// <summary>
        /// Load all of ANP Network Diagram
        /// </summary>
        /// <param name="ctrlCriterionId"></param>
        public void LoadNetwork(string ctrlCriterionId)
        {
            // Review mode is always turned off before loading, even if it was already off.
            IsNetworkDiagramReview = false;

            _model.LoadNetwork(ctrlCriterionId);
        }

        /// <summary>
        /// A control criterion selected in the control layer shows its network (kept under its id), after the network
        /// on screen is kept under its own key; a hierarchy has no networks to show.
        /// </summary>
        public void CtrlDiagramSelectionChanged()
        {
            var shape = _model.DiagramControlLayer.SelectedItems.OfType<RadDiagramShape>()
                .FirstOrDefault(s => s.TypeNumber == (int)AnpLib.NodeType.AnpCtrlCriterion);
            if (shape == null || ModelType == AnpLib.Common.ProjectType.Ahp || !_model.NetworkDiagrams.Exists(n => n.CriterionId == shape.Id))
                return;
            SaveNetworkAndReportMissingData();
            LoadNetwork(shape.Id);
            EnableNetworkDiagram();
        }

        /// <summary>
        /// 목표 node 설정
        /// </summary>
        /// <param name="ctrlAlternativeShapeText"></param>
        public void InitCtrlGoalOfNetwork(string ctrlAlternativeShapeText)
        {
            _model.InitCtrlGoalOfNetwork(ctrlAlternativeShapeText);
        }

        /// <summary>
        /// Control Layer Diagram의 목표 Node 유무
        /// </summary>
        /// <returns></returns>
        bool IsGoalExistedControlLayer()
        {
            bool flag = false;
            // Stops at the first goal shape. Shapes that are not RadDiagramShape are skipped.
            foreach (var shape in _model.DiagramControlLayer.Shapes)
            {
                if (shape is RadDiagramShape)
                {
                    // TypeNumber is compared against the node type code.
                    if ((int)((RadDiagramShape)shape).TypeNumber == (int)AnpLib.NodeType.AnpCtrlGoal)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Control Layer Diagram에 Criterion Node가 존재하는지 확인한다.
        /// </summary>
        /// <returns></returns>
        bool IsCriterionExistedControlLayer()
        {
            bool flag = false;
            foreach (var shape in _model.DiagramControlLayer.Shapes)
            {
                if (shape is RadDiagramShape)
                {
                    if ((int)((RadDiagramShape)shape).TypeNumber == (int)AnpLib.NodeType.AnpCtrlCriterion)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// id 값을 가지고 있는 shape의 이름을 가져온다.
        /// </summary>
        /// <param name="dia"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        string GetShapeTextById(YaanpDiagram dia, string id)
        {
            string text = null;
            // A null diagram, or no matching id, gives null.
            if (dia == null)
                return text;
            foreach (var shape in dia.Shapes)
            {
                if (shape is RadDiagramShape)
                {
                    // string.Equals is static, so a null id or shape Id is compared without
                    // throwing. The first shape whose Id matches wins.
                    if (string.Equals(((RadDiagramShape)shape).Id, id))
                    {
                        // Content is assumed non-null on the matched shape.
                        text = ((RadDiagramShape)shape).Content.ToString();
                        break;
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// control layer에서 criterion 갯수를 센다.
        /// </summary>
        /// <returns></returns>
        int GetCtrlCriterionNumber()
        {
            int ctrlCriterionNum = 0;
            foreach (var shape in _model.DiagramControlLayer.Shapes)
            {
                // Unlike the two Is...ExistedControlLayer checks, this casts every shape without
                // an is-test. A non-RadDiagramShape item in Shapes throws here.
                if ((int)((RadDiagramShape)shape).TypeNumber == (int)AnpLib.NodeType.AnpCtrlCriterion)
                {
                    ctrlCriterionNum++;
                }
            }
            return ctrlCriterionNum;
        }

        /// <summary>
        /// 하위 계층을 얻어온다. 순환 연결이 있으면 null을 반환한다.
        /// </summary>
        /// <param name="iterationCtrlList"></param>
        /// <param name="upperConnections"></param>
        /// <returns></returns>
        List<CtrlNodeInfo> GetChildren(List<CtrlNodeInfo> iterationCtrlList, List<string> upperConnections, out string loopConnection)
        {
            List<CtrlNodeInfo> ctrlNodeList = new List<CtrlNodeInfo>();
            loopConnection = null;
            foreach (CtrlNodeInfo shape in iterationCtrlList)
            {
                // Collects every node joined to this shape by a connection not yet in
                // upperConnections. The call also appends those connection ids to
                // upperConnections, so later shapes in the same pass cannot reuse them.
                List<CtrlNodeInfo> itemChildrenList = GetItemChildrenByShape(shape, upperConnections);
                bool isIdHaveThree = false;
                // Loop check: any control-layer connection whose source and target are both among
                // this shape's new children joins two siblings. On the first such connection the
                // whole walk stops and reports its id through loopConnection.
                foreach (IConnection con in _model.DiagramControlLayer.Connections)
                {
                    bool isIdHas = false;
                    bool isTargetHas = false;
                    foreach (var item in itemChildrenList)
                    {
                        if (con.Source != null && con.Source.Id.Equals(item.Id))
                        {
                            isIdHas = true;
                        }
                        if (con.Target != null && con.Target.Id.Equals(item.Id))
                        {
                            isTargetHas = true;
                        }
                        // The two flags are kept across the inner loop, so source and target may
                        // be matched by different children. Each is set only on an id match, so
                        // they still belong to the same connection.
                        if (isIdHas && isTargetHas)
                        {
                            isIdHaveThree = true;
                            loopConnection = con.Id;
                            break;
                        }
                    }
                }
                // A null result means a loop was found, not that there are no children. An empty
                // list means no children.
                if (isIdHaveThree) return null;

                // Children reached from several shapes in this pass are kept once, by id, in the
                // order they were first found.
                foreach (CtrlNodeInfo child in itemChildrenList)
                {
                    bool exist = false;
                    foreach (CtrlNodeInfo dupCheck in ctrlNodeList)
                    {
                        if (dupCheck.Id.Equals(child.Id))
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        ctrlNodeList.Add(child);
                    }
                }
            }
            return ctrlNodeList;
        }

        /// <summary>
        /// node와 같은 id값을 가진 node를 connection 목록에서 찾아 겹치지 않는 id를 가진 node를 알려준다.
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="upperConnections"></param>
        /// <returns></returns>
        List<CtrlNodeInfo> GetItemChildrenByShape(CtrlNodeInfo shape, List<string> upperConnections)
        {
            List<CtrlNodeInfo> temp = new List<CtrlNodeInfo>();

            foreach (IConnection con in _model.DiagramControlLayer.Connections)
            {
                // Direction is ignored. A connection counts whether the shape is its source or its
                // target, and the node at the other end becomes the child.
                if (con.Source != null && con.Target != null && (con.Source.Id.Equals(shape.Id) || con.Target.Id.Equals(shape.Id)))
                {
                    bool isExist = false;
                    foreach (string upper in upperConnections)
                    {
                        // A connection already walked from an upper level, or earlier in this
                        // pass, is skipped. This keeps the walk from stepping back to the parent.
                        if (con.Id.Equals(upper))
                        {
                            isExist = true;
                            break;
                        }
                    }
                    if (!isExist)
                    {
                        if (con.Source != null && con.Source.Id.Equals(shape.Id))
                        {
                            bool isExist1 = false;
                            foreach (CtrlNodeInfo item in temp)
                            {
                                // The other end is non-null here: a connection with a loose end
                                // is left out above.
                                if (item.Id.Equals(con.Target.Id))
                                {
                                    isExist1 = true;
                                    break;
                                }
                            }
                            if (!isExist1)
                            {
                                temp.Add(new CtrlNodeInfo(con.Target.Id, con.Target.Content.ToString()));
                            }
                        }
                        else if (con.Target != null && con.Target.Id.Equals(shape.Id))
                        {
                            bool isExist1 = false;
                            foreach (CtrlNodeInfo item in temp)
                            {
                                if (item.Id.Equals(con.Source.Id))
                                {
                                    isExist1 = true;
                                    break;
                                }
                            }
                            if (!isExist1)
                            {
                                temp.Add(new CtrlNodeInfo(con.Source.Id, con.Source.Content.ToString()));
                            }
                        }
                        // Only connections that were not already listed get recorded, so
                        // upperConnections never holds the same id twice.
                        upperConnections.Add(con.Id);
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// layer와 node 사이 연결 여부를 알려준다.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="layer"></param>
        /// <returns></returns>
        bool IsConnectedToLayerItem(CtrlNodeInfo node, List<CtrlNodeInfo> layer)
        {
            bool isConnected = false;
            foreach (IConnection con in _model.DiagramControlLayer.Connections)
            {
                // A connection with a loose end joins nothing and is skipped; an attached end must
                // be a RadDiagramItem, or the cast fails.
                RadDiagramItem s_item = (RadDiagramItem)con.Source;
                RadDiagramItem t_item = (RadDiagramItem)con.Target;
                if (s_item == null || t_item == null)
                    continue;

                // Only goal-to-goal, goal-to-criterion and criterion-to-criterion connections
                // count. Links to any other shape type are ignored.
                if (s_item.TypeNumber == (int)AnpLib.NodeType.AnpCtrlGoal || s_item.TypeNumber == (int)AnpLib.NodeType.AnpCtrlCriterion)
                {
                    if (t_item.TypeNumber == (int)AnpLib.NodeType.AnpCtrlGoal || t_item.TypeNumber == (int)AnpLib.NodeType.AnpCtrlCriterion)
                    {
                        // Both directions are tested, so a node is connected if it is either end
                        // of a connection whose other end is in layer.
                        if (s_item.Id.Equals(node.Id))
                        {
                            foreach (CtrlNodeInfo target in layer)
                            {
                                if (target.Id.Equals(t_item.Id))
                                {
                                    isConnected = true;
                                    break;
                                }
                            }
                        }
                        if (t_item.Id.Equals(node.Id))
                        {
                            foreach (CtrlNodeInfo source in layer)
                            {
                                if (source.Id.Equals(s_item.Id))
                                {
                                    isConnected = true;
                                    break;
                                }
                            }
                        }
                        if (isConnected) break;
                    }
                }
            }
            return isConnected;
        }

        /// <summary>
        /// 다이어그램에서 하나의 도형만 선택 시, 해당 도형을 가져온다.
        /// 도형이 목표('1')이거나, 기준('2')이 아닐 경우 null을 반환한다.
        /// 도형이 없는 경우 null을 반환한다.
        /// </summary>
        /// <param name="dia"></param>
        /// <returns></returns>
        RadDiagramShape GetFirstSelectedShape(YaanpDiagram dia)
        {
            RadDiagramShape shape = null;
            // Reads _currentFocusDiagram. The dia argument is not used.
            if (_currentFocusDiagram != null)
            {
                foreach (var item in _currentFocusDiagram.SelectedItems)
                {
                    if (item is RadDiagramShape)
                    {
                        // Goal, criterion and alternative shapes are all accepted. The first one
                        // found in SelectedItems order is returned, even when more than one is
                        // selected.
                        if (!(((RadDiagramItem)item).TypeNumber == (int)AnpLib.NodeType.AnpCtrlGoal || ((RadDiagramItem)item).TypeNumber == (int)AnpLib.NodeType.AnpCtrlCriterion || ((RadDiagramItem)item).TypeNumber == (int)AnpLib.NodeType.AhpBottom))
                        {
                            continue;
                        }
                        shape = (RadDiagramShape)item;
                        break;
                    }
                }
            }
            return shape;
        }

        /// <summary>
        /// 모델 에러 정보
        /// </summary>
        public ObservableCollection<CheckErrorOfModel> ModelCheckErrors
        {
            get => _modelCheckErrors;
            set
            {
                _modelCheckErrors = value;
                NotifyOfPropertyChange(() => ModelCheckErrors);
            }
        }
    }
}
