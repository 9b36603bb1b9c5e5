/*
 * Holds a mutable pairing of a string identifier with a double value, both set through the
 * constructor.
 */
namespace AnpLib.Common
{
    public class IdDoublePair
    {
        private string idValue;
        private double valValue;
        public string Id { get { return idValue; } set { idValue = value; } }
        public double Value { get { return valValue; } set { valValue = value; } }
        public IdDoublePair(string id, double val)
        {
            this.Id = id;
            this.Value = val;
        }
    }
}
