/*
 * Bundles what an import run needs: a list of file paths and two callbacks, one for progress and
 * one for the end. The constructor stores each argument as given, without copying or null checks.
 */
using System.Collections.Generic;

namespace yaanp.Importer
{
    /*
     * 导入计算需要的相关参数
     */
    public class ImportFceXlsParas
    {
        public List<string> Filenames { get; set; }         //文件路径
        public ImportFceProgressDelegate ProgressDelegate { get; set; }
        public ImportFceEndInvokeDelegate EndInvokeDelegate { get; set; }

        public ImportFceXlsParas(List<string> filename, ImportFceProgressDelegate importProcessDelegate ,ImportFceEndInvokeDelegate endDelegate)
        {
            Filenames = filename;
            ProgressDelegate = importProcessDelegate;
            EndInvokeDelegate = endDelegate;
        }
    }
}
