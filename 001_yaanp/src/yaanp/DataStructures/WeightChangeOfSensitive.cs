/*
 * Holds five strings about one alternative: its name, a description of the weight change, and
 * minimum, original and maximum values kept as text.
 */
namespace yaanp.DataStructures
{
    public class WeightChangeOfSensitive
    {
        public string AlternativeName { get; set; }
        public string WeightChangeDesc { get; set; }
        public string MinValue { get; set; }
        public string OriValue { get; set; }
        public string MaxValue { get; set; }

        public WeightChangeOfSensitive(string an, string wcd, string minValue, string oriValue, string maxValue)
        {
            AlternativeName = an;
            WeightChangeDesc = wcd;
            MinValue = minValue;
            OriValue = oriValue;
            MaxValue = maxValue;
        }
    }
}
