using System.Windows;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// The extension the start wizard's opener (MainViewModel.57, StartWizard) calls, beside its Init.
    /// </summary>
    public static partial class WindowExtensions
    {
        /// <summary>
        /// The window belongs to owner and opens centred on it.
        /// </summary>
        public static void ShowOnCenter(this Window window, Window owner)
        {
            if (owner != null && !ReferenceEquals(owner, window))
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
    }
}
