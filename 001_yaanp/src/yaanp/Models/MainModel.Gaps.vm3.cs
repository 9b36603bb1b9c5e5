namespace yaanp.Models
{
    /// <summary>
    /// Members of MainModel that the MainViewModel pieces .61-.89 call and the first commit declares nowhere,
    /// written from their callers.
    /// </summary>
    public partial class MainModel
    {
        /// <summary>
        /// Puts the status bar's left text back to the given base text key (MainViewModel.61's timer tick, which
        /// then looks the key up).
        /// </summary>
        public void RestoreBaseLeftMessageTextOfStatusBar(string baseTextKey)
        {
            StatusLeftText = baseTextKey;
        }
    }
}
