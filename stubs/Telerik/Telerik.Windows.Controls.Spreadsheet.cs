// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Spreadsheet (spreadsheet
// control event arguments): only what the program calls, no behaviour of its own.
using System;
using Telerik.Windows.Controls.Spreadsheet.Dialogs;

namespace Telerik.Windows.Controls.Spreadsheet
{
    public class MessageShowingEventArgs : EventArgs
    {
        public MessageBoxNotificationType NotificationType { get; set; }

        public MessageBoxNotificationType MessageBoxNotificationType
        {
            get => NotificationType;
            set => NotificationType = value;
        }

        public bool IsHandled { get; set; }

        public bool Handled
        {
            get => IsHandled;
            set => IsHandled = value;
        }
    }
}
