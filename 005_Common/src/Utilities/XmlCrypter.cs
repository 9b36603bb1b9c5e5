using System;
using System.Xml;
using System.Runtime.CompilerServices;
using Common.Exceptions;

namespace Common.Utilities
{
    /// <summary>
    /// The overload of EncryptXmlStringsAndSave that the copy in 008_Common lacks; the other
    /// members of this class stand in 008_Common/src/Utilities/XmlCrypter.cs.
    /// </summary>
    public partial class XmlCrypter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EncryptXmlStringsAndSave(string versionId, string fileHeaderString, string rootElementName
                                                      , string data, string key, byte[] iv, string saveFilename, long picSize = -1, string picBase64 = null)
        {
            string xmlBase64 = Md5Crypter.MD5OfStringUTF8(new AesCrypter(key, iv).Encrypt(data.Trim()));
            string xmlMainString = string.Concat(Helper.XMLMAINBEGIN, rootElementName, Helper.XMLMAINMIDDLE, fileHeaderString, Helper.XMLMAINMIDDLE2, rootElementName, Helper.XMLMAINEND);
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xmlMainString);
            try
            {
                var rootNode = xml[rootElementName];
                {
                    var innerNode = xml.CreateElement(Helper.XMLBUILDID);
                    innerNode.InnerText = (versionId == null) ? Guid.NewGuid().ToString() : versionId;
                    rootNode.AppendChild(innerNode);
                }
                {
                    var innerNode = xml.CreateElement(Helper.XMLWIDTH);
                    rootNode.AppendChild(innerNode);
                }
                {
                    var innerNode = xml.CreateElement(Helper.XMLHEIGHT);
                    innerNode.InnerText = xmlBase64;
                    rootNode.AppendChild(innerNode);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + " <<XML 写入错误>>");
            }
            try
            {
                xml.Save(saveFilename);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + " <<XML 文件写入错误>>");
            }
        }
    }
}
