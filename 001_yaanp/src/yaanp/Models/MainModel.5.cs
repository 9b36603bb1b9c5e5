using Telerik.Windows.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.Models
{
    public partial class MainModel
    {
        /// <summary>
        /// Builds the model text that AnpLib's ModelParser reads (project, relation "ahpanp", the control layer in
        /// relations, each control criterion's network in relation1) from the drawn diagrams and returns it as
        /// indented text. It returns null if anything inside the try block throws. Shapes are named as the model
        /// names them (MainModel.4 GetNetworkDataByCriterionId): an element's id is its shape's id and its text the
        /// shape's content, a link's id is its own id and its ends are the ids of its shapes, so two elements of the
        /// same text stay two; the kinds are the gallery's type numbers (MainViewModel.72).
        /// </summary>
        public string GenSerialData()
        {
            string returnVal = null;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            // Each network: the criterion id it is written under, and the key its diagram is kept under
            // (MainViewModel.50 keys a criterion's network by the shape's id, the same id).
            List<KeyValuePair<string, string>> deps = new List<KeyValuePair<string, string>>();

            XmlNode xmlNodeApp = xmlDoc.AppendChild(xmlDoc.CreateElement("project"));                //<project>
            xmlNodeApp.AppendChild(xmlDoc.CreateElement("relation")).InnerText = "ahpanp";
            XmlAttribute xmlAttribute;

            try
            {
                // Управляющие узлы
                if (xmlNodeApp != null)
                {
                    XmlElement xmlElementProps = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "relations", null);    //<relations>
                    XmlElement xmlElementUnits = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "relation0", null);      //<relation0>

                    // Эл-ты
                    foreach (IShape shape in this.DiagramControlLayer.Shapes)
                    {
                        RadDiagramItem item = shape as RadDiagramItem;
                        if (item != null)
                        {
                            if (item.TypeNumber == AnpLib.NodeType.AnpCtrlGoal || item.TypeNumber == AnpLib.NodeType.AnpCtrlCriterion)
                            {
                                XmlElement xmlElementUnit = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "unit", null);  // <unit>
                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "id", null);            // id
                                xmlAttribute.Value = item.Id;
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "typenumber", null);       // typenumber
                                xmlAttribute.Value = item.TypeNumber.ToString(CultureInfo.InvariantCulture);
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "text", null);      // text
                                // A null content becomes an empty attribute, so every unit always
                                // carries text.
                                if (item.Content != null)
                                {
                                    xmlAttribute.Value = item.Content.ToString();
                                }
                                else
                                {
                                    xmlAttribute.Value = "";
                                }
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "shorttext", null);      // shorttext
                                xmlAttribute.Value = (item.Content ?? "").ToString();
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "comment", null);      // comment
                                xmlAttribute.Value = (item.Note ?? "").ToString();
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "sortindex", null);      // sortindex
                                xmlAttribute.Value = item.SortIndex.ToString(CultureInfo.InvariantCulture);
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlElementUnits.AppendChild(xmlElementUnit);

                                if (item.TypeNumber == AnpLib.NodeType.AnpCtrlCriterion)
                                {
                                    // Only control criteria become networks, written under the
                                    // criterion's id and loaded by the same id, its network's key.
                                    deps.Add(new KeyValuePair<string, string>(item.Id, item.Id));
                                }
                            }
                        }
                    }

                    xmlElementProps.AppendChild(xmlElementUnits);                 //</relation0>

                    XmlElement xmlElementConns = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "connection", null);              //<connection>
                    // Связи
                    foreach (IConnection con in this.DiagramControlLayer.Connections)
                    {
                        RadDiagramConnection connection = con as RadDiagramConnection;
                        if (connection == null)
                            continue;
                        // Connections with a missing end, or an end that is not a RadDiagramShape,
                        // are skipped before any cast.
                        if (!(connection.Source is RadDiagramShape))
                            continue;
                        if (!(connection.Target is RadDiagramShape))
                            continue;
                        RadDiagramShape shape1 = (RadDiagramShape)connection.Source;
                        RadDiagramShape shape2 = (RadDiagramShape)connection.Target;

                        // Control-layer links are kept only when both ends are goal or criterion
                        // shapes, the same kinds written as units above. Links touching any other
                        // shape are dropped, so every source and target refers to a listed unit.
                        if (shape1.TypeNumber != AnpLib.NodeType.AnpCtrlGoal && shape1.TypeNumber != AnpLib.NodeType.AnpCtrlCriterion)
                            continue;
                        if (shape2.TypeNumber != AnpLib.NodeType.AnpCtrlGoal && shape2.TypeNumber != AnpLib.NodeType.AnpCtrlCriterion)
                            continue;

                        XmlElement xmlElementConn = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "conn", null); //<conn></conn>
                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "id", null); // id
                        xmlAttribute.Value = connection.Id;
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "typenumber", null); // typenumber
                        xmlAttribute.Value = connection.GetItemType().ToString(CultureInfo.InvariantCulture);
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "text", null); // text
                        if (connection.Note != null)
                            xmlAttribute.Value = connection.Note.ToString();
                        else
                            xmlAttribute.Value = "";
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "source", null); // source
                        xmlAttribute.Value = shape1.Id;
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "target", null); // target
                        xmlAttribute.Value = shape2.Id;
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlElementConns.AppendChild(xmlElementConn);
                    }

                    xmlElementProps.AppendChild(xmlElementConns);                 //</connection>
                    // The control layer is attached before the networks, so in the output it
                    // always comes first, followed by the networks in discovery order.
                    xmlNodeApp.AppendChild(xmlElementProps);                 //</relations>

                    XmlElement xmlElementDeps = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "relation1", null);              //<relation1>

                    // With no control criteria, the one network is the model's own (MainModel.New),
                    // which the parser reads under the goal's reserved criterion id.
                    bool goalNetwork = deps.Count == 0;
                    if (goalNetwork)
                    {
                        deps.Add(new KeyValuePair<string, string>(AnpLib.Algorithm.ConstParam.TOP_LAST_CLUSTER_NODE_ID, Const.MainADiagramName));
                    }

                    foreach (var criterion in deps)
                    {
                        string dep = criterion.Value;
                        XmlElement xmlElementDep = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "network", null);  //<network>
                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "criterion", null);            // criterion

                        xmlAttribute.Value = criterion.Key;

                        xmlElementDep.Attributes.Append(xmlAttribute);

                        // While DiagramMain is tagged, the current network is saved before each
                        // dependency is handled. If the save throws, the dependency is skipped and
                        // gets no network element, though it stays in the deps list.
                        if (this.DiagramMain.Tag != null)
                        {
                            try
                            {
                                this.SaveNetwork();
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }

                        // A dependency equal to DiagramMain.Tag is not reloaded; its shapes are
                        // read from DiagramMain as it stands, and so is the model's own network
                        // while no criterion's network is shown. Any other name is loaded first, and
                        // what is read below is DiagramMain after that load.
                        if (this.DiagramMain.Tag == null ? !goalNetwork : !dep.Equals(this.DiagramMain.Tag.ToString()))
                        {
                            try
                            {
                                LoadNetwork(dep);
                            }
                            catch (Exception)
                            {
                                // If loading fails, the dependency is dropped from the output. A
                                // failed load never yields an empty network element.
                                continue;
                            }
                        }

                        // This variable holds the clusters first and is then reused for the links below, so
                        // each network gets exactly one relationset element followed by one connection element.
                        XmlElement xmlElementn = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "relationset", null);  //<relationset>

                        foreach (IShape shape in this.DiagramMain.Shapes)
                        {
                            if (shape is RadDiagramItem)
                            {
                                RadDiagramItem item = (RadDiagramItem)shape;
                                // Network units are the clusters, the container shapes, unlike the
                                // goal and criteria of the control layer.
                                if (item is RadDiagramContainerShape)
                                {
                                    XmlElement xmlElementUnit = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "unit", null);  // <unit>
                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "id", null);            // id
                                    xmlAttribute.Value = item.Id;
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "typenumber", null);       // typenumber
                                    xmlAttribute.Value = item.TypeNumber.ToString(CultureInfo.InvariantCulture);
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "text", null);      // text
                                    if (item.Content != null)
                                    {
                                        xmlAttribute.Value = item.Content.ToString();
                                    }
                                    else
                                    {
                                        xmlAttribute.Value = "";
                                    }
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "shorttext", null);      // shorttext
                                    xmlAttribute.Value = (item.Content ?? "").ToString();
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "comment", null);      // comment
                                    xmlAttribute.Value = (item.Note ?? "").ToString();
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "sortindex", null);      // sortindex
                                    xmlAttribute.Value = item.SortIndex.ToString(CultureInfo.InvariantCulture);
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    // The cluster's nodes are the shapes it holds.
                                    if (item is RadDiagramContainerShape)
                                    {
                                        foreach (var it in ((RadDiagramContainerShape)item).Items)
                                        {
                                            if (it is RadDiagramItem)
                                            {
                                                RadDiagramItem ritem = (RadDiagramItem)it;
                                                // Only shapes become item elements. Other children of
                                                // a container, such as nested containers, are left out.
                                                if (!(ritem is RadDiagramShape))
                                                    continue;

                                                XmlElement xmlElementItem = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "item", null);  // <item>
                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "id", null);      // id
                                                xmlAttribute.Value = ritem.Id;
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "typenumber", null);      // typenumber
                                                xmlAttribute.Value = ritem.TypeNumber.ToString(CultureInfo.InvariantCulture);
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "text", null);      // text
                                                if (ritem.Content != null)
                                                {
                                                    xmlAttribute.Value = ritem.Content.ToString();
                                                }
                                                else
                                                {
                                                    xmlAttribute.Value = "";
                                                }
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "shorttext", null);      // shorttext
                                                xmlAttribute.Value = (ritem.Content ?? "").ToString();
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "comment", null);      // comment
                                                xmlAttribute.Value = (ritem.Note ?? "").ToString();
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "sortindex", null);      // sortindex
                                                xmlAttribute.Value = ritem.SortIndex.ToString(CultureInfo.InvariantCulture);
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlElementUnit.AppendChild(xmlElementItem);
                                            }
                                        }
                                    }

                                    xmlElementn.AppendChild(xmlElementUnit);
                                }
                            }
                        }

                        xmlElementDep.AppendChild(xmlElementn);               //</relationset>

                        xmlElementn = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "connection", null);  //<connection>

                        foreach (IConnection con in this.DiagramMain.Connections)
                        {
                            RadDiagramConnection connection = con as RadDiagramConnection;
                            if (connection == null)
                                continue;
                            if (!(connection.Source is RadDiagramShape))
                                continue;
                            if (!(connection.Target is RadDiagramShape))
                                continue;
                            RadDiagramShape shape1 = (RadDiagramShape)connection.Source;
                            RadDiagramShape shape2 = (RadDiagramShape)connection.Target;

                            // In a network, links between shapes are written: the kinds written
                            // as nested items, not the cluster containers.

                            XmlElement xmlElementConn = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "conn", null); //<conn></conn>
                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "id", null); // id
                            xmlAttribute.Value = connection.Id;
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "typenumber", null); // typenumber
                            xmlAttribute.Value = connection.GetItemType().ToString(CultureInfo.InvariantCulture);
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "text", null); // text
                            if (connection.Note != null)
                                xmlAttribute.Value = connection.Note.ToString();
                            else
                                xmlAttribute.Value = "";
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "source", null); // source
                            xmlAttribute.Value = shape1.Id;
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "target", null); // target
                            xmlAttribute.Value = shape2.Id;
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlElementn.AppendChild(xmlElementConn);
                        }
                        xmlElementDep.AppendChild(xmlElementn);           //</connection>

                        xmlElementDeps.AppendChild(xmlElementDep);
                    }
                    xmlNodeApp.AppendChild(xmlElementDeps);                 //</relation1>


                    MemoryStream memStream = new MemoryStream();
                    XmlTextWriter xmlWriter = new XmlTextWriter(memStream, Encoding.Unicode);
                    xmlWriter.Formatting = System.Xml.Formatting.Indented;

                    xmlDoc.WriteContentTo(xmlWriter);
                    xmlWriter.Flush();

                    var sr = new StreamReader(memStream, Encoding.Unicode);
                    // Rewinding is required because flushing the writer leaves the stream at its
                    // end. Without it, ReadToEnd would return an empty string. Encoding.Unicode
                    // writes a byte order mark, which the reader with the same encoding consumes.
                    memStream.Seek(0, SeekOrigin.Begin);

                    returnVal = sr.ReadToEnd();

                    sr.Close();
                    memStream.Close();
                }
            }
            catch (Exception)
            {
                // Any failure while building or writing the document yields null rather than
                // partial XML. The elements already appended stay in the local document only.
                returnVal = null;
            }

            return returnVal;
        }

    }
}
