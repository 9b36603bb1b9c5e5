namespace yaanp
{
    /// <summary>
    /// Members of Const that the first commit uses and declares nowhere, written from their callers
    /// (Models/MainModel.2.cs). The preview names follow what Common.Utilities.XmlCrypter writes into
    /// a saved model: the root element holds a Picture element with Size and Bitmap.
    /// </summary>
    public partial class Const
    {
        public static string Goal => AnpLib.Const.DefaultGoalId;
        public static string MainADiagramName = "MainADiagram";

        public static string XmlElementNameForm = "Picture";
        public static string XmlElementNameImageSize = "Size";
        public static string XmlElementNameImageData = "Bitmap";
        public static string Exception_InvalidRadFile = "文件格式不符合要求。";
    }
}
