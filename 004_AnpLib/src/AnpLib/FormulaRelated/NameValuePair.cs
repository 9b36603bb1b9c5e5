namespace AnpLib.FormulaRelated
{
    /// <summary>
    /// 公式中一个变量的名称及其取值
    /// </summary>
    public class NameValuePair
    {
        public NameValuePair(string name, double value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public double Value { get; set; }
    }
}
