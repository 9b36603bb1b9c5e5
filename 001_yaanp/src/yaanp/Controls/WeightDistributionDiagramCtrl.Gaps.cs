namespace yaanp.Controls
{
    /// <summary>
    /// Members that the FCE result view (002 MainViewModel.4, TesteeResultSelectionChanged) calls and the control lacked,
    /// written from that caller.
    /// </summary>
    public partial class WeightDistributionDiagramCtrl
    {
        /// <summary>
        /// The number of hierarchy levels the result diagram offers (TesteeResultSelectionChanged gives 100: all).
        /// </summary>
        public int AvailableHierarchyLevel { get; private set; }

        public void SetAvailableHierarchyLevel(int level)
        {
            AvailableHierarchyLevel = level;
        }
    }
}
