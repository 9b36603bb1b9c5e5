using System;
using System.Xml;
using System.Globalization;

namespace AnpLib.JudgementMatrix
{
    public class AbsolutValue
    {
        public string ElementId { get; set; }

        public double Value { get; set; }

        public AbsolutValue() { }

        public AbsolutValue(string elementId, double val = -1)
        {
            ElementId = elementId;
            Value = val;
        }

        #region XML-Serialization
        public XmlElement Write(XmlDocument xmlDoc)
        {
            //Method to Write the AbsolutValue as an XmlElement

            XmlElement dataNode = xmlDoc.CreateElement("AbsValue");
            XmlAttribute attr = xmlDoc.CreateAttribute("ElementId");
            attr.Value = ElementId;
            dataNode.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("Value");
            // The "r" format writes enough digits for Read to restore the exact double, and it
            // uses the invariant culture's decimal separator.
            attr.Value = Value.ToString("r", CultureInfo.InvariantCulture);
            dataNode.Attributes.Append(attr);

            return dataNode;
        }
        public void Read(XmlElement dataNode)
        {
            //Method to read an AbsolutValue from an XmlElement
            string id;
            double val;

            id = dataNode.GetAttribute("ElementId");
            // Parses with the invariant culture, falling back to the current culture for values
            // written in a culture-specific format.
            string valueText = dataNode.GetAttribute("Value");
            if (!double.TryParse(valueText, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                val = Convert.ToDouble(valueText);

            // Both values are assigned only after parsing succeeds, so a failed parse leaves this
            // object unchanged.
            ElementId = id;
            Value = val;
        }
        #endregion XML-Serialization
    }
}
