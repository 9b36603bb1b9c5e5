/*
 * Holds display data for one change point: its item index, a curve index, the value, the names of
 * two alternatives, and a flag. Only the index is set at construction; every other member must be
 * assigned afterwards.
 */
namespace yaanp.DataStructures
{
	public partial class ChangePointData
	{
		private int _index;

		private int _curveIndexForShowChangePoint;

		private double _itemValue;

		private string _alternative1;

		private string _alternative2;

		/// <summary>
		/// Backs IsA1IncToMoreThanA2; it is stored exactly as set and never computed here.
		/// </summary>
		private bool _isA1IncThanA2;

		public int ItemIndex
		{
			get
			{
				return this._index;
			}
			set
			{
				this._index = value;
			}
		}

		public int CurveIndexForShowChangePoint
		{
			get
			{
				return this._curveIndexForShowChangePoint;
			}
			set
			{
				this._curveIndexForShowChangePoint = value;
			}
		}

		public double ItemValue
		{
			get
			{
				return this._itemValue;
			}
			set
			{
				this._itemValue = value;
			}
		}

		public string Alternative1
		{
			get
			{
				return this._alternative1;
			}
			set
			{
				this._alternative1 = value;
			}
		}

		public string Alternative2
		{
			get
			{
				return this._alternative2;
			}
			set
			{
				this._alternative2 = value;
			}
		}

		public bool IsA1IncToMoreThanA2
		{
			get
			{
				return this._isA1IncThanA2;
			}
			set
			{
				this._isA1IncThanA2 = value;
			}
		}

		/// <summary>
		/// CurveIndexForShowChangePoint and ItemValue start at 0, the two names start as null, and
		/// the flag starts as false until they are assigned.
		/// </summary>
		public ChangePointData(int index)
		{
			this._index = index;
		}
	}
}
