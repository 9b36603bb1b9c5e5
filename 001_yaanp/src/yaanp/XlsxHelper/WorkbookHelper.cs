/*
 * Exports a Telerik spreadsheet workbook in XLSX format to a caller-supplied stream.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace yaanp.XlsxHelper
{
    public class WorkbookHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(Workbook workbook, Stream stream)
        {
	        IWorkbookFormatProvider provider = new XlsxFormatProvider();

            // The using block disposes the caller's stream when the export ends, even if Export
            // throws, so the caller cannot use the stream afterwards.
            using (stream)
            {
                provider.Export(workbook, stream);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WorkbookHelper()
        {
        }
    }
}
