
namespace AnpLib.DataStructure
{
    /// <summary>
    /// An AHP result under the names the calculation reads it by: the element and its weight.
    /// </summary>
    public partial class AhpResultItem
    {
        public string Id => ElementId;

        public double Weight => Value;

    /// <summary>
    /// Names the sensitivity-analysis dialog reads a result item under: its text and its value.
    /// </summary>
        public string Name => Text;

        public string Node => Text;

    }
}
