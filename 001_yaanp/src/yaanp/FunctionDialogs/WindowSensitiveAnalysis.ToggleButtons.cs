namespace yaanp.FunctionDialogs
{
	/// <summary>
	/// Members of WindowSensitiveAnalysis that its pieces call.
	/// </summary>
	public partial class WindowSensitiveAnalysis
	{
		/// <summary>
		/// Puts the chart toggle buttons in step before a palette change: the descending order applies only
		/// while sorting is on (as CbWeightsSort_Click sets it).
		/// </summary>
		private void UpdateUiRadToggleButton()
		{
			CbWeightsSortDescend.IsEnabled = CbWeightsSort.IsChecked == true;
		}
	}
}
