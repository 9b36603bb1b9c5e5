using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The shape of a block of the supermatrix (MainViewModel.85 BlockMatrixDelete): its shown id is the block
    /// criterion prefix followed by the block number.
    /// </summary>
    public class ShapeSuperMatrixCriterion : RadDiagramShape
    {
        public string DisplayId { get; set; }
    }
}
