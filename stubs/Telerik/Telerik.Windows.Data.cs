// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Data (data descriptors used by the
// grids): only what the program calls, no behaviour of its own.
using System.Collections;
using System.Collections.Generic;

namespace Telerik.Windows.Data
{
    public interface IGroupDescriptor { }

    public class DataItemCollection : IEnumerable
    {
        private readonly List<object> _items = new List<object>();

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
