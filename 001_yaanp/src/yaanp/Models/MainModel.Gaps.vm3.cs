namespace yaanp.Models
{
    /// <summary>
    /// Members of MainModel that the MainViewModel pieces .61-.89 call and the first commit declares nowhere,
    /// written from their callers.
    /// </summary>
    public partial class MainModel
    {
        private static MainModel _instance;

        /// <summary>
        /// The shared model as MainViewModel.87 reads it (MainModel.Instance: its constructor and MainModel property);
        /// made on first use.
        /// </summary>
        public static MainModel Instance => _instance ?? (_instance = new MainModel());

        /// <summary>
        /// The network name shown for the model; MainViewModel.87's constructor clears it on the licensed path.
        /// </summary>
        public string DisplayNetName { get; set; }
    }
}
