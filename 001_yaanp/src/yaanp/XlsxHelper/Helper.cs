using AnpLib.Common;

namespace yaanp.XlsxHelper
{
    /// <summary>
    /// The text of a network's diagram entry (ResultChartCtrl.5: the network diagrams drawn into the report).
    /// </summary>
    public static class Helper
    {
        public static object CopyDataObjText(IdTextPair dataObj) => dataObj.Text;
    }
}
