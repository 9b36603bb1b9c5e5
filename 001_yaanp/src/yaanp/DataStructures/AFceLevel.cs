/*
 * Holds one indexed, named group of FceLevel items in an ObservableCollection, so bound views are
 * notified when items are added or removed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace yaanp.DataStructures
{
	public class AFceLevel
	{
		private int _index = 0;

		private string _levelsName = null;

		private ObservableCollection< FceLevel> _fceLevels = null;

		public int Index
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

		public string LevelsName
		{
			get
			{
				return this._levelsName;
			}
			set
			{
				this._levelsName = value;
			}
		}

		public ObservableCollection< FceLevel> FceLevels
		{
			get
			{
				return this._fceLevels;
			}
			set
			{
				this._fceLevels = value;
			}
		}

		public AFceLevel(int index, string name, List< FceLevel> levels)
		{
			this.Index = index;
			this.LevelsName = name;
			// The constructor copies the items of the given list, so later changes to that list
			// are not seen here; a null list throws ArgumentNullException.
			this.FceLevels = new System.Collections.ObjectModel.ObservableCollection< FceLevel>(levels);
		}
	}
}
