namespace AnpLib.DataStructure
{
    /// <summary>
    /// Names the sensitivity analysis (MainViewModel.15, WindowSensitiveAnalysis.10) reads an element under: its
    /// text and its id.
    /// </summary>
    public partial class ModelElement
    {
        public string Name => MainText;

        public string GetOppElement()
        {
            return Id;
        }
    }
}
