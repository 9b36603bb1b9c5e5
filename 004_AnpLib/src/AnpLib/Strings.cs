namespace AnpLib
{
    /// <summary>
    /// 判断矩阵的XML标签、属性名及信息文本
    /// </summary>
    internal static class Strings
    {
        // RelativeValue: element and attributes
        public const string STR_JM3 = "RelValue";
        public const string STR_JM4 = "Element1Id";
        public const string STR_JM5 = "Element2Id";
        public const string STR_JM6 = "Value";
        public const string STR_JM7 = "r";
        // RelativeValue, imported AHP model: attributes
        public const string STR_JM8 = "Id1";
        public const string STR_JM9 = "Id2";
        public const string STR_JM10 = "DirectValue";
        public const string STR_JM16 = "An element id of the imported comparison is not in the model.";
        // BlockedSuperMatrix
        public const string STR_B_SM1 = "The supermatrix is not square or the sub matrix information is missing.";
    }
}
