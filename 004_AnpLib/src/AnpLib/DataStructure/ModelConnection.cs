/*
 * Holds one link from SourceElementId to TargetElementId and turns it into a "Connection" XML
 * element or into a copy of itself. Write only creates the element through the given document and
 * returns it, so the caller must append it to a parent node.
 */
using System.Xml;
using System.Runtime.CompilerServices;

namespace AnpLib.DataStructure {
    public partial class ModelConnection {
        public string Id { get; set;}
        public int TypeNumber { get; set;}
        public string Text { get; set;}
        public string SourceElementId { get; set;}
        public string TargetElementId { get; set;}
        
            ///<summary>
            /// Methode um die Connection in ein XML-Element zu schreiben
            ///</summary>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlElement Write(XmlDocument xmlDoc) {
            // The element is created by xmlDoc, so it can only be inserted into that same
            // document.
            XmlElement xmlNewElement = xmlDoc.CreateElement("Connection");
            XmlAttribute xmlNewAttribute = xmlDoc.CreateAttribute("Id");
            xmlNewAttribute.Value = Id;
            xmlNewElement.Attributes.Append(xmlNewAttribute);
            xmlNewAttribute = xmlDoc.CreateAttribute("TypeNumber");
            // The number is stored as text, so 3 becomes "3" and a reader must parse it back to an
            // int.
            xmlNewAttribute.Value = TypeNumber.ToString();
            xmlNewElement.Attributes.Append(xmlNewAttribute);
            xmlNewAttribute = xmlDoc.CreateAttribute("Text");
            xmlNewAttribute.Value = Text;
            xmlNewElement.Attributes.Append(xmlNewAttribute);
            xmlNewAttribute = xmlDoc.CreateAttribute("SourceElementId");
            xmlNewAttribute.Value = SourceElementId;
            xmlNewElement.Attributes.Append(xmlNewAttribute);
            xmlNewAttribute = xmlDoc.CreateAttribute("TargetElementId");
            xmlNewAttribute.Value = TargetElementId;
            xmlNewElement.Attributes.Append(xmlNewAttribute);
            return xmlNewElement;
        }
        
            ///<summary> 
            /// Clone-Methode
            ///</summary>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModelConnection Clone() {
            // Copies Id, TypeNumber, Text and both endpoint Ids; these are strings and an int, so
            // changing the copy afterwards never changes the original.
            ModelConnection newConnection = new ModelConnection();
            newConnection.Id = Id;
            newConnection.TypeNumber = TypeNumber;
            newConnection.Text = Text;
            newConnection.SourceElementId = SourceElementId;
            newConnection.TargetElementId = TargetElementId;
            return newConnection;
        }
    }
}
