namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// Names under which MainViewModel.24 reads a comparison: its two options (element ids) and its value.
    /// </summary>
    public partial class RelativeValue
    {
        public string NameOfOptionOne => Element1Id;

        public string NameOfOptionAnother => Element2Id;

        public double RelativeValueNumeric
        {
            get { return Value; }
            set { Value = value; }
        }
    }
}
