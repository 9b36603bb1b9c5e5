/*
 * Holds a name, a display text and a numeric value, all set by the constructor and changeable
 * later through the properties.
 */
using System.Windows.Forms;

namespace yaanp.IntegrationEvaluation
{
    public class TextValuePair
    {
        private string _name;
        private string _text;
        private double _value;

        public string Name { get => _name; set => _name = value; }
        public string Text { get => _text; set => _text = value; }
        public double Value { get => _value; set => _value = value; }

        public TextValuePair(string name, string text, double val)
        {
            Name = name;
            Text = text;
            Value = val;
        }
    }
}
