/*
 * Holds a read-only summary of one matrix for a check: its ids and names, the expert and network
 * names, and the check result level.
 */
using AnpLib.DataStructure;

namespace yaanp.DataStructures
{
  public partial class MatrixInfoForCheck
  {
    /// <summary>
    /// These fields are readonly, so they can only be assigned in a constructor, and the getters
    /// expose them without setters.
    /// </summary>
    private readonly string _id, _name, _expertId, _expertName, _netName;
    private readonly MatrixCheckResultLevel _level;
    public string Id => _id;
    public string Name => _name;
    public string NetworkName => _netName;
    public string ExpertId => _expertId;
    public string ExpertName => _expertName;
    public MatrixCheckResultLevel Level => _level;

    public MatrixInfoForCheck(string id, string name, string expertId, string expertName, string networkName,
        MatrixCheckResultLevel level)
    {
      _id = id;
      _name = name;
      _expertId = expertId;
      _expertName = expertName;
      _netName = networkName;
      _level = level;
    }
  }
}
