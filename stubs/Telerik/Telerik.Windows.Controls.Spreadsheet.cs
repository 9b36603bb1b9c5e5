// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Spreadsheet (spreadsheet
// control event arguments): only what the program calls, no behaviour of its own.
using System;

namespace Telerik.Windows.Controls.Spreadsheet
{
    public class MessageShowingEventArgs : EventArgs { }
}
