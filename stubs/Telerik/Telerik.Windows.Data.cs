// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Data (data descriptors used by the
// grids): only what the program calls, no behaviour of its own.
namespace Telerik.Windows.Data
{
    public interface IGroupDescriptor { }
}
