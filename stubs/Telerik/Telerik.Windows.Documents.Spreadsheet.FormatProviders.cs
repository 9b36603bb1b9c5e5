// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders
// (the workbook import/export contract): only the members the program calls. Export writes nothing;
// Import reads nothing and hands back an empty workbook.
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders
{
    public interface IWorkbookFormatProvider
    {
        Workbook Import(Stream input);

        void Export(Workbook workbook, Stream output);
    }

    public abstract class WorkbookFormatProviderBase : IWorkbookFormatProvider
    {
        public Workbook Import(Stream input) => new Workbook();

        public void Export(Workbook workbook, Stream output) { }
    }
}
