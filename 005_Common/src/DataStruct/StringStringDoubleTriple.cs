namespace Common.DataStruct
{
    /// <summary>
    /// The normalized value and the copy; Text1, Text2, Value and the constructor stand in
    /// 008_Common/src/DataStruct/DataStruct.cs.
    /// </summary>
    public partial class StringStringDoubleTriple
    {
        public double NormalizedValue { get; set; }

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
