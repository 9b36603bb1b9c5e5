/*
 * Holds the settings for one objective criterion: which transformation turns raw values into a
 * score (custom formula, 0-1 standardization, linear, fuzzy bands or optimal interval) and the
 * bounds each kind uses. DescText builds a one-line summary of the active transformation from
 * labels in the running WPF application's resources, so it needs Application.Current and those
 * resource keys. Clone gives an independent copy, including a rebuilt fuzzy list. The JSON helpers
 * use Newtonsoft.Json to round-trip the object through a string or a file.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;

namespace yaanp.DataStructures
{
    /// <summary>
    /// 目标函数设置
    /// </summary>
    public class ObjectiveCriterionSetting
    {
        /// <summary>
        /// 目标函数名
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// 描述文本
        /// </summary>
        public string DescText
        {
            get
            {
                // Recomputed on every read and never cached, so it always reflects the current
                // TransType and bounds.
                return FormatDescString();
            }
        }

        /// <summary>
        /// 转化方式
        /// </summary>
        public ObjectiveTransType TransType { get; set; } = ObjectiveTransType.CustomFormula;

        /// <summary>
        /// 自定义公式
        /// </summary>
        public string Formula { get; set; } = "";

        /// <summary>
        /// 0,1化最小值
        /// </summary>
        public double MinZeroOne { get; set; } = 0;

        /// <summary>
        /// 0,1化最大值
        /// </summary>
        public double MaxZeroOne { get; set; } = 100;

        /// <summary>
        /// 线性化最小值
        /// </summary>
        public double MinLinear { get; set; }

        /// <summary>
        /// 线性化最大值
        /// </summary>
        public double MaxLinear { get; set; } = 100;

        /// <summary>
        /// 是否对目标函数0,1化采取效益型而非成本型
        /// </summary>
        public bool IsBenifitZeroOne { get; set; } = true;

        /// <summary>
        /// 是否对目标函数线性化采取效益型而非成本型
        /// </summary>
        public bool IsBenifitLinear { get; set; } = true;

        /// <summary>
        /// 容差上界
        /// </summary>
        public double TolerateMax { get; set; } = 100;

        /// <summary>
        /// 容差下界
        /// </summary>
        public double TolerateMin { get; set; } = 0;

        /// <summary>
        /// 优选上界
        /// </summary>
        public double BestMax { get; set; } = 80;

        /// <summary>
        /// 优选下界
        /// </summary>
        public double BestMin { get; set; } = 50;

        /// <summary>
        /// 用于模糊化的最小值
        /// </summary>
        public double MinValueForFuzzy { get; set; } = 0;

        /// <summary>
        /// 用于模糊化的最大值
        /// </summary>
        public double MaxValueForFuzzy { get; set; } = 100;

        /// <summary>
        /// 模糊化设置
        /// </summary>
        public List<ObjectiveFuzzySettings> FuzzySettings { get; set; }

        /// <summary>
        /// 小数的格式化实现
        /// </summary>
        public string DoubleFormator
        {
            get
            {
                // Builds a custom numeric format. With the default digit count of 2 it gives
                // "0.00", so 3.14159 prints as "3.14" and 5 as "5.00". A negative count makes the
                // string constructor throw ArgumentOutOfRangeException.
                return "0." + new string('0', DoubleFormatorDigit);
            }
        }

        /// <summary>
        /// 小数格式化位数，默认是2位
        /// </summary>
        public int DoubleFormatorDigit { get; set; } = 2;

        /// <summary>
        /// 初始化目标函数设置
        /// </summary>
        /// <param name="name"></param>
        public ObjectiveCriterionSetting(string name)
        {
            Name = name;
            // Starts the fuzzy list empty, so Clone and the fuzzy description can iterate it
            // without a null check.
            FuzzySettings = new List<ObjectiveFuzzySettings>();
        }

        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public ObjectiveCriterionSetting Clone()
        {
            // Name goes through the constructor, which also creates the empty fuzzy list that is
            // replaced below.
            var result = new ObjectiveCriterionSetting(Name);
            result.BestMax = BestMax;
            result.BestMin = BestMin;
            result.DoubleFormatorDigit = DoubleFormatorDigit;
            result.Formula = Formula;
            result.IsBenifitLinear = IsBenifitLinear;
            result.IsBenifitZeroOne = IsBenifitZeroOne;
            result.MaxLinear = MaxLinear;
            result.MaxValueForFuzzy = MaxValueForFuzzy;
            result.MaxZeroOne = MaxZeroOne;
            result.MinLinear = MinLinear;
            result.MinValueForFuzzy = MinValueForFuzzy;
            result.MinZeroOne = MinZeroOne;
            result.TolerateMax = TolerateMax;
            result.TolerateMin = TolerateMin;
            result.TransType = TransType;
            // Rebuilds the list with new entries, carrying over only Name, Min and Max of each.
            // Editing a band in the clone therefore leaves the original untouched.
            result.FuzzySettings = new List<ObjectiveFuzzySettings>(FuzzySettings.Count);
            foreach(var ele in FuzzySettings)
            {
                var tmp = new ObjectiveFuzzySettings(ele.Name, ele.Min, ele.Max);
                result.FuzzySettings.Add(tmp);
            }
            return result;
        }

        /// <summary>
        /// 将目標函数的詳細信息轉化爲字符串
        /// </summary>
        /// <returns></returns>
        private string FormatDescString()
        {
            string result = "";
            string trans;
            string formula;
            // Each branch starts from a localized label and appends the bounds that its
            // transformation uses.
            switch (TransType)
            {
                case ObjectiveTransType.Std01:
                    {
                        trans = Application.Current.Resources["ZeroOneTrans"].ToString();
                        if (IsBenifitZeroOne)
                            formula = Application.Current.Resources["BenefitForm"].ToString();
                        else
                            formula = Application.Current.Resources["CostForm"].ToString();
                        var max = MaxZeroOne.ToString(DoubleFormator);
                        var min = MinZeroOne.ToString(DoubleFormator);
                        // With the defaults (0, 100, benefit) this gives "<ZeroOneTrans>:
                        // <BenefitForm>(0.00, 100.00)".
                        result = trans + ": " + formula + "(" + min + ", " + max + ")";
                        break;
                    }
                case ObjectiveTransType.Linear:
                    {
                        trans = Application.Current.Resources["LinearTrans"].ToString();
                        if (IsBenifitLinear)
                            formula = Application.Current.Resources["BenefitForm"].ToString();
                        else
                            formula = Application.Current.Resources["CostForm"].ToString();
                        var max = MaxLinear.ToString(DoubleFormator);
                        var min = MinLinear.ToString(DoubleFormator);
                        // Same layout as the 0-1 case, but it uses the linear bounds and the
                        // linear benefit flag.
                        result = trans + ": " + formula + "(" + min + ", " + max + ")";
                        break;
                    }
                case ObjectiveTransType.Fuzzy:
                    {
                        trans = Application.Current.Resources["FuzzyTrans"].ToString();
                        StringBuilder SB = new StringBuilder();
                        SB.Append(trans + ": (");
                        bool first = true;
                        // Band bounds are appended with the default double formatting, not
                        // DoubleFormator. Bands [0,50] and [50,100] give "label: ([0 - 50], [50 -
                        // 100])", and an empty list gives "label: ()".
                        foreach (var ele in FuzzySettings)
                        {
                            if (first)
                                first = false;
                            else
                                SB.Append(", ");
                            SB.Append("[");
                            SB.Append(ele.Min);
                            SB.Append(" - ");
                            SB.Append(ele.Max);
                            SB.Append("]");
                        }
                        SB.Append(")");
                        result = SB.ToString();
                        break;
                    }
                case ObjectiveTransType.OptimalInterval:
                    {
                        trans = Application.Current.Resources["OptimalityTrans"].ToString();
                        var tmax = TolerateMax.ToString(DoubleFormator);
                        var tmin = TolerateMin.ToString(DoubleFormator);
                        var max = BestMax.ToString(DoubleFormator);
                        var min = BestMin.ToString(DoubleFormator);
                        // Order is tolerance min, best min, best max, tolerance max. The defaults
                        // give "(0.00, 50.00, 80.00, 100.00)".
                        result = trans + ": (" + tmin + ", " + min + ", " + max + ", " + tmax + ")";
                        break;
                    }
                case ObjectiveTransType.CustomFormula:
                    trans = Application.Current.Resources["FormulaTrans"].ToString();
                    // The formula text is inserted unchanged. With the default empty formula only
                    // the label and ": " remain.
                    result = trans + ": " + Formula;
                    break;
                default:
                    // Reached by any enum value not listed above.
                    result = Const.NaString;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Newtonsoft serializes public getters too, so the output includes DescText and
        /// DoubleFormator. Building DescText reads the application resources, so this needs a
        /// running WPF application.
        /// </summary>
        public string GetJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public void Write(string filepathname)
        {
            string jsonString = JsonConvert.SerializeObject(this);
            // File.CreateText creates the file or overwrites an existing one and writes UTF-8.
            TextWriter Writer = File.CreateText(filepathname);
            Writer.Write(jsonString);
            Writer.Close();
        }

        public static ObjectiveCriterionSetting Read(string filepathname)
        {
            StreamReader Reader = new StreamReader(filepathname);
            string jsonstring = Reader.ReadToEnd() as string;
            Reader.Close();
            var typ = typeof(ObjectiveCriterionSetting);
            // Newtonsoft builds the object through the single public constructor, matching its
            // name parameter to the Name field, and then sets the writable properties. The
            // DescText and DoubleFormator values in the JSON are skipped because those properties
            // have no setter.
            var result = JsonConvert.DeserializeObject(jsonstring, typ) as ObjectiveCriterionSetting;
            return result;
        }

        public static ObjectiveCriterionSetting ReadFromString(string content)
        {
            var typ = typeof(ObjectiveCriterionSetting);
            // The string counterpart of Read, and it accepts the output of GetJsonString.
            var result = JsonConvert.DeserializeObject(content, typ) as ObjectiveCriterionSetting;
            return result;
        }

    }
}
