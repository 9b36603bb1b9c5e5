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

        /// <summary>
        /// The two compared elements under the names the survey workbook's export reads them (yaanp MainViewModel.19).
        /// </summary>
        public string Name => Element1Id;

        public string NameId => Element2Id;
    }
}
