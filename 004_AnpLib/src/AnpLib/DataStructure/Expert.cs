/*
 * Holds one expert's identity, enabled flag, raw and normalized weights, modification time and
 * judgement matrices, and moves them between XML and memory. ReadAhp builds an expert from an
 * alternate element layout. It creates a fresh Id and one JudgementMatrices set from every child
 * element. Write and Read round-trip the class's own "expert" element with a single matrices
 * child. Bad attribute values never throw during parsing; each falls back to a default. Clone
 * gives a copy whose matrices are cloned rather than shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace AnpLib.DataStructure
{
    public partial class Expert
    {
        private string _id;
        public string Id
        {
            get => _id;
            set => _id = value;
        }

        private string _name;
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        private bool _enabled;
        public bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        /// <summary>
        /// Raw weight as entered or read; it is the weight that the constructor, both readers and
        /// Write handle.
        /// </summary>
        private double _weightNotNormalized;
        public double WeightNotNormalized
        {
            get => _weightNotNormalized;
            set => _weightNotNormalized = value;
        }

        /// <summary>
        /// Normalized weight; nothing in this class computes it and Write does not store it, so
        /// after Read it stays 0 until set from outside.
        /// </summary>
        private double _weight;
        public double Weight
        {
            get => _weight;
            set => _weight = value;
        }

        private DateTime _lastModifyDatetime;

        public DateTime LastModifyDatetime
        {
            get => _lastModifyDatetime;
            set => _lastModifyDatetime = value;
        }

        private JudgementMatrix.JudgementMatrices _matrices;
        public JudgementMatrix.JudgementMatrices Matrices
        {
            get => _matrices;
            set => _matrices = value;
        }

        public Expert()
        {
        }

        /// <summary>
        /// The weight argument goes to WeightNotNormalized, not Weight; a new Guid Id and the
        /// current local time are assigned.
        /// </summary>
        public Expert(string name, bool enabled, double weight)
        {
            _id = Guid.NewGuid().ToString();
            _name = name;
            _enabled = enabled;
            _weightNotNormalized = weight;
            _lastModifyDatetime = DateTime.Now;
        }



        /// <summary>
        /// In this layout the "Id" attribute carries the display name, and the expert gets a newly
        /// generated Id, so importing the same element twice yields two distinct ids.
        /// </summary>
        public void ReadAhp(XmlElement dataNode, List<IdUidPair> idUidPairs)
        {
            _id = Guid.NewGuid().ToString();

            string name = dataNode.GetAttribute("Id");
            this._name = name;

            string enabled = dataNode.GetAttribute("enabled");
            // An unparsable enabled value leaves the expert enabled.
            try { _enabled = Convert.ToBoolean(enabled); }
            catch (Exception e) { _enabled = true; }

            string weight = dataNode.GetAttribute("weight");
            try
            {
                _weightNotNormalized = Convert.ToDouble(weight);
                // Negative weights clamp to 0, as do unparsable ones: "-2" and "abc" both give 0.
                if (_weightNotNormalized < 0) _weightNotNormalized = 0;
            }
            catch (Exception e) { _weightNotNormalized = 0; }

            string dateTime = dataNode.GetAttribute("last_modify_datetime");
            try { _lastModifyDatetime = Convert.ToDateTime(dateTime); }
            catch (Exception e) { _lastModifyDatetime = DateTime.Now; }

            if (dataNode.ChildNodes != null)
            {
                JudgementMatrix.JudgementMatrices matrices = new JudgementMatrix.JudgementMatrices();
                matrices.Uuid = Guid.NewGuid().ToString();
                matrices.ControlMatrices = new List<JudgementMatrix.JudgementMatrix>(dataNode.ChildNodes.Count);
                // Each child node is cast to XmlElement and read as one control matrix, with
                // idUidPairs passed on unchanged.
                foreach (XmlElement eltJudgementMatrix in dataNode.ChildNodes)
                {
                    JudgementMatrix.JudgementMatrix judgementMatrix = new JudgementMatrix.JudgementMatrix();
                    judgementMatrix.ReadAhp(eltJudgementMatrix, idUidPairs);
                    matrices.ControlMatrices.Add(judgementMatrix);
                }
                _matrices = matrices;
            }
            else
            {
                _matrices = null;
            }
        }


        /// <summary>
        /// Passing Weight to the constructor only seeds the object; the following lines overwrite
        /// Id, both weights and the timestamp with this expert's values.
        /// </summary>
        public Expert Clone()
        {
            Expert result = new Expert(Name, Enabled, Weight);
            result.Id = this.Id;
            result.Matrices = this.Matrices?.Clone();
            result.LastModifyDatetime = this.LastModifyDatetime;
            result.WeightNotNormalized = this.WeightNotNormalized;
            result.Weight = this.Weight;
            return result;
        }


        public XmlElement Write(XmlDocument xmlDoc)
        {
            XmlElement xmlEltExpert = xmlDoc.CreateElement("expert");

            XmlAttribute attr = xmlDoc.CreateAttribute("Id");
            attr.Value = _id;
            xmlEltExpert.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("Name");
            attr.Value = _name;
            xmlEltExpert.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("Enabled");
            attr.Value = this._enabled.ToString();
            xmlEltExpert.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("WeightNotNormalized");
            // Two decimals, invariant culture: a raw weight of 0.3333 is stored as "0.33", so a
            // Write/Read round trip loses precision.
            attr.Value = this._weightNotNormalized.ToString("F2", CultureInfo.InvariantCulture);
            xmlEltExpert.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("LastModifyDatetime");
            // Formatted in the current culture and parsed back by Read in the current culture, so
            // a file read under another culture may fall back to DateTime.Now.
            attr.Value = this._lastModifyDatetime.ToString();
            xmlEltExpert.Attributes.Append(attr);

            // Without matrices no child element is written, which Read turns back into null
            // Matrices.
            XmlElement xmlEltMatrices = _matrices?.Write(xmlDoc);
            if (xmlEltMatrices != null)
            {
                xmlEltExpert.AppendChild(xmlEltMatrices);
            }


            return xmlEltExpert;
        }

        /// <summary>
        /// Reverses Write: keeps the stored Id instead of generating one, and uses the same
        /// fallbacks as ReadAhp except that negative weights are not clamped.
        /// </summary>
        public void Read(XmlElement dataNode)
        {
            string id = (string)dataNode.GetAttribute("Id");
            Id = id;

            string name = (string)dataNode.GetAttribute("Name");
            Name = name;

            string enabled = (string)dataNode.GetAttribute("Enabled");
            try { Enabled = Convert.ToBoolean(enabled); }
            catch (Exception e) { Enabled = true; }

            string weightNotNormalized = (string)dataNode.GetAttribute("WeightNotNormalized");
            // Weights written in a culture-specific format fall back to the current culture.
            try { WeightNotNormalized = double.TryParse(weightNotNormalized, NumberStyles.Float, CultureInfo.InvariantCulture, out double weight) ? weight : Convert.ToDouble(weightNotNormalized); }
            catch (Exception e) { WeightNotNormalized = 0; }

            string lastModifyDatetime = (string)dataNode.GetAttribute("LastModifyDatetime");
            try { LastModifyDatetime = Convert.ToDateTime(lastModifyDatetime); }
            catch (Exception e) { LastModifyDatetime = DateTime.Now; }

            // Only a single child is read as the matrices element; zero or several children leave
            // Matrices null.
            if (dataNode.ChildNodes != null && dataNode.ChildNodes.Count == 1)
            {
                XmlElement eltMatrices = (XmlElement)dataNode.ChildNodes[0];
                JudgementMatrix.JudgementMatrices matrices = new JudgementMatrix.JudgementMatrices();
                matrices.Read(eltMatrices);
                Matrices = matrices;
            }
            else
            {
                Matrices = null;
            }
        }
    }
}
