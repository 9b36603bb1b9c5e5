/*
 * Holds one pairwise judgement: two element ids and the number comparing them. Read and Write move
 * it to and from an XML element with three attributes, and Write formats the value in invariant
 * culture. ReadAhp and ReadAhpDirect load the same pair from an element with a different attribute
 * layout. Both translate each id through a list of IdUidPair by matching Uid and taking Id.
 * ReadAhp also converts an integer score onto a 1–9 reciprocal scale, while ReadAhpDirect keeps
 * the number as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;
using AnpLib.DataStructure;
using AnpLib.Utilities;

namespace AnpLib.JudgementMatrix
{
    public partial class RelativeValue
    {
        private string _elementId1, _elementId2;
        private double _value;

        public string Element1Id
        {
            get { return _elementId1; }
            set { _elementId1 = value; }
        }
        public string Element2Id
        {
            get { return _elementId2; }
            set { _elementId2 = value; }
        }
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// A value of -1 marks the judgement as unset here; -1 is also what the integer score
        /// conversion returns for scores it does not map.
        /// </summary>
        public RelativeValue()
        {
            _elementId1 = _elementId2 = "";
            _value = -1;
        }

        public RelativeValue(string element1Id, string element2Id, double val = -1)
        {
            _elementId1 = element1Id;
            _elementId2 = element2Id;
            _value = val;
        }

        /// <summary>
        /// Only creates the element; the caller must append the returned node to a parent in
        /// xmlDoc.
        /// </summary>
        public XmlElement Write(XmlDocument xmlDoc)
        {
            XmlElement dataNode = xmlDoc.CreateElement(Strings.STR_JM3);
            XmlAttribute attr = xmlDoc.CreateAttribute(Strings.STR_JM4);
            attr.Value = Element1Id; dataNode.Attributes.Append(attr);
            attr = xmlDoc.CreateAttribute(Strings.STR_JM5);
            attr.Value = Element2Id; dataNode.Attributes.Append(attr);
            attr = xmlDoc.CreateAttribute(Strings.STR_JM6);
            attr.Value = _value.ToString(Strings.STR_JM7, CultureInfo.InvariantCulture);
            dataNode.Attributes.Append(attr);

            return dataNode;
        }

        public void Read(XmlElement dataNode)
        {
            _elementId1 = dataNode.GetAttribute(Strings.STR_JM4);
            _elementId2 = dataNode.GetAttribute(Strings.STR_JM5);
            // Values written in a culture-specific format fall back to the current culture.
            string valueText = dataNode.GetAttribute(Strings.STR_JM6);
            if (!double.TryParse(valueText, NumberStyles.Float, CultureInfo.InvariantCulture, out _value))
                _value = Convert.ToDouble(valueText);
        }

        public void ReadAhp(XmlElement dataNode, List<IdUidPair> idUidPairs)
        {
            string element1Id = dataNode.GetAttribute(Strings.STR_JM8);
            string element2Id = dataNode.GetAttribute(Strings.STR_JM9);
            string uiD1 = GetIdBuAhpId(element1Id, idUidPairs);
            string uiD2 = GetIdBuAhpId(element2Id, idUidPairs);
            // Both ids must be found in idUidPairs. The fields are assigned only after this check
            // and the integer parse succeed, so a failure leaves the object unchanged.
            if (uiD1 == null || uiD2 == null)
            {
                throw new Exception(Strings.STR_JM16);
            }
            // Convert.ToInt32 throws on text that is not a whole number, such as "2.5".
            int val = Convert.ToInt32(dataNode.GetAttribute(Strings.STR_JM10));
            double a129Val = Get129ValueFromAhpRelativeValue(val);
            _elementId1 = uiD1;
            _elementId2 = uiD2;
            _value = a129Val;
        }

        public void ReadAhpDirect(XmlElement dataNode, List<IdUidPair> idUidPairs)
        {
            string element1Id = dataNode.GetAttribute(Strings.STR_JM8);
            string element2Id = dataNode.GetAttribute(Strings.STR_JM9);
            string uiD1 = GetIdBuAhpId(element1Id, idUidPairs);
            string uiD2 = GetIdBuAhpId(element2Id, idUidPairs);
            if (uiD1 == null || uiD2 == null)
            {
                throw new Exception(Strings.STR_JM16);
            }
            // Unlike ReadAhp, the attribute is read as a double and stored with no scale
            // conversion.
            double val = NumberConvertor.ToDouble(dataNode.GetAttribute(Strings.STR_JM10));
            _elementId1 = uiD1;
            _elementId2 = uiD2;
            _value = val;
        }

        /// <summary>
        /// Linear search that returns the Id of the first pair whose Uid equals ahpId, or null when
        /// none matches; with duplicate Uids the earliest entry wins.
        /// </summary>
        private string GetIdBuAhpId(string ahpId, List<IdUidPair> idUidPairs)
        {
            foreach (IdUidPair item in idUidPairs)
            {
                if (item.Uid.Equals(ahpId))
                {
                    return item.Id;
                }
            }

            return null;
        }

        /// <summary>
        /// Scores 0 through 9 pass through unchanged. A negative score -k, for k from 2 to 9,
        /// becomes its reciprocal 1/k; for example, -4 gives 0.25 and -3 gives 1/3. A score of -1,
        /// or any score outside -9..9, yields -1.
        /// </summary>
        private static double Get129ValueFromAhpRelativeValue(int val)
        {
            switch (val)
            {
                case 9:
                    return 9;
                case 8:
                    return 8;
                case 7:
                    return 7;
                case 6:
                    return 6;
                case 5:
                    return 5;
                case 4:
                    return 4;
                case 3:
                    return 3;
                case 2:
                    return 2;
                case 1:
                    return 1;
                case 0:
                    return 0;
                case -1:
                    return -1.0;
                case -2:
                    return 0.5;
                case -3:
                    return 1.0 / 3.0;
                case -4:
                    return 0.25;
                case -5:
                    return 0.2;
                case -6:
                    return 1.0 / 6.0;
                case -7:
                    return 1.0 / 7.0;
                case -8:
                    return 0.125;
                case -9:
                    return 1.0 / 9.0;
                default:
                    return -1;
            }
        }
    }
}
