namespace Common.DataStruct
{
    public class StringStringDoubleTriple
    {
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public double Value { get; set; }

        public double NormalizedValue { get; set; }

        public StringStringDoubleTriple(string text1, string text2, double val)
        {
            Text1 = text1;
            Text2 = text2;
            Value = val;
        }

        /// <summary>
        /// Clone copies only Text1, Text2 and Value; NormalizedValue is not passed on, so the copy
        /// starts with 0 until it is set again.
        /// </summary>
        public StringStringDoubleTriple Clone()
        {
            return new StringStringDoubleTriple(Text1, Text2, Value);
        }
    }
}
