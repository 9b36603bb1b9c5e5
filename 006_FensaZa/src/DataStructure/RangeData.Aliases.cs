namespace FensaZa.DataStructure
{
    /// <summary>
    /// Names the program's horizontal sensitivity analysis (WindowSensitiveAnalysis.8) reads a range under.
    /// </summary>
    public partial class RangeData
    {
        public double BeginValue => Minmum;

        public double EndValue => Maximum;

        public string ItemOwner => Name;
    }
}
