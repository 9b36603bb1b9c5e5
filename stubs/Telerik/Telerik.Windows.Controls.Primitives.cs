// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Primitives (selector base
// classes): only what the program calls, no behaviour of its own.
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.Primitives
{
    public class ItemsControlSelector : Selector { }
}
