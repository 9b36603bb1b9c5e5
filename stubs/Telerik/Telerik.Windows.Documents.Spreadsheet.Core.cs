// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.Core (update
// scopes over a workbook): only what the program calls.
using System;

namespace Telerik.Windows.Documents.Spreadsheet.Core
{
    // Runs the begin action now and the end action when disposed.
    public class UpdateScope : IDisposable
    {
        private readonly Action _endUpdate;

        public UpdateScope(Action beginUpdate, Action endUpdate)
        {
            _endUpdate = endUpdate;
            beginUpdate();
        }

        public void Dispose() => _endUpdate();
    }
}
