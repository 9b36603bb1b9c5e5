namespace FensaZa
{
	/// <summary>
	/// A data point under the names the calculation reads and writes it by: its value and its cluster's index.
	/// </summary>
	public partial class BaseData
	{
		public double Value {
			get { return Val; }
			set { Val = value; }
		}

		public int Group {
			get { return ClusterType; }
			set { ClusterType = value; }
		}
	}
}
