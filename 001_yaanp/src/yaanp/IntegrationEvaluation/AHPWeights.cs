using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using Newtonsoft.Json;

namespace yaanp.IntegrationEvaluation
{
    public class AHPWeights
    {
        #region attributes
        /// <summary>
        /// 目标
        /// </summary>
        string _goalId;

        /// <summary>
        /// 最上层(指标层)权重向量
        /// </summary>
        List<WeightVector> _weightVectors;

        /// <summary>
        /// 中间层(准则、子准则层)权重向量
        /// </summary>
        List<MiddleWeight> _middleWeights;
        #endregion

        #region construct
        /// <summary>
        /// 构造函数，默认构造三层决策评价方法权重向量
        /// </summary>
        public AHPWeights(string goalId,int wvNum = 3, int middleLayNum = 3)
        {
            _goalId = goalId;
            _weightVectors = new List<WeightVector>(wvNum);
            _middleWeights = new List<MiddleWeight>(middleLayNum);
        }
        #endregion

        #region properties
        public string GoalId
        {
            get { return _goalId; }
            set { _goalId = value; }
        }

        public WeightVector[] WeightVectors
        {
            get { return _weightVectors.ToArray();  }
            set { _weightVectors = new List<WeightVector>(value); }
        }

        public MiddleWeight[] MiddleWeights
        {
            get { return _middleWeights.ToArray(); }
            set { _middleWeights = new List<MiddleWeight>(value); }
        }
        #endregion

        #region methods

        #region 最上层权重向量操作

        public void AddWeightVector(string id, string text, double val)
        {
            WeightVector wv = new WeightVector(id, text, val);
            _weightVectors.Add(wv);
        }

        public void RemoveWeightVectorByIndex(int index)
        {
            _weightVectors.RemoveAt(index);
        }

        public void RemoveWeightVectorByID(string id)
        {
            //线性查找移除第一个相应权重向量
            int i = 0;
            for (; i < _weightVectors.Count; ++i)
            {
                if (_weightVectors[i].ID.Equals(id))
                {
                    break;
                }
            }

            if (i < _weightVectors.Count)
            {
                _weightVectors.RemoveAt(i);
            }
        }

        public void ClearWeightVector()
        {
            _weightVectors.Clear();
        }
        #endregion

        #region 中间层操作

        public void AddMiddleLay(int layNo)
        {
            MiddleWeight mw = new MiddleWeight(layNo);
            _middleWeights.Add(mw);
        }

        public void RemoveMiddleLayByIndex(int index)
        {
            _middleWeights.RemoveAt(index);
        }

        public void ClearMiddleLay()
        {
            _middleWeights.Clear();
        }

        public void AddWeightVectorToMiddleLay(int layNo, string id, string text, double val)
        {
            _middleWeights[layNo].AddWeightVector(id, text, val);
        }

        public void RemoveWeightVectorByIndexToMiddleLay(int layNo, int index)
        {
            _middleWeights[layNo].RemoveWeightVectorByIndex(index);
        }

        public void RemoveWeightVectorByIDToMiddleLay(int layNo, string id)
        {
            _middleWeights[layNo].RemoveWeightVectorByID(id);
        }

        public void ClearWeightVectorToMiddleLay(int layNo)
        {
            _middleWeights[layNo].ClearWeightVector();
        }
        #endregion

        #region IO operation

        #region JSON serializable

#if true

        public string GetJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public void Write(string filepathname)
        {
            String str = JsonConvert.SerializeObject(this);
            StreamWriter sw = File.CreateText(filepathname);
            sw.Write(str);
            sw.Close();
        }
        
        public static AHPWeights Read(string filepathname)
        {
            StreamReader sr = new StreamReader(filepathname);
            string str = sr.ReadToEnd();
            sr.Close();
            return JsonConvert.DeserializeObject(str, typeof(AHPWeights)) as AHPWeights;
        }

        public static AHPWeights ReadFromString(string content)
        {
            return JsonConvert.DeserializeObject(content, typeof(AHPWeights)) as AHPWeights;
        }

#endif
        #endregion

        #region XML serializable
        /// <summary>
        /// 将评价层级权重数据写入XML文档
        /// （目标编号，各个层级权重向量[输出顺序依次编号:1,2...]）
        /// </summary>
        public XmlDocument AddWeightsToXml(XmlDocument xmlDoc)
        {
            //根元素 "<weight></weight>"下添加目标编号
            XmlNode root = xmlDoc["weight"];
            XmlElement node = xmlDoc.CreateElement("goal");
            node.InnerText = _goalId.ToString();
            root.AppendChild(node);

            //最上层权重向量
            root = xmlDoc["weight"];
            XmlElement roots = xmlDoc.CreateElement("weights");
            XmlAttribute attr = xmlDoc.CreateAttribute("weightsNum");
            attr.Value = _weightVectors.Count.ToString();
            roots.Attributes.Append(attr);
            root.AppendChild(roots);

            root = roots;
            foreach (WeightVector wv in _weightVectors)
            {
                node = xmlDoc.CreateElement("document");
                attr = xmlDoc.CreateAttribute("ID");
                attr.Value = wv.ID.ToString();
                node.Attributes.Append(attr);

                attr = xmlDoc.CreateAttribute("text");
                attr.Value = wv.Text;
                node.Attributes.Append(attr);

                attr = xmlDoc.CreateAttribute("value");
                attr.Value = wv.Value.ToString("F5");
                node.Attributes.Append(attr);
                
                root.AppendChild(node);
            }
            
            //中间层权重向量
            int w = 0, l = 0;
            foreach (MiddleWeight mw in _middleWeights)
            {
                w += mw.WeightVectors.Length;
                ++l;
            }


            //构建中间层权重向量子树
            //子树根节点设置（中间层数目、中间层权重向量数目）
            root = xmlDoc["weight"];
            roots = xmlDoc.CreateElement("mw");

            attr = xmlDoc.CreateAttribute("middLaysNum");
            attr.Value = l.ToString();
            roots.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("weightsNum");
            attr.Value = w.ToString();
            roots.Attributes.Append(attr);

            root.AppendChild(roots);

            root = roots;
            int index = 0;
            foreach (MiddleWeight mw in _middleWeights)
            {
                ++index;

                foreach (WeightVector w1 in mw.WeightVectors)
                {
                    node = xmlDoc.CreateElement("document");
                    attr = xmlDoc.CreateAttribute("ID");
                    attr.Value = w1.ID.ToString();
                    node.Attributes.Append(attr);

                    attr = xmlDoc.CreateAttribute("No");
                    attr.Value = index.ToString();
                    node.Attributes.Append(attr);

                    attr = xmlDoc.CreateAttribute("text");
                    attr.Value = w1.Text;
                    node.Attributes.Append(attr);

                    attr = xmlDoc.CreateAttribute("value");
                    attr.Value = w1.Value.ToString("F5");
                    node.Attributes.Append(attr);
                    
                    root.AppendChild(node);
                }
            }

            return xmlDoc;
        }

        #endregion

        #endregion
        #endregion
    }
}
