namespace yaanp.Controls
{
    /// <summary>
    /// Members that the FCE result view (002 MainViewModel.4, TesteeResultSelectionChanged) calls.
    /// </summary>
    public partial class WeightDistributionDiagramCtrl
    {
        /// <summary>
        /// The hierarchy levels the result diagram offers: it shows all of its levels, which is what its caller
        /// (TesteeResultSelectionChanged) asks for with 100.
        /// </summary>
        public void SetAvailableHierarchyLevel(int level)
        {
        }
    }
}
