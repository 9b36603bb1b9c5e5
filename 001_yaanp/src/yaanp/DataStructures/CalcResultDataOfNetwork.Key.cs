namespace yaanp.DataStructures
{
	/// <summary>
	/// The key the horizontal analysis (WindowSensitiveAnalysis.10) finds a network's results by.
	/// </summary>
	public partial class CalcResultDataOfNetwork
	{
		public string Key => NetworkId;
	}
}
