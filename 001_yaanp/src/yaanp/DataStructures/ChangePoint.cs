/*
 * Records a change point: an item index, the value where the change occurs, and an old and a new
 * int ordering. Both orderings are copied element by element when set, but the getters hand back
 * the stored arrays themselves.
 */
namespace yaanp.DataStructures
{
	internal class ChangePoint
	{
		private int _index;

		private double _itemValue;

		/// <summary>
		/// These are typed as object but always hold an int[], and the properties cast them on
		/// access.
		/// </summary>
		private object _orderOld;

		private object _orderNew;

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

		public int[] OrderOld
		{
			get
			{
				// This returns the internal array, so a caller who writes into it changes this
				// point's stored ordering.
				return (int[]) this._orderOld;
			}
			set
			{
				// A null value throws NullReferenceException here when Length is read.
				this._orderOld = new int[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					((int[]) this._orderOld)[i] = value[i];
				}
			}
		}

		public int[] OrderNew
		{
			get
			{
				return (int[]) this._orderNew;
			}
			set
			{
				this._orderNew = new int[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					((int[]) this._orderNew)[i] = value[i];
				}
			}
		}

		public ChangePoint(int index, double itemValue, int[] oldOrder, int[] newOrder)
		{
			// The constructor fills the fields directly, with the same per-element copy the
			// setters use, so the caller's arrays stay separate from the stored ones.
			this._orderOld = new int[oldOrder.Length];
			for (int i = 0; i < oldOrder.Length; i++)
			{
				((int[]) this._orderOld)[i] = oldOrder[i];
			}
			this._itemValue = itemValue;
			this._index = index;
			this._orderNew = new int[newOrder.Length];
			for (int j = 0; j < newOrder.Length; j++)
			{
				((int[]) this._orderNew)[j] = newOrder[j];
			}
		}
	}
}
