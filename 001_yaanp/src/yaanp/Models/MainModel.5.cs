using Telerik.Windows.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
        /// Builds the XML from the template loaded below and returns it as indented text. It
        /// returns null if anything inside the try block throws or if the template has no top-level
        /// app element. Failures in loading the template happen before the try block, so they reach
        /// the caller.
        /// </summary>
        public string GenSerialData()
        {
            string returnVal = null;
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // template.
            xmlDoc.XmlResolver = null;
            String xmlFileName = "с:\\pak\\sg.xml";

            List<string> deps = new List<string>();

            // Loading sits outside the try block, so a missing or malformed template throws to the
            // caller instead of returning null.
            xmlDoc.Load(xmlFileName);
            // If the template's root is not app, nothing is added and the method returns null.
            XmlNode xmlNodeApp = xmlDoc.SelectSingleNode("app");                //<app>
            XmlAttribute xmlAttribute;

            try
            {
                // Управляющие узлы
                if (xmlNodeApp != null)
                {
                    XmlElement xmlElementProps = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "props", null);    //<props>
                    XmlElement xmlElementUnits = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "units", null);      //<units>

                    // Эл-ты
                    foreach (IShape shape in this.DiagramControlLayer.Shapes)
                    {
                        RadDiagramItem item = shape as RadDiagramItem;
                        if (item != null)
                        {
                            if (item.Type == ShapeType.Ellipse || item.Type == ShapeType.Database)
                            {
                                XmlElement xmlElementUnit = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "unit", null);  // <unit>
                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "uid", null);            // uid
                                xmlAttribute.Value = item.UID.ToString();
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "type", null);       // type
                                // Type is stored as the integer value of ShapeType, so reordering
                                // that enum changes the meaning of saved output.
                                xmlAttribute.Value = ((int)item.Type).ToString();
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "text", null);      // text
                                // A null Note becomes an empty attribute, so every unit always
                                // carries text.
                                if (item.Note != null)
                                {
                                    xmlAttribute.Value = item.Note.ToString();
                                }
                                else
                                {
                                    xmlAttribute.Value = "";
                                }
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "srcfile", null);      // srcfile
                                xmlAttribute.Value = item.SourceFile;
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "srcform", null);      // srcform
                                xmlAttribute.Value = item.SourceForm;
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "widh", null);      // width
                                // Width is formatted with the current culture, so the decimal
                                // separator depends on the machine's settings.
                                xmlAttribute.Value = item.Width.ToString();
                                xmlElementUnit.Attributes.Append(xmlAttribute);

                                xmlElementUnits.AppendChild(xmlElementUnit);

                                if (item.Type == ShapeType.Database)
                                {
                                    // Only Database shapes become dependencies. They are named by
                                    // UID text, and that text is what LoadNetwork and the Tag
                                    // comparison receive.
                                    deps.Add(item.UID.ToString());
                                }
                            }
                        }
                    }

                    xmlElementProps.AppendChild(xmlElementUnits);                 //</units>

                    XmlElement xmlElementConns = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "conns", null);              //<conns>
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

                        // Main-diagram links are kept only when both ends are Ellipse or Database
                        // shapes, the same kinds written as units above. Links touching any other
                        // shape are dropped, so every iuid and itid refers to a listed unit.
                        if (shape1.Type != ShapeType.Ellipse && shape1.Type != ShapeType.Database)
                            continue;
                        if (shape2.Type != ShapeType.Ellipse && shape2.Type != ShapeType.Database)
                            continue;

                        XmlElement xmlElementConn = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "conn", null); //<conn></conn>
                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "uid", null); // uid
                        xmlAttribute.Value = connection.UID.ToString();
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "type", null); // type
                        xmlAttribute.Value = ((int)connection.Type).ToString();
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "note", null); // note
                        if (connection.Note != null)
                            xmlAttribute.Value = connection.Note.ToString();
                        else
                            xmlAttribute.Value = "";
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "iuid", null); // iuid
                        xmlAttribute.Value = shape1.UID.ToString();
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "itid", null); // itid
                        xmlAttribute.Value = shape2.UID.ToString();
                        xmlElementConn.Attributes.Append(xmlAttribute);

                        xmlElementConns.AppendChild(xmlElementConn);
                    }

                    xmlElementProps.AppendChild(xmlElementConns);                 //</conns>
                    // Props is attached before deps, so in the output the main diagram always
                    // comes first, followed by the dependencies in discovery order.
                    xmlNodeApp.AppendChild(xmlElementProps);                 //</props>

                    XmlElement xmlElementDeps = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "deps", null);              //<deps>

                    // With no Database shapes on the main diagram, one default dependency from the
                    // resources is processed. So deps always has at least one entry.
                    if (deps.Count == 0)
                    {
                        deps.Add(Properties.Resources.def_sys);
                    }

                    foreach (string dep in deps)
                    {
                        XmlElement xmlElementDep = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "dep", null);  //<dep>
                        xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "name", null);            // name

                        xmlAttribute.Value = dep;

                        xmlElementDep.Attributes.Append(xmlAttribute);

                        // While DiagramMain is tagged, the current network is saved before each
                        // dependency is handled. If the save throws, the dependency is skipped and
                        // gets no dep element, though it stays in the deps list.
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
                        // read from DiagramMain as it stands. Any other name is loaded first, and
                        // what is read below is DiagramMain after that load.
                        if (this.DiagramMain.Tag == null || !dep.Equals(this.DiagramMain.Tag.ToString()))
                        {
                            try
                            {
                                LoadNetwork(dep);
                            }
                            catch (Exception)
                            {
                                // If loading fails, the dependency is dropped from the output. A
                                // failed load never yields an empty dep element.
                                continue;
                            }
                        }

                        // This variable holds units first and is then reused for conns below, so
                        // each dep gets exactly one units element followed by one conns element.
                        XmlElement xmlElementn = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "units", null);  //<units>

                        foreach (IShape shape in this.DiagramMain.Shapes)
                        {
                            if (shape is RadDiagramItem)
                            {
                                RadDiagramItem item = (RadDiagramItem)shape;
                                // Dependency units are Container and MultipleLines shapes, unlike
                                // Ellipse and Database on the main diagram.
                                if (item.Type == ShapeType.Container || item.Type == ShapeType.MultipleLines)
                                {
                                    XmlElement xmlElementUnit = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "unit", null);  // <unit>
                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "uid", null);            // uid
                                    xmlAttribute.Value = item.UID.ToString();
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "type", null);       // type
                                    xmlAttribute.Value = ((int)item.Type).ToString();
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "text", null);      // text
                                    if (item.Note != null)
                                    {
                                        xmlAttribute.Value = item.Note.ToString();
                                    }
                                    else
                                    {
                                        xmlAttribute.Value = "";
                                    }
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "srcfile", null);      // srcfile
                                    xmlAttribute.Value = item.SourceFile;
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "srcform", null);      // srcform
                                    xmlAttribute.Value = item.SourceForm;
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "widh", null);      // width
                                    xmlAttribute.Value = item.Width.ToString();
                                    xmlElementUnit.Attributes.Append(xmlAttribute);

                                    // Only container shapes can carry nested items. MultipleLines
                                    // units are written without children.
                                    if (item is RadDiagramContainerShape)
                                    {
                                        foreach (var it in ((RadDiagramContainerShape)item).Items)
                                        {
                                            if (it is RadDiagramItem)
                                            {
                                                RadDiagramItem ritem = (RadDiagramItem)it;
                                                // Only Rectangle and Diamond children become item
                                                // elements. Other children of a container are left
                                                // out.
                                                if (ritem.Type != ShapeType.Rectangle && ritem.Type != ShapeType.Diamond)
                                                    continue;

                                                XmlElement xmlElementItem = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "item", null);  // <item>
                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "uid", null);      // uid
                                                xmlAttribute.Value = ritem.UID.ToString();
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "type", null);      // type
                                                xmlAttribute.Value = ((int)ritem.Type).ToString();
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "text", null);      // text
                                                if (ritem.Note != null)
                                                {
                                                    xmlAttribute.Value = ritem.Note.ToString();
                                                }
                                                else
                                                {
                                                    xmlAttribute.Value = "";
                                                }
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "srcfile", null);      // srcfile
                                                xmlAttribute.Value = ritem.SourceFile;
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "srcform", null);      // srcform
                                                xmlAttribute.Value = ritem.SourceForm;
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "widh", null);      // width
                                                xmlAttribute.Value = ritem.Width.ToString();
                                                xmlElementItem.Attributes.Append(xmlAttribute);

                                                xmlElementUnit.AppendChild(xmlElementItem);
                                            }
                                        }
                                    }

                                    xmlElementn.AppendChild(xmlElementUnit);
                                }
                            }
                        }

                        xmlElementDep.AppendChild(xmlElementn);               //</units>

                        xmlElementn = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "conns", null);  //<conns>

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

                            // In a dependency, only links whose two ends are Rectangle or Diamond
                            // shapes are written. These are the kinds written as nested items, not
                            // the Container or MultipleLines units.
                            if (shape1.Type != ShapeType.Rectangle && shape1.Type != ShapeType.Diamond)
                                continue;
                            if (shape2.Type != ShapeType.Rectangle && shape2.Type != ShapeType.Diamond)
                                continue;

                            XmlElement xmlElementConn = (XmlElement)xmlDoc.CreateNode(XmlNodeType.Element, "conn", null); //<conn></conn>
                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "uid", null); // uid
                            xmlAttribute.Value = connection.UID.ToString();
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "type", null); // type
                            xmlAttribute.Value = ((int)connection.Type).ToString();
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "note", null); // note
                            if (connection.Note != null)
                                xmlAttribute.Value = connection.Note.ToString();
                            else
                                xmlAttribute.Value = "";
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "iuid", null); // iuid
                            xmlAttribute.Value = shape1.UID.ToString();
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlAttribute = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, "itid", null); // itid
                            xmlAttribute.Value = shape2.UID.ToString();
                            xmlElementConn.Attributes.Append(xmlAttribute);

                            xmlElementn.AppendChild(xmlElementConn);
                        }
                        xmlElementDep.AppendChild(xmlElementn);           //</conns>

                        xmlElementDeps.AppendChild(xmlElementDep);
                    }
                    xmlNodeApp.AppendChild(xmlElementDeps);                 //</deps>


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
