/*
 * Row data for showing one fuzzy evaluation criterion in a grid: its index, text and value string,
 * plus the raw value when the criterion is objective.
 */
namespace yaanp.DataStructures
{
    public class FceCriterionDataForGridView
    {
        public int Index { get; set; }
        public string Text { get; set; }
        public string ValueString { get; set; }
        public bool IsObjectiveValue { get; set; } // 标志是否是客观指标
        public double OriObjectiveValue { get; set; } // 客观指标的原始数据值
        public double ValueTransformed { get; set; } // 指标经过变换后的值 

        /// <summary>
        /// ValueTransformed is not set here, so it stays 0.0 until a caller assigns it.
        /// </summary>
        public FceCriterionDataForGridView(int index, string text, string valueString, bool isObjectiveValue, double oriObjectiveValue)
        {
            Index = index;
            Text = text;
            ValueString = valueString;
            IsObjectiveValue = isObjectiveValue;
            OriObjectiveValue = oriObjectiveValue;
        }
    }
}
