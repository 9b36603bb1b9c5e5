using System;
using System.IO;
using System.Xml;

namespace Common.Settings
{
    /// <summary>
    /// The program's settings file (Const.ConfigFilePathname): one element per key under the root
    /// "Settings", its text the value, its attributes further values of that key, and its child
    /// nodes lists such as the disabled galleries. Every change is saved at once. A missing file
    /// starts empty and is written, with its folder, on the first change. Given a folder, the
    /// settings are the file SettingsFileName in it.
    /// Used by YaanpSetting, WindowStartWizard, WindowsMessageBoxWithCheckbox, MainView and MainView.6.
    /// </summary>
    public class Settings
    {
        private const string RootElementName = "Settings";
        private const string SettingsFileName = "Settings.xml";

        private readonly string settingFilePathname;
        private readonly XmlDocument xmlDoc;

        public Settings(string filePathname)
        {
            settingFilePathname = Directory.Exists(filePathname) ? Path.Combine(filePathname, SettingsFileName) : filePathname;
            xmlDoc = new XmlDocument();
            if (File.Exists(settingFilePathname))
            {
                xmlDoc.Load(settingFilePathname);
            }
            else
            {
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
                xmlDoc.AppendChild(xmlDoc.CreateElement(RootElementName));
            }
        }

        /// <summary>
        /// The value stored under key, or null when the key is not there.
        /// </summary>
        public object GetValueByKey(string key)
        {
            XmlElement node = GetKeyNode(key);
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// The attribute of the key's element, or null when the key or the attribute is not there.
        /// </summary>
        public object GetValueByKeyAndAttribution(string key, string attribution)
        {
            XmlElement node = GetKeyNode(key);
            if (node == null || !node.HasAttribute(attribution))
                return null;
            return node.GetAttribute(attribution);
        }

        /// <summary>
        /// The value stored under key read as a boolean ("True"/"False"); false when the key is not
        /// there, FormatException for any other text.
        /// </summary>
        public bool GetBool(string key)
        {
            return Convert.ToBoolean((string)GetValueByKey(key));
        }

        public void SetValueByKey(string key, string value)
        {
            GetOrCreateKeyNode(key).InnerText = value;
            Save();
        }

        /// <summary>
        /// The child nodes of the key's element; empty when the key is not there.
        /// </summary>
        public XmlNodeList GetChildNodeOfKeyNode(string key)
        {
            XmlElement node = GetKeyNode(key);
            return node == null ? xmlDoc.CreateElement(RootElementName).ChildNodes : node.ChildNodes;
        }

        /// <summary>
        /// Adds a child element named childName under the key's element, with one attribute for
        /// each name in keys, its value at the same index in values.
        /// </summary>
        public void InsertChildNode(string key, string childName, string[] keys, string[] values)
        {
            XmlElement child = xmlDoc.CreateElement(childName);
            for (int i = 0; i < keys.Length; i++)
            {
                child.SetAttribute(keys[i], values[i]);
            }
            GetOrCreateKeyNode(key).AppendChild(child);
            Save();
        }

        /// <summary>
        /// Removes the children of the key's element whose attribute attributeName equals value.
        /// </summary>
        public void RemoveChildNode(string key, string attributeName, string value)
        {
            XmlElement node = GetKeyNode(key);
            if (node == null)
                return;
            for (int i = node.ChildNodes.Count - 1; i >= 0; i--)
            {
                XmlElement child = node.ChildNodes[i] as XmlElement;
                if (child != null && child.GetAttribute(attributeName) == value)
                    node.RemoveChild(child);
            }
            Save();
        }

        /// <summary>
        /// Removes the key's element with everything under it.
        /// </summary>
        public void RemoveChildNode(string key)
        {
            XmlElement node = GetKeyNode(key);
            if (node == null)
                return;
            node.ParentNode.RemoveChild(node);
            Save();
        }

        private XmlElement GetKeyNode(string key)
        {
            return xmlDoc.DocumentElement[XmlConvert.EncodeLocalName(key)];
        }

        private XmlElement GetOrCreateKeyNode(string key)
        {
            XmlElement node = GetKeyNode(key);
            if (node == null)
            {
                node = xmlDoc.CreateElement(XmlConvert.EncodeLocalName(key));
                xmlDoc.DocumentElement.AppendChild(node);
            }
            return node;
        }

        private void Save()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(settingFilePathname));
            Directory.CreateDirectory(folder);
            xmlDoc.Save(settingFilePathname);
        }
    }
}
