namespace FensaZa
{
    /// <summary>
    /// One value of a multi-series chart: the item (category) it belongs to, the criterion
    /// (series) it is measured under, and the value.
    /// </summary>
    public class BaseMultiData
    {
        public BaseMultiData(string representativeName, string criterion, double val)
        {
            RepresentativeName = representativeName;
            Criterion = criterion;
            Val = val;
        }

        public string RepresentativeName { get; }
        public string Criterion { get; }
        public double Val { get; }
    }
}
