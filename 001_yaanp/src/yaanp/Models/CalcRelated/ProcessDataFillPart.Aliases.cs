namespace yaanp.Models.CalcRelated
{
    /// <summary>
    /// A missing judgement under the names the calculation reads it by: the expert and the pair of elements.
    /// </summary>
    public partial class ProcessDataFillPart
    {
        public string ExpertId => ExpertID;

        public string RowElementId => Element1Id;

        public string ColumnElementId => Element2Id;
    }
}
