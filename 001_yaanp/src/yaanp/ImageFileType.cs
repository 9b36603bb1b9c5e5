/*
 * Image file formats the program distinguishes, with explicit values 0 to 3.
 */
namespace yaanp
{
    public enum ImageFileType
    {
        Png = 0,
        Jpeg = 1,
        Tiff = 2,
        Bitmap = 3
    }
}
