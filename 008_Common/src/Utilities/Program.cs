namespace Common.Utilities
{
    /// <summary>
    /// Names and messages of the encrypted file that XmlCrypter writes and reads:
    /// &lt;root FileType="file header" ElementName="root"&gt; with the MD5, the encrypted text and, for a
    /// model, its version, type, networks, scale, formula, alternatives and experts as child elements.
    /// </summary>
    internal static class Program
    {
        public const string XmlFileHeadString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
        public const string XmlFileEndString = "</";
        public const string FileTypeName = "FileType";
        public const string ElementName = "ElementName";
        public const string Md5AttributeName = "Md5";
        public const string Md5ElementName = "Md5";
        public const string EncryptTextElementName = "EncryptText";
        public const string PictureElementName = "Picture";
        public const string ImageSizeElementName = "ImageSize";
        public const string BitmapElementName = "Bitmap";
        public const string VersionElementName = "Version";
        public const string ModelTypeElementName = "ModelType";
        public const string NetworksElementName = "Networks";
        public const string NetworkElementName = "Network";
        public const string CriterionIdAttributeName = "CriterionId";
        public const string PairwiseScaleElementName = "PairwiseScale";
        public const string PairwiseScaleName = "ScaleName";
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
        /// Appended to a gallery file's text before encryption: the program's own gallery, the user's.
        /// </summary>
        public const string DecisionMatrixGalleryFileFlag = "#SG";
        public const string UserDecisionMatrixGalleryFileFlag = "#UG";

        public const string ProgrammersIdString = " <<XML 写入错误>>";
        public const string CantAccessFileString = " <<无法访问文件>>";
        public const string FileVersionWrongString = " <<文件版本错误>>";
        public const string Md5NotMatchMessageString = " <<文件 Md5 校验失败>>";
        public const string FileWrongString = " <<文件错误>>";
        public const string AnpFileNotMatchString = " <<ANP 文件不匹配>>";
        public const string FileNodeMiss = " <<文件缺少节点>>";
        public const string FileSomeNodeMiss = " <<文件缺少某些节点>>";
    }
}
