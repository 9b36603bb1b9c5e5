namespace AnpLib.DataStructure
{
    /// <summary>
    /// The element's number (its short text), as the alternatives setting names a node by it.
    /// </summary>
    public partial class ModelElement
    {
        public string Number => ShortText;
    }
}
