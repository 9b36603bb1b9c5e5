/*
 * Hosts a tile view of weight distribution diagrams: at most one diagram for the AHP structure
 * plus one per internal network. InitDiagrams must run first, because it builds the tiles and
 * child diagram controls. Next, WeightsOfAhp and SuperMatricesOfNetworks append their weights into
 * one shared id-to-weight list. Then CtrlLayerDiagramData and NetworkLayersDiagramData hand that
 * list, the diagram data and this control's window, document name and mode to the children.
 * GetDiagram and GetDiagramData find a child diagram by network id, with null meaning the AHP
 * diagram, for image export and project saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using AnpLib.Common;
using AnpLib.DataStructure;
using yaanp.Helper;
using yaanp.Controls.Models;

namespace yaanp.Controls
{
    //  用于AHP图和网络之间的权重分布图示
    public partial class WeightsDistributionCtrl : UserControl
    {
        //  一个正常的AHP图示控件
        private WeightDistributionDiagramCtrl _ctrlWeightDistributionDiagram;

        //  其于指定的网络的AHP图，每个内部网络一个
        private List<WeightDistributionDiagramCtrl> _networkWeightDistributionDiagrams;

        //  程序界面所在的主窗口
        private Window _mainWnd;

        //  保存当前文档的名称，用于导出Excel
        private string _currentDocumentName;

        //  表示是使用了免费版（2023-11-30）
        private bool _isFree;

        //  节点ID与当前权重的对照表，调试的时候用于检查线条是否对应正确的数据
        private List<IdTextPair> _idAndWeightPairs;

        //  所有图示的相关信息
        private List<DiagramInfo> _diagramInfos;

        //  AHP的权重
        private List<IdTextPair> _weightsOfAhp;

        //  超矩阵
        private List<SuperMatricesOfNetwork> _superMatricesOfNetworks;

        //  控件层级图示的数据
        private string _ctrlLayerDiagramData;

        //  网络层级图示的数据
        private List<IdTextPair> _networkLayersDiagramData;

        /// <summary>
        /// 主窗口
        /// </summary>
        public Window MainWnd
        {
            get
            {
                return _mainWnd;
            }
            set
            {
                _mainWnd = value;
            }
        }

        /// <summary>
        /// 当前文档名
        /// </summary>
        public string CurrentDocumentName
        {
            get
            {
                return _currentDocumentName;
            }
            set
            {
                _currentDocumentName = value;
            }
        }

        /// <summary>
        /// 程序是否免费版
        /// </summary>
        public bool IsFree
        {
            get
            {
                return _isFree;
            }
            set
            {
                _isFree = value;
            }
        }

        /// <summary>
        /// 与 IsFree 的意思相反，是否显示增强模式
        /// </summary>
        public bool HighDpi
        {
            get
            {
                // There is no setter. Children get !_isFree only when diagram data is assigned, so
                // changing IsFree afterwards does not reach them until the data is set again.
                return !_isFree;
            }
        }

        /// <summary>
        /// 用于权重分布图中向图中添加权重数据
        /// </summary>
        public List<IdTextPair> IdAndWeightPairs4WeightDistrobutionDia
        {
            get
            {
                return _idAndWeightPairs;
            }
        }

        /// <summary>
        /// 兼容AHP图示相关方式
        /// </summary>
        public List<IdTextPair> WeightsOfAhp
        {
            get
            {
                return _weightsOfAhp;
            }
            set
            {
                // The incoming list is stored as given, and its pairs are also appended to the
                // shared list.
                _weightsOfAhp = value;
                if(_weightsOfAhp != null)
                {
                    foreach(IdTextPair twp in _weightsOfAhp)
                    {
                        // The AHP Text is passed as both the second and third arguments. Pairs are
                        // only appended, never replaced, so assigning this property twice leaves
                        // duplicate ids in the shared list.
                        IdTextPair newPair = new IdTextPair(twp.Id, twp.Text, twp.Text);
                        _idAndWeightPairs.Add(newPair);
                    }
                }
            }
        }

        /// <summary>
        /// 内部网络超矩阵数据
        /// </summary>
        public List<SuperMatricesOfNetwork> SuperMatricesOfNetworks
        {
            get
            {
                return _superMatricesOfNetworks;
            }
            set
            {
                _superMatricesOfNetworks = value;

                //  整理超矩阵中的权重数据
                if(_superMatricesOfNetworks != null && _superMatricesOfNetworks.Count > 0)
                {
                    foreach(SuperMatricesOfNetwork network in _superMatricesOfNetworks)
                    {
                        foreach(ResultWeight weight in network.FinalWeights)
                        {
                            // Each final weight becomes one pair, with weight and cluster weight
                            // formatted to six decimals. For example, a weight of 0.25 becomes
                            // "0.250000".
                            IdTextPair newPair = new IdTextPair(weight.ElementId, weight.Weight.ToString("f6"), weight.WeightOfCluster.ToString("f6"));
                            _idAndWeightPairs.Add(newPair);
                        }
                    }
                }
            }
        }

        //  默认构造
        public WeightsDistributionCtrl()
        {
            _diagramInfos = new List<DiagramInfo>();

            // Created before any weight setter runs, since those setters append to it and never
            // create it.
            _idAndWeightPairs = new List<IdTextPair>();

            _isFree = true;

            InitializeComponent();

            // Filled and cleared only by InitDiagrams, in the same order as the network names
            // passed there.
            _networkWeightDistributionDiagrams = new List<WeightDistributionDiagramCtrl>();
        }

        /// <summary>
        /// 指定层级图的数据
        /// </summary>
        public string CtrlLayerDiagramData
        {
            get
            {
                return _ctrlLayerDiagramData;
            }
            set
            {
                _ctrlLayerDiagramData = value;

                // The value is stored even when null. It is pushed to the child only when the AHP
                // diagram already exists, and it is not reapplied if InitDiagrams creates the
                // diagram later.
                if (_ctrlLayerDiagramData != null)
                {
                    if (_ctrlWeightDistributionDiagram != null)
                    {
                        // Window, document name and mode are taken from this control's fields at
                        // this moment, so they must be set before this property.
                        _ctrlWeightDistributionDiagram.IdAndWeightPairs = _idAndWeightPairs;
                        _ctrlWeightDistributionDiagram.DiagramData = _ctrlLayerDiagramData;
                        _ctrlWeightDistributionDiagram.IsNetworkDiagram = false;
                        _ctrlWeightDistributionDiagram.MainWnd = _mainWnd;
                        _ctrlWeightDistributionDiagram.CurrentDocumentName = _currentDocumentName;
                        _ctrlWeightDistributionDiagram.HighDpi = !_isFree;
                        
                    }
                }
                
            }
        }


        /// <summary>
        /// 设置网络的依赖关系
        /// </summary>
        public List<IdTextPair> NetworkLayersDiagramData
        {
            get
            {
                return _networkLayersDiagramData;
            }
            set
            {
                _networkLayersDiagramData = value;

                // Entries map one to one by index onto the diagrams created by InitDiagrams. If
                // the counts differ, for example two network tiles but three entries, nothing is
                // applied to any child.
                if(_networkLayersDiagramData != null && _networkWeightDistributionDiagrams.Count == _networkLayersDiagramData.Count)
                {
                    for(int i = 0; i < _networkWeightDistributionDiagrams.Count; i++)
                    {
                        _networkWeightDistributionDiagrams[i].IdAndWeightPairs = _idAndWeightPairs;
                        // Each entry carries the diagram data in Text, the network name in Id and
                        // the network id in Prefix. GetDiagram and GetDiagramData later match on
                        // that id.
                        _networkWeightDistributionDiagrams[i].DiagramData = _networkLayersDiagramData[i].Text;
                        _networkWeightDistributionDiagrams[i].IsNetworkDiagram = true;
                        _networkWeightDistributionDiagrams[i].MainWnd = _mainWnd;
                        _networkWeightDistributionDiagrams[i].CurrentDocumentName = _currentDocumentName;
                        _networkWeightDistributionDiagrams[i].NetworkName = _networkLayersDiagramData[i].Id;
                        _networkWeightDistributionDiagrams[i].NetworkId = _networkLayersDiagramData[i].Prefix;
                        _networkWeightDistributionDiagrams[i].HighDpi = !_isFree;
                    }
                }
            }
        }

        /// <summary>
        /// 获取网络对应的图示，用于导出图片
        /// </summary>
        /// <param name="networkId">指定网络的 Id</param>
        /// <returns>对应网络的图示</returns>
        public RadDiagram GetDiagram(string networkId)
        {
            // A null id selects the AHP diagram instead of a network diagram.
            if (networkId == null)
            {
                if (_ctrlWeightDistributionDiagram != null)
                {
                    return _ctrlWeightDistributionDiagram.DiagramMain;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                if (_networkWeightDistributionDiagrams != null)
                {
                    //  查找对应网络的图示，
                    foreach (WeightDistributionDiagramCtrl wdd in _networkWeightDistributionDiagrams)
                    {
                        // The first child whose NetworkId equals the requested id is returned, and
                        // the search stops there.
                        if (wdd.NetworkId.Equals(networkId))
                        {
                            return wdd.DiagramMain;
                        }
                    }
                }
            }

            // Reached when no network diagram has a matching id.
            return null;
        }

        /// <summary>
        /// 创建对应图示条数
        /// </summary>
        /// <param name="ahpDiagramNumber">ahp图示的数量，只能是0或1</param>
        /// <param name="networkNames">网络的名称</param>
        public void InitDiagrams(int ahpDiagramNumber, List<string> networkNames)
        {
            //  清除之前的图示
            this.ClearDiagramInfos();

            //  其它图示设置为null
            _ctrlWeightDistributionDiagram = null;
            // Forgets the previous children, so later setters and lookups only reach the controls
            // created by this call.
            _networkWeightDistributionDiagrams.Clear();

            //  只有结构图的情况
            if (ahpDiagramNumber != 0)
            {
                //  分段
                RadTileViewItem ahpTileItem = new RadTileViewItem();
                // Any nonzero ahpDiagramNumber creates exactly one AHP tile.
                ahpTileItem.Name = "TileBarWeightOfAhp";
                string width = Application.Current.Resources["TVWidthString"].ToString();
                // This header is temporary; the label chosen below replaces it.
                ahpTileItem.Header = width;

                //  图示
                WeightDistributionDiagramCtrl wdda = new WeightDistributionDiagramCtrl();
                wdda.Name = "CtrlWeightDistributionDiagramOfAhp";
                // Kept so that CtrlLayerDiagramData and the null-id lookups can reach this
                // diagram.
                _ctrlWeightDistributionDiagram = wdda;
                //  将图示添加入分段
                ahpTileItem.Content = wdda;

                //  添加分段
                //  根据是否添加了内部网络来设置名称
                string numberText = "";
                // "LayerString" is used only for exactly one AHP diagram and no networks. For
                // example, ahpDiagramNumber 1 with two network names gives "SegmentString", as
                // does any value other than 1.
                if (ahpDiagramNumber == 1 && networkNames.Count == 0)
                {
                    //  层级结构
                    numberText = Application.Current.Resources["LayerString"].ToString();
                }
                else
                {
                    //  片结构
                    numberText = Application.Current.Resources["SegmentString"].ToString();
                }
                
                ahpTileItem.Header = numberText;

                // The AHP tile is added before the network tiles, so it comes first in the view.
                this.TileViewMain.Items.Add(ahpTileItem);
            }
            else
            {
                //  否则清除掉AHP图示
                _ctrlWeightDistributionDiagram = null;
            }
            

            //  添加其它图示
            if(networkNames.Count > 0)
            {
                for(int i = 0; i < networkNames.Count; i++)
                {
                    //  分段
                    RadTileViewItem networkItem = new RadTileViewItem();
                    // The index suffix gives every network tile a distinct name.
                    networkItem.Name = "TileBarWeightOfNetwork" + i.ToString();
                    string width = Application.Current.Resources["TVWidthString"].ToString();
                    networkItem.Header = width;

                    //  图示
                    WeightDistributionDiagramCtrl wddn = new WeightDistributionDiagramCtrl();
                    // The child control gets the same index suffix as its tile.
                    wddn.Name = "CtrlWeightDistributionDiagramOfNetwork" + i.ToString();

                    //  添加到类的成员中
                    _networkWeightDistributionDiagrams.Add(wddn);

                    networkItem.Content = wddn;


                    // The network name replaces the temporary width header.
                    networkItem.Header = networkNames[i];
                    this.TileViewMain.Items.Add(networkItem);
                }
            }
        }

        /// <summary>
        /// 清除分段
        /// </summary>
        public void ClearDiagramInfos()
        {
            // Only the tiles are removed here. The child control fields are reset separately in
            // InitDiagrams, so calling this alone leaves the lookups pointing at the removed
            // diagrams.
            this.TileViewMain.Items.Clear();
        }

        /// <summary>
        /// 获取网络对应的图示数据，用于保存项目
        /// </summary>
        /// <param name="networkId">指定网络的 Id</param>
        /// <returns>对应网络的图示数据</returns>
        public string GetDiagramData(string networkId)
        {
            // Uses the same lookup as GetDiagram, but serialises the found diagram through
            // DiagramXmlHelper.
            if(networkId == null)
            {
                if(_ctrlWeightDistributionDiagram != null)
                {
                    return DiagramXmlHelper.GetDiagramDataString(_ctrlWeightDistributionDiagram.DiagramMain);
                }
                else
                {
                    // An empty string, not null, signals that no AHP diagram exists.
                    return "";
                }
            }
            else
            {
                if(_networkWeightDistributionDiagrams != null)
                {
                    //  查找对应网络的图示，
                    foreach(WeightDistributionDiagramCtrl wdd in _networkWeightDistributionDiagrams)
                    {
                        if(wdd.NetworkId.Equals(networkId))
                        {
                            // Serialises the first network diagram whose id matches.
                            return DiagramXmlHelper.GetDiagramDataString(wdd.DiagramMain);
                        }
                    }
                }
            }

            // Reached when no diagram matches, again returning an empty string rather than null.
            return "";
        }
    }
}
