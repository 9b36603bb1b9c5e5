using AnpLib.DataStructure;

namespace yaanp.DataStructures
{
  /// <summary>
  /// Members of MatrixInfoForCheck that the matrix-check report reads: the report's lists by result type give the matrix's text, the
  /// expert's id (the type its result is found under, and the source that disabling excludes) and the expert's name;
  /// the report makes an item with a description beside them, which nothing reads.
  /// </summary>
  public partial class MatrixInfoForCheck
  {
    public string ShortType => Id;
    public string Type => ExpertId;
    public string SourceId => ExpertId;
    public string SourceName => ExpertName;

    public MatrixInfoForCheck(string id, string name, string expertId, string expertName, string networkName,
        string description)
      : this(id, name, expertId, expertName, networkName, MatrixCheckResultLevel.High)
    {
    }
  }
}
