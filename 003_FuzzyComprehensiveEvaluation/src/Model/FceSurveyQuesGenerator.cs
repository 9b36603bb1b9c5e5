using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Newtonsoft.Json;

namespace FuzzyComprehensiveEvaluation.Model
{
    /// <summary>
    /// 问卷星问卷的元数据：生成问卷时保存的 FCE 模型模板（JSON），以及是否只评价一个对象和该对象的名称。
    /// 元数据文件是 XML：根元素带 IsSingleTestee、SingleTesteeName 两个属性，其文本是 FCEModel 的 JSON。
    /// </summary>
    public static class FceSurveyQuesGenerator
    {
        /// <summary>
        /// 读取问卷元数据文件，返回模型模板；文件不是 XML 或模板不是 FCEModel 时抛出异常
        /// </summary>
        public static FCEModel GetDataFromWjxMeta(string filepathname, out bool isSingleTestee, out string singleTesteeName)
        {
            var xmlDoc = new XmlDocument { XmlResolver = null };
            xmlDoc.Load(filepathname);
            XmlElement root = xmlDoc.DocumentElement;
            isSingleTestee = string.Equals(root.GetAttribute("IsSingleTestee"), "true", StringComparison.OrdinalIgnoreCase);
            singleTesteeName = root.GetAttribute("SingleTesteeName");
            return JsonConvert.DeserializeObject<FCEModel>(root.InnerText);
        }

        /// <summary>
        /// 问卷的模型模板：有权重的模式（CFC），指标与权重、等级类型同问卷调查表；一个被评对象、一个专家，
        /// 每个指标一个未评的分数（ID 为指标名）。导入时每份答卷复制一份，按列名填分。
        /// 给出 AHP 矩阵时模式为 AHP，模板带目标、中间层权重与矩阵
        /// </summary>
        public static FCEModel GetWjxModelTemplate(AHPWeights weights, List<EvalLevelTypes> levelTypes, string[] levelTypeOfCriterion,
            AhpMatricesResult matrices = null)
        {
            var model = new FCEModel { ModelType = "CFC", LevelTypes = levelTypes, WeightsAndMiddleWeightsJson = weights.GetJsonString() };
            if (matrices != null)
            {
                model.ModelType = "AHP";
                model.GoalId = weights.GoalId;
                model.MiddleWeights = weights.MiddleWeights;
                model.Matrices = matrices.Matrices;
                model.MatricesJson = matrices.GetJsonString();
            }
            var examinerScore = new ExaminerScore(Guid.NewGuid().ToString(), "", levelTypes.Max(t => t.Levles.Count));
            var vectors = weights.WeightVectors;
            for (int i = 0; i < vectors.Length; i++)
            {
                model.AddWeightVector(vectors[i].ID, vectors[i].Text, vectors[i].Value);
                examinerScore.AddScore(vectors[i].Text, -1, levelTypeOfCriterion[i]);
            }
            var testee = new Testee(Guid.NewGuid().ToString(), "", 1);
            testee.AddExaminerScore(examinerScore);
            model.AddTestee(testee);
            return model;
        }

        /// <summary>
        /// 元数据文本，即 GetDataFromWjxMeta 读取的布局
        /// </summary>
        public static string GetWjxMetaText(FCEModel modelTemplate, bool isSingleTestee, string singleTesteeName)
        {
            var xmlDoc = new XmlDocument { XmlResolver = null };
            XmlElement root = xmlDoc.CreateElement("WjxMetaData");
            root.SetAttribute("IsSingleTestee", isSingleTestee ? "true" : "false");
            root.SetAttribute("SingleTesteeName", singleTesteeName ?? "");
            root.InnerText = modelTemplate.GetJsonString();
            xmlDoc.AppendChild(root);
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// 问卷文本：第 1 题专家姓名、第 2 题被评对象（只评价一个对象时没有），导出的答卷里就在专家列与被评对象列；
        /// 其后每个指标一道单选题，选项是它的等级（答卷里是等级序号）。题目里“非定量评分_ ”后到“主观打分”前、
        /// “第一题--”后到“【”前都是指标名，导入时由此认出指标列
        /// </summary>
        public static string GetWjxSurveyText(FCEModel modelTemplate, bool isSingleTestee)
        {
            var sb = new StringBuilder();
            int number = 1;
            sb.Append(number++ + ". 专家姓名【填空题】\r\n\r\n");
            if (!isSingleTestee)
            {
                sb.Append(number++ + ". 被评对象【填空题】\r\n\r\n");
            }
            var scores = modelTemplate.Testees[0].ExaminerScores[0].Scores;
            for (int i = 0; i < scores.Length; i++)
            {
                var ordinal = i == 0 ? "一" : (i + 1).ToString();
                sb.Append(number++ + ". 非定量评分_ " + scores[i].ID + "主观打分 第" + ordinal + "题--" + scores[i].ID + "【单选题】\r\n");
                foreach (var level in modelTemplate.LevelTypes.First(t => t.Name == scores[i].LevelTypeName).Levles)
                {
                    sb.Append(level.Text + "\r\n");
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }
    }
}
