namespace yaanp.DataStructures
{
	/// <summary>
	/// Names the vertical analysis (WindowSensitiveAnalysis.cs) describes a rank change under: the two
	/// alternatives, which one rises above the other, and the weight where they cross.
	/// </summary>
	public partial class ChangePointData
	{
		public string KeyIndicator => Alternative1;

		public string LowName => Alternative2;

		public bool IsKeyIndicatorGreater => IsA1IncToMoreThanA2;

		public double Position => ItemValue;
	}
}
