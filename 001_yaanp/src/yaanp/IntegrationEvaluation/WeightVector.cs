/*
 * One weight-vector entry holds an ID, which MiddleWeight's removal by ID compares with Equals,
 * plus a text and a numeric weight, all changeable after construction.
 */
using System.Windows.Forms;

namespace yaanp.IntegrationEvaluation
{
    public class WeightVector
    {

        private string _id;
        private string _text;
        private double _value;

        public string ID { get => _id; set => _id = value; }
        public string Text { get => _text; set => _text = value; }
        public double Value { get => _value; set => _value = value; }

        public WeightVector(string id, string text, double val)
        {
            ID = id;
            Text = text;
            Value = val;
        }
    }
}
