
namespace yaanp
{
    /// <summary>
    /// Member of Const that ResultChartCtrl uses: the resource key of the weight-integration
    /// sheet's name (Controls/ResultChartCtrl.10.xaml.cs), named like the resource keys in Const.NamesAndKeys.cs.
    /// </summary>
    public partial class Const
    {
        public static string ResourceKeySheetIntegration = "SheetIntegration";

        /// <summary>
        /// Name of the FCE set-guide grid in TabMain's template; the FCE side of MainView finds it
        /// by this name and collapses it (HideFceSetGuideCtrl).
        /// </summary>
        public const string GridFceSetGuideCtrl = "GridFceSetGuideCtrl";

        /// <summary>
        /// The AES key and offset of the model file (MainModel.Save / OpenAnp through XmlCrypter): 32 and 16 bytes.
        /// </summary>
        public static string FileCryptKey = "YaanpLayout-model-file-key-00001";
        public static byte[] FileCryptIv = System.Text.Encoding.UTF8.GetBytes("YaanpLayout-iv01");

        /// <summary>
        /// The format of the values the older full-data sheet (Controls/ResultChartCtrl.12.xaml.cs) writes: four
        /// decimals, as the report worker writes its weights and matrices.
        /// </summary>
        public const string PrecisionString = "0.0000";
    }
}
