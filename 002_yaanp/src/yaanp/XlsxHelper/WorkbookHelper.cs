/*
 * Writes a Telerik spreadsheet workbook to a stream in XLSX format and then disposes the stream,
 * whether or not the export succeeds.
 */
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace yaanp.XlsxHelper
{
    public class WorkbookHelper
    {
        public void Save(Workbook workbook, Stream stream)
        {
            var xlsxFormat = new XlsxFormatProvider();

            // A fresh XLSX provider is created on every call and used through the general workbook
            // provider interface.
            IWorkbookFormatProvider provider = xlsxFormat;
            Stream output = stream;

            try
            {
                provider.Export(workbook, stream);
            }
            finally
            {
                // A null stream skips Dispose. Otherwise the stream is closed here, so the caller
                // cannot read, rewind or reuse it after Save returns.
                if (output != null)
                {
                    output.Dispose();
                }
            }
        }
    }
}
