namespace FensaZa
{
    /// <summary>Font names the chart controls start with.</summary>
    public enum MdFontsName
    {
        Roboto
    }

    /// <summary>Languages the chart captions come in; compared with the upper-cased culture name.</summary>
    public enum MdLanguage
    {
        Jp,
        Cn
    }
}
