// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Media (image data
// placed in documents): only the members the program calls; it decodes nothing.
using System.IO;

namespace Telerik.Windows.Documents.Media
{
    public class ImageSource
    {
        public ImageSource(Stream stream, string extension)
        {
            Extension = extension;
        }

        public string Extension { get; }
    }
}
