namespace yaanp.Models
{
    /// <summary>
    /// Used by MainViewModel.38 IsPrintAndExportEnable: an item of a diagram that is given its items
    /// through ItemsSource. The program's diagrams take their items directly, so none is made.
    /// </summary>
    public class BaseDiagramItem
    {
    }
}
