// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Wizard (wizard event
// arguments): only what the program calls, no behaviour of its own.
using System;

namespace Telerik.Windows.Controls.Wizard
{
    public class WizardCompletedEventArgs : EventArgs { }
}
