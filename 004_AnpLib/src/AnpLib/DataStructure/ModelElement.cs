/*
 * Represents a model node with texts, a sort key, a count and two lists, which can be ordered by
 * SortIndex and written as a standalone "Element" XML string. CompareTo lets List.Sort and similar
 * APIs order elements by ascending SortIndex. ToXmlString writes only the identity and text
 * properties; the sort key, count and both lists are left out of the XML.
 */
using System.Collections.Generic;
using System;
using System.Xml;
using System.Runtime.CompilerServices;

namespace AnpLib.DataStructure {
    public partial class ModelElement: IComparable<ModelElement> {
        public string Id { get; set;}
        public int TypeNumber { get; set;}
        public string MainText { get; set;}
        public string ShortText { get; set;}
        public string Comment { get; set;}
        public int SortIndex { get; set;}
        public System.Collections.Generic.List<AbsorbedSet> AbsorbedElements {
            get;
            set;
        }
        public int InCount { get; set; }          // Anzahl der hereinführenden Connections
        public List<ModelElement>ElementsOfCluster { get; set;}// Liste der Elemente eines Clusters
        
            ///<summary>
            ///  Konstruktor
            ///</summary>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModelElement() {
            // Both lists start empty rather than null, so callers can add to them right away
            // without a null check.
            ElementsOfCluster = new System.Collections.Generic.List<ModelElement>();
            AbsorbedElements = new System.Collections.Generic.List<AbsorbedSet>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(ModelElement other)
        {
            // Returns 1, 0 or -1, so an ascending sort places the lower SortIndex first; for
            // example, 2 compared with 5 gives -1. A null other throws a NullReferenceException.
            if (this.SortIndex > other.SortIndex)
                return 1;
            else
                if (this.SortIndex == other.SortIndex)
                    return 0;
                else
                    return -1;
        }

            ///<summary>
            ///  The element as the text of an "Element" node (Id, TypeNumber, MainText, ShortText, Comment)
            ///</summary>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToXmlString() {
            // This document serves only to create the node; the element is never added to it, and
            // only its OuterXml text is kept.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlNewElement = xmlDoc.CreateElement("Element");
            // OuterXml escapes special characters in attribute values, so a MainText of a<b is
            // written as a&lt;b.
            xmlNewElement.SetAttribute("Id", Id);
            xmlNewElement.SetAttribute("TypeNumber", TypeNumber.ToString());
            xmlNewElement.SetAttribute("MainText", MainText);
            xmlNewElement.SetAttribute("ShortText", ShortText);
            xmlNewElement.SetAttribute("Comment", Comment);
            // Unlike ModelConnection.Write, this returns text rather than a node, so the caller
            // must parse it or embed it as a string.
            return xmlNewElement.OuterXml;
        }
    }
}
