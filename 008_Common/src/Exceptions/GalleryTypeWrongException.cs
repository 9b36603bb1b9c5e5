using System;

namespace Common.Exceptions
{
    /// <summary>
    /// Which gallery a file was expected to come from when its gallery flag did not match.
    /// </summary>
    public enum GalleryTypeWrongType
    {
        NotProgramGalleryFile,
        NotUserGalleryFile
    }

    /// <summary>
    /// Thrown by XmlCrypter when a gallery file is opened as the wrong kind of gallery (the
    /// program's own gallery or the user's).
    /// </summary>
    public class GalleryTypeWrongException : Exception
    {
        public GalleryTypeWrongType WrongType { get; set; }

        public string Filename { get; set; }

        public GalleryTypeWrongException(GalleryTypeWrongType wrongType, string filename)
            : base(wrongType + ": " + filename)
        {
            WrongType = wrongType;
            Filename = filename;
        }
    }
}
