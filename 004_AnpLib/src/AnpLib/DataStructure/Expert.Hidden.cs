using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace AnpLib.DataStructure
{
    // The members of Expert that write and read its JudgementMatrices, whose Write and Read call
    // the hidden-string decoder. This piece stays out of the build (see the notes).
    public partial class Expert
    {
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
            // Only two decimals survive a save, so a raw weight of 1.256 reloads as 1.26.
            attr.Value = this._weightNotNormalized.ToString("F2");
            xmlEltExpert.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("LastModifyDatetime");
            // Written with the current culture's default format; Read parses it back with
            // Convert.ToDateTime.
            attr.Value = this._lastModifyDatetime.ToString();
            xmlEltExpert.Attributes.Append(attr);

            // With no matrices, no child element is written, and Read then sets Matrices back to
            // null.
            XmlElement xmlEltMatrices = _matrices?.Write(xmlDoc);
            if (xmlEltMatrices != null)
            {
                xmlEltExpert.AppendChild(xmlEltMatrices);
            }


            return xmlEltExpert;
        }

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
            try { WeightNotNormalized = Convert.ToDouble(weightNotNormalized); }
            catch (Exception e) { WeightNotNormalized = 0; }

            string lastModifyDatetime = (string)dataNode.GetAttribute("LastModifyDatetime");
            try { LastModifyDatetime = Convert.ToDateTime(lastModifyDatetime); }
            catch (Exception e) { LastModifyDatetime = DateTime.Now; }

            // Matrices are loaded only when there is exactly one child element. Zero or several
            // children leave Matrices null.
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
