namespace Common.Utilities
{
    /// <summary>
    /// Names and messages of the encrypted model file that XmlCrypter writes and reads: the root
    /// element (named by the caller) carries the file header and its own name as attributes, and
    /// holds the MD5 of the encrypted text, the encrypted text, and, for the model variant, the
    /// version, model type, network diagrams, scale, formula, alternatives and experts.
    /// Only XmlCrypter uses these, so the class stays inside this assembly.
    /// </summary>
    internal static class Program
    {
        public const string XmlFileHeadString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
        /// <summary>
        /// Closes the root element; the writer puts "&lt;/" and the root element's name before it.
        /// </summary>
        public const string XmlFileEndString = ">";
        public const string FileTypeName = "FileType";
        public const string ElementName = "ElementName";

        public const string Md5AttributeName = "Md5";
        public const string Md5ElementName = "Md5";
        public const string EncryptTextElementName = "Data";
        public const string VersionElementName = "Version";
        public const string ModelTypeElementName = "ModelType";

        public const string PictureElementName = "Picture";
        public const string ImageSizeElementName = "Size";
        public const string BitmapElementName = "Bitmap";

        public const string NetworksElementName = "Networks";
        public const string NetworkElementName = "Network";
        public const string CriterionIdAttributeName = "CriterionId";

        public const string PairwiseScaleElementName = "PairwiseScale";
        public const string PairwiseScaleName = "Name";
        public const string IsGradschelReciprocalName = "IsReciprocal";
        public const string EqualScaleStringName = "EqualScale";
        public const string ScalesValueStringName = "ScalesValue";
        public const string ScaleTypeName = "ScaleType";
        public const string AbsoluteScaleTypeString = "Absolute";
        public const string RatingsScaleTypeString = "Ratings";
        public const string ExponentialScaleTypeString = "Exponential";
        public const string BalancedScaleTypeString = "Balanced";

        public const string Formula = "Formula";
        public const string BaseFormulaAttributeName = "BaseFormula";
        public const string FullFormulaAttributeName = "FullFormula";
        public const string FormulaVariable = "Variables";
        public const string VariableElement = "Variable";
        public const string AliasNameAttributeName = "AliasName";
        public const string ElementIdAttributeName = "ElementId";

        public const string AlternativesElementName = "Alternatives";
        public const string AlternativeElementName = "Alternative";
        public const string NetworkIdAttributeName = "NetworkId";
        public const string ClusterIdAttributeName = "ClusterId";
        public const string ClusterNameAttributeName = "ClusterName";
        public const string NodeIdAttributeName = "NodeId";

        public const string Experts = "Experts";

        /// <summary>
        /// Appended to a gallery file's text before encryption; the reader takes the last three
        /// characters as the flag, so each flag is three characters long.
        /// </summary>
        public const string DecisionMatrixGalleryFileFlag = "#SG";
        public const string UserDecisionMatrixGalleryFileFlag = "#UG";

        public const string ProgrammersIdString = " <<XML 写入错误>>";
        public const string CantAccessFileString = " <<XML 文件读写错误>>";
        public const string FileVersionWrongString = " <<XML 文件已损坏>>";
        public const string Md5NotMatchMessageString = " <<文件 Md5 校验失败>>";
        public const string FileWrongString = " <<文件内容错误>>";
        public const string AnpFileNotMatchString = " <<文件与模型不符>>";
        public const string FileNodeMiss = " <<文件缺少结点>>";
        public const string FileSomeNodeMiss = " <<文件缺少部分结点>>";
    }
}
