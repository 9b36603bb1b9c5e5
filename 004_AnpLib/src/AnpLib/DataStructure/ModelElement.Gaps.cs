namespace AnpLib.DataStructure
{
    /// <summary>
    /// The element's name as the results report reads it: its main text.
    /// </summary>
    public partial class ModelElement
    {
        public string Name => MainText;
    }
}
