namespace Common.Utilities
{
    /// <summary>
    /// Names of the encrypted model file that XmlCrypter writes and reads:
    /// &lt;root&gt;&lt;Header&gt;file header&lt;/Header&gt;&lt;XamlMd5&gt;MD5 of the data&lt;/XamlMd5&gt;
    /// &lt;Xaml&gt;AES data, Base64&lt;/Xaml&gt;[&lt;Picture&gt;&lt;Width/&gt;&lt;Base64/&gt;&lt;/Picture&gt;]&lt;/root&gt;,
    /// the root element named by the caller. XMLMAINBEGIN + root + XMLMAINMIDDLE + header +
    /// XMLMAINMIDDLE2 + root + XMLMAINEND is the empty file with its header.
    /// Only XmlCrypter uses these, so the class stays inside this assembly.
    /// </summary>
    internal static class Helper
    {
        public const string XMLXAMLHEADER = "Header";
        public const string XMLMAINBEGIN = "<?xml version=\"1.0\" encoding=\"utf-8\"?><";
        public const string XMLMAINMIDDLE = "><" + XMLXAMLHEADER + ">";
        public const string XMLMAINMIDDLE2 = "</" + XMLXAMLHEADER + "></";
        public const string XMLMAINEND = ">";

        public const string XMLXAMLBASE64 = "XamlMd5";
        public const string XML = "Xaml";
        public const string XMLPIC = "Picture";
        public const string XMLPICWIDTH = "Width";
        public const string XMLPICBASE64 = "Base64";

        public const string XMLBUILDID = "BuildId";
        public const string XMLWIDTH = "Width";
        public const string XMLHEIGHT = "Height";

        /// <summary>
        /// Appended to a gallery file's text before encryption: XAML for the program's own
        /// gallery, UWPXAML for the user's.
        /// </summary>
        public const string XAML = "#SG";
        public const string UWPXAML = "#UG";
    }
}
