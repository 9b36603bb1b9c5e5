/*
 * Holds the weights produced by AHP: a goal id, a flat list of weight vectors, and a list of
 * middle layers that each keep their own weight vectors. The add and remove methods change these
 * lists in place, and middle layers are addressed by their position in the list. Json.NET turns
 * the whole object into JSON and back through its public properties, for files or strings.
 * AddWeightsToXml writes the same weights into a caller-supplied XmlDocument under its "Data"
 * element.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace FuzzyComprehensiveEvaluation.Model
{
	/// <summary>
	/// 这个类用于保存AHP求出的权重
	/// 主要包含两个部分，递归模型和循环模型
	/// 递归模型中有一个目标层，有一个权重向量列表，用于保存各评判指标的权重
	/// 循环模型中允许有多个指标中间层，每个中间层有自己的权重向量列表
	/// </summary>
	public partial class AHPWeights
	{
		/// <summary>
		/// These three fields are not serialized directly; the JSON holds the public properties
		/// that wrap them.
		/// </summary>
		private string _goalId;
		private List<WeightVector> _weightVectors;
		private List<MiddleWeight> _middleWeights;

		/// <summary>
		/// ahp构造函数
		/// </summary>
		/// <param name="goalId">目标层编号</param>
		/// <param name="wvNum">权重向量列表的长度</param>
		/// <param name="middleLayNum">循环模型中指标中间层的数量</param>
		public AHPWeights(string goalId, int wvNum = 3, int middleLayNum = 3)
		{
			_goalId = goalId;
			// The numbers only set initial capacity, so both lists start empty whatever wvNum and
			// middleLayNum are.
			_weightVectors = new List<WeightVector>(wvNum);
			_middleWeights = new List<MiddleWeight>(middleLayNum);
		}

		#region 类属性
		/// <summary>
		/// 目标层编号
		/// </summary>
		public string GoalId
		{
			get { return _goalId; }
			set { _goalId = value; }
		}

		/// <summary>
		/// 权重向量列表属性
		/// </summary>
		public WeightVector[] WeightVectors
		{
			// ToArray returns a new array, so adding or removing items in it leaves the stored
			// list unchanged.
			get { return _weightVectors.ToArray(); }
			// The setter copies the incoming array into a new list; deserialization fills the list
			// through this setter.
			set { _weightVectors = new List<WeightVector>(value); }
		}

		/// <summary>
		/// 循环模型的指标中间层集合
		/// 有多个
		/// </summary>
		public MiddleWeight[] MiddleWeights
		{
			get { return _middleWeights.ToArray(); }
			set { _middleWeights = new List<MiddleWeight>(value); }
		}
		#endregion

		#region 递归模型
		/// <summary>
		/// 添加一个权重向量
		/// </summary>
		/// <param name="id">权重向量编号</param>
		/// <param name="text">权重向量名称</param>
		/// <param name="val">权重值</param>
		public void AddWeightVector(string id, string text, double val)
		{
			WeightVector wv = new WeightVector(id, text, val);
			_weightVectors.Add(wv);
		}

		/// <summary>
		/// 移除一个权重向量
		/// </summary>
		/// <param name="index">权重向量下标</param>
		public void RemoveWeightVectorByIndex(int index)
		{
			// Throws ArgumentOutOfRangeException when index is negative or not less than the
			// count.
			_weightVectors.RemoveAt(index);
		}

		/// <summary>
		/// 根据ID移除一个权重向量
		/// </summary>
		/// <param name="id">权重向量编号</param>
		public void RemoveWeightVectorByID(string id)
		{
			// Only the first vector with a matching ID is removed, and the break stops the loop
			// before the shifted indices are read; if nothing matches, the list is left unchanged.
			for (int i = 0; i < _weightVectors.Count; i++)
			{
				if (_weightVectors[i].ID == id)
				{
					_weightVectors.RemoveAt(i);
					break;
				}
			}
		}

		/// <summary>
		/// 清除所有权重向量
		/// </summary>
		public void ClearWeightVector()
		{
			_weightVectors.Clear();
		}
		#endregion

		#region 循环模型
		/// <summary>
		/// 添加一个循环模型指标中间层
		/// </summary>
		/// <param name="layNo">指标中间层序号</param>
		public void AddMiddleLay(int layNo)
		{
			MiddleWeight m = new MiddleWeight(layNo);
			_middleWeights.Add(m);
		}

		/// <summary>
		/// 根据指标中间层的序号移除一个指标中间层
		/// </summary>
		/// <param name="index">指标中间层序号</param>
		public void RemoveMiddleLayByIndex(int index)
		{
			_middleWeights.RemoveAt(index);
		}

		/// <summary>
		/// 清除所有指标中间层
		/// </summary>
		public void ClearMiddleLay()
		{
			_middleWeights.Clear();
		}

		/// <summary>
		/// 添加一个循环模型指标中间层下的权重向量
		/// </summary>
		/// <param name="layNo">指标中间层序号</param>
		/// <param name="id">权重向量编号</param>
		/// <param name="text">权重向量名称</param>
		/// <param name="val">权重值</param>
		public void AddWeightVectorToMiddleLay(int layNo, string id, string text, double val)
		{
			// layNo is a zero-based position in _middleWeights, not compared with the number given
			// to AddMiddleLay, so an out-of-range value throws.
			_middleWeights[layNo].AddWeightVector(id, text, val);
		}

		/// <summary>
		/// 根据指标中间层的序号移除一个权重向量
		/// </summary>
		/// <param name="layNo">指标中间层序号</param>
		/// <param name="index">权重向量下标</param>
		public void RemoveWeightVectorByIndexToMiddleLay(int layNo, int index)
		{
			_middleWeights[layNo].RemoveWeightVectorByIndex(index);
		}

		/// <summary>
		/// Removes the first vector with the given ID from the middle layer at position layNo.
		/// </summary>
		public void RemoveWeightVectorByIDToMiddleLay(int layNo, string id)
		{
			_middleWeights[layNo].RemoveWeightVectorByID(id);
		}

		/// <summary>
		/// Empties the weight vectors of the middle layer at position layNo, but the layer itself
		/// stays.
		/// </summary>
		public void ClearWeightVectorToMiddleLay(int layNo)
		{
			_middleWeights[layNo].ClearWeightVector();
		}
		#endregion

		/// <summary>
		/// 获取Json字符串
		/// </summary>
		/// <returns>返回Json字符串</returns>
		public string GetJsonString()
		{
			return JsonConvert.SerializeObject(this);
		}

		/// <summary>
		/// 写Json文件
		/// </summary>
		/// <param name="filepathname">文件路径名</param>
		public void Write(string filepathname)
		{
			string s = JsonConvert.SerializeObject(this);
			// File.CreateText replaces any existing file at this path.
			TextWriter tw = File.CreateText(filepathname);
			tw.Write(s);
			tw.Close();
		}

		/// <summary>
		/// 静态方法
		/// 从文件读AHP类
		/// </summary>
		/// <param name="filepathname">文件路径</param>
		/// <returns>返回AHP类文件</returns>
		public static AHPWeights Read(string filepathname)
		{
			TextReader tr = new StreamReader(filepathname);
			string s = tr.ReadToEnd();
			tr.Close();
			// With no parameterless constructor, Json.NET calls the public constructor, matching
			// goalId to the GoalId value, and then sets the two array properties.
			return JsonConvert.DeserializeObject(s, typeof(AHPWeights)) as AHPWeights;
		}

		/// <summary>
		/// 通过字符串获得一个AHP实例对象
		/// </summary>
		/// <param name="content">Json字符串</param>
		/// <returns>返回AHP实例对象</returns>
		public static AHPWeights ReadFromString(string content)
		{
			return JsonConvert.DeserializeObject(content, typeof(AHPWeights)) as AHPWeights;
		}

		/// <summary>
		/// 把权重信息写入Xml文档
		/// 只保存权重信息
		/// </summary>
		/// <returns>返回xml格式的权重信息</returns>
		public XmlDocument AddWeightsToXml(XmlDocument xmlDoc)
		{
			XmlElement xe = null;
			XmlAttribute xa = null;
			// The document must already hold a top-level "Data" element; if it doesn't, xn is null
			// and AppendChild throws.
			XmlNode xn = xmlDoc["Data"];

			#region 导出AHP权重到xml文档
			xe = xmlDoc.CreateElement("GoalId");
			xe.InnerText = _goalId.ToString();
			xn.AppendChild(xe);

			xn = xmlDoc["Data"];
			xe = xmlDoc.CreateElement("WeightVectors");

			xa = xmlDoc.CreateAttribute("Count");
			int count_wv = _weightVectors.Count;
			xa.Value = count_wv.ToString();
			xe.Attributes.Append(xa);

			xn.AppendChild(xe);
			// xn moves to the new WeightVectors element so the loop below adds its children there.
			xn = xe;

			foreach (WeightVector wv in _weightVectors)
			{
				xe = xmlDoc.CreateElement("WeightVector");

				xa = xmlDoc.CreateAttribute("Id");
				xa.Value = wv.ID.ToString();
				xe.Attributes.Append(xa);

				xa = xmlDoc.CreateAttribute("Text");
				xa.Value = wv.Text;
				xe.Attributes.Append(xa);

				xa = xmlDoc.CreateAttribute("Weight");
				// "#0.00" rounds to two decimals and pads with zeros in the current culture, so
				// 0.456 becomes "0.46" and 12.3 becomes "12.30".
				xa.Value = wv.Value.ToString((string)"#0.00");
				xe.Attributes.Append(xa);

				xn.AppendChild(xe);
			}

			// Counts layers and sums their vectors; two layers holding 3 and 4 vectors give Count
			// 2 and WeightVectorCount 7.
			int count = 0;
			int count_wvs = 0;
			foreach (MiddleWeight m in _middleWeights)
			{
				count++;
				count_wvs += m.WeightVectors.Length;
			}

			xn = xmlDoc["Data"];
			xe = xmlDoc.CreateElement("MiddleWeights");

			xa = xmlDoc.CreateAttribute("Count");
			xa.Value = count.ToString();
			xe.Attributes.Append(xa);

			xa = xmlDoc.CreateAttribute("WeightVectorCount");
			xa.Value = count_wvs.ToString();
			xe.Attributes.Append(xa);

			xn.AppendChild(xe);
			xn = xe;

			// count is reset so LayNo is each layer's one-based position: the first layer's
			// vectors get LayNo "1", whatever number it was created with.
			count = 0;
			foreach (MiddleWeight m in _middleWeights)
			{
				count++;
				WeightVector[] wvs = m.WeightVectors;
				for (int i = 0; i < wvs.Length; i++)
				{
					WeightVector wv = wvs[i];
					xe = xmlDoc.CreateElement("WeightVector");

					xa = xmlDoc.CreateAttribute("Id");
					xa.Value = wv.ID.ToString();
					xe.Attributes.Append(xa);

					xa = xmlDoc.CreateAttribute("LayNo");
					xa.Value = count.ToString();
					xe.Attributes.Append(xa);

					xa = xmlDoc.CreateAttribute("Text");
					xa.Value = wv.Text;
					xe.Attributes.Append(xa);

					xa = xmlDoc.CreateAttribute("Weight");
					xa.Value = wv.Value.ToString((string)"#0.00");
					xe.Attributes.Append(xa);

					// All middle-layer vectors sit side by side under one MiddleWeights element,
					// told apart only by LayNo.
					xn.AppendChild(xe);
				}
			}
			#endregion

			// The same document that was passed in is returned after being changed in place.
			return xmlDoc;
		}
	}
}
