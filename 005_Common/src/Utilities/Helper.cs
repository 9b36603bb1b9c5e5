namespace Common.Utilities
{
    /// <summary>
    /// Names used by the version-record overload of XmlCrypter.EncryptXmlStringsAndSave (in this
    /// part): the root element is written as in the other XmlCrypter files, with the file header
    /// in the same attribute (see Program), followed by build id, width and height elements.
    /// </summary>
    internal static class Helper
    {
        public const string XMLMAINBEGIN = Program.XmlFileHeadString + "<";
        public const string XMLMAINMIDDLE = " " + Program.FileTypeName + "=\"";
        public const string XMLMAINMIDDLE2 = "\"></";
        public const string XMLMAINEND = Program.XmlFileEndString;
        public const string XMLBUILDID = "BuildId";
        public const string XMLWIDTH = "Width";
        public const string XMLHEIGHT = "Height";
    }
}
