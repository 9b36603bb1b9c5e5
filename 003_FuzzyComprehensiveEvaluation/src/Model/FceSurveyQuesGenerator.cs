using System;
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
    }
}
