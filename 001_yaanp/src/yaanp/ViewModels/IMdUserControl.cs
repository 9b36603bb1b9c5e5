namespace yaanp.ViewModels
{
    /// <summary>
    /// A view of an MD (block matrix) diagram, as MainViewModel.85 keeps the one shown.
    /// </summary>
    public interface IMdUserControl
    {
    }
}
