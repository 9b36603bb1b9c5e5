/*
 * Keeps an item's original index next to its weight, so a sort by weight through IComparable still
 * shows where each item started.
 */
using System;

namespace yaanp.DataStructures
{
  class Item4Sort: IComparable
  {
    private int _indexOri;
    private double _weight;

    public int ItemOriginalIndex {
      get => _indexOri;
      set => _indexOri = value;
    }

    public double Weight {
      get => _weight;
      set => _weight = value;
    }

    public Item4Sort(int indexOriginal, double weight)
    {
      ItemOriginalIndex = indexOriginal;
      Weight = weight;
    }

    /// <summary>
    /// Orders by weight, smallest first; equal weights return 0, so the index never breaks ties. A
    /// NaN weight is neither less nor greater than any weight, so it also returns 0.
    /// </summary>
    public int CompareTo(object obj)
    {
      int iResult = 0;
      try {
        // A null or non-Item4Sort argument throws inside the try and comes out as a plain
        // Exception.
        Item4Sort nib = (Item4Sort)obj;
        if (this._weight < nib._weight) {
          iResult = -1;
        } else if (this._weight > nib._weight) {
          iResult = 1;
        }
      } catch (Exception ex) {
        throw new Exception("compare two node inchance error.", ex.InnerException);
      }
      return iResult;
    }
  }
}
