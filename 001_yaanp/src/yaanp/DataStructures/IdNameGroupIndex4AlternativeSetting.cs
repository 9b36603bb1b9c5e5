/*
 * Pairs a network id and name with a group index. The constructor fills all three through the
 * public setters, which stay writable afterward and accept any value.
 */
namespace yaanp.DataStructures
{
  public class IdNameGroupIndex4AlternativeSetting
  {
    private string _id, _name;
    private int _idx;
    public string NetworkId {
      get => _id;
      set => _id = value;
    }

    public string NetworkName {
      get => _name;
      set => _name = value;
    }

    public int GroupIndex {
      get => _idx;
      set => _idx = value;
    }

    public IdNameGroupIndex4AlternativeSetting(string networkId, string networkName, int groupIndex)
    {
      NetworkId = networkId;
      NetworkName = networkName;
      GroupIndex = groupIndex;
    }
  }
}
