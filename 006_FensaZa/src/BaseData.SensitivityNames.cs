namespace FensaZa
{
	/// <summary>
	/// Names the program's sensitivity analysis (WindowSensitiveAnalysis) reads a data point under: its name, the
	/// name it is grouped by, its value, and its value as text.
	/// </summary>
	public partial class BaseData
	{
		public object RowHeaderData => ElementName;

		public object ColumnHeaderData => NetworkName;

		public object OtherBaseData => ValString;

		public string XLabel => ElementName;

		public double ResultValue => Val;

		public double YValue => Val;
	}
}
