namespace AnpLib.DataStructure
{
    /// <summary>
    /// Names the sensitivity-analysis dialog reads a result item under: its text and its value.
    /// </summary>
    public partial class AhpResultItem
    {
        public string Name => Text;

        public string Node => Text;

        public double Weight => Value;
    }
}
