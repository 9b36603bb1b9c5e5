using System;
using System.Xml;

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
            // The "r" format writes enough digits for Read to restore the exact double, but it
            // uses the current culture's decimal separator.
            attr.Value = Value.ToString("r");
            dataNode.Attributes.Append(attr);

            return dataNode;
        }
        public void Read(XmlElement dataNode)
        {
            //Method to read an AbsolutValue from an XmlElement
            string id;
            double val;

            id = dataNode.GetAttribute("ElementId");
            // Parses with the current culture, so the value reads back correctly only under the
            // culture that wrote it.
            val = Convert.ToDouble(dataNode.GetAttribute("Value"));

            // Both values are assigned only after parsing succeeds, so a failed parse leaves this
            // object unchanged.
            ElementId = id;
            Value = val;
        }
        #endregion XML-Serialization
    }
}
