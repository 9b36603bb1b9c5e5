/*
 * Pairs a name with a file path. Both are set in the constructor, stay writable, and are not
 * checked.
 */
namespace yaanp.DataStructures
{
  public class ImageNameAndFilepathname
  {
    private string _name, _filepathname;
    public string Name {
      get => _name;
      set => _name = value;
    }

    public string FilePathname {
      get => _filepathname;
      set => _filepathname = value;
    }

    public ImageNameAndFilepathname(string name, string pathname)
    {
      Name = name;
      FilePathname = pathname;
    }
  }
}
