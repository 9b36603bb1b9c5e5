/*
 * Wraps AES-encrypted text in an XML file built from a template, and reads it back. The writers
 * encrypt the input with AesCrypter, load a template made from Helper constants, the header string
 * and the root name, append child elements under the root, and save. Failures while filling or
 * saving are rethrown as plain Exceptions carrying the original message plus a suffix. The reader
 * loads the file, checks the header and an MD5 of the stored ciphertext, and only then decrypts.
 * Both sides must use the same key, iv, root name and header.
 */
using System;
using System.Xml;
using System.Runtime.CompilerServices;
using Common.Exceptions;

namespace Common.Utilities
{
    public class XmlCrypter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EncryptXmlStringAndSave(string xmlString, string fileHeaderString, string rootElementName
                                                      , string key, byte[] iv, string saveFilename, long picSize = -1, string picBase64 = null, bool isGallery = false, bool isUserGallery = false)
        {
            // In gallery mode, one of two Helper suffixes, chosen by isUserGallery, is appended
            // before trimming, so that suffix becomes part of the ciphertext.
            string xmlBase64 = new AesCrypter(key, iv).Encrypt((isGallery ? xmlString + (isUserGallery ? Helper.UWPXAML : Helper.XAML) : xmlString).Trim());
            // The checksum covers the base64 ciphertext, not the plain text, and the reader
            // recomputes it the same way.
            string xmlBase64Md5 = Md5Crypter.MD5OfStringUTF8(xmlBase64);
            string xmlMainString = string.Concat(Helper.XMLMAINBEGIN, rootElementName, Helper.XMLMAINMIDDLE, fileHeaderString, Helper.XMLMAINMIDDLE2, rootElementName, Helper.XMLMAINEND);
            var xml = new XmlDocument();
            // LoadXml sits outside the try, so a template that fails to parse throws without the
            // added suffix.
            xml.LoadXml(xmlMainString);
            try
            {
                // The indexer returns the first child element with this name, or null; if it is
                // null, AppendChild throws and the catch below wraps the error.
                var rootNode = xml[rootElementName];
                {
                    var innerNode = xml.CreateElement(Helper.XMLXAMLBASE64);
                    innerNode.InnerText = xmlBase64Md5;
                    rootNode.AppendChild(innerNode);
                }
                { //文件
                    var innerNode = xml.CreateElement(Helper.XML);
                    innerNode.InnerText = xmlBase64;
                    rootNode.AppendChild(innerNode);
                }
                // A picture needs both a positive size and a non-null string. With the default -1,
                // or a size of 0, no picture element is written.
                if (picSize > 0 && picBase64 != null)
                {
                    var picNode = xml.CreateElement(Helper.XMLPIC);
                    {
                        var innerNode = xml.CreateElement(Helper.XMLPICWIDTH);
                        innerNode.InnerText = picSize.ToString();
                        picNode.AppendChild(innerNode);
                    }
                    { //图片
                        var innerNode = xml.CreateElement(Helper.XMLPICBASE64);
                        innerNode.InnerText = picBase64;
                        picNode.AppendChild(innerNode);
                    }
                    rootNode.AppendChild(picNode);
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
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EncryptXmlStringsAndSave(string versionId, string fileHeaderString, string rootElementName
                                                      , string data, string key, byte[] iv, string saveFilename, long picSize = -1, string picBase64 = null)
        {
            // Unlike EncryptXmlStringAndSave, this writer adds no MD5 element. The ciphertext goes
            // into the Helper.XMLHEIGHT element, and Helper.XMLWIDTH stays empty.
            string xmlBase64 = new AesCrypter(key, iv).Encrypt(data.Trim());
            string xmlMainString = string.Concat(Helper.XMLMAINBEGIN, rootElementName, Helper.XMLMAINMIDDLE, fileHeaderString, Helper.XMLMAINMIDDLE2, rootElementName, Helper.XMLMAINEND);
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xmlMainString);
            try
            {
                var rootNode = xml[rootElementName];
                {
                    var innerNode = xml.CreateElement(Helper.XMLBUILDID);
                    // A null versionId gets a fresh GUID, so every such save carries a distinct
                    // id.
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDecryptedStringFromXml(string filename, string fileHeaderString, string rootElementName, string key, byte[] iv, bool isGallery = false, bool isUserGallery = false)
        {
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.Load(filename);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + " <<XML 文件格式错误>>");
            }
            // If the root or header element is missing, this throws a NullReferenceException
            // rather than one of the wrapped exceptions.
            var xmlHeader = xml[rootElementName][Helper.XMLXAMLHEADER].InnerText.Trim();
            if (!xmlHeader.Equals(fileHeaderString))
                throw new Exception(" <<XML 文件已损坏>>");

            string xmlBase64Md5 = xml[rootElementName][Helper.XMLXAMLBASE64].InnerText.Trim();
            string xmlBase64 = xml[rootElementName][Helper.XML].InnerText.Trim();
            // The check runs before decryption, so an altered ciphertext is rejected before
            // AesCrypter sees it. Equals here is an ordinal, case-sensitive comparison.
            if (!xmlBase64Md5.Equals(Md5Crypter.MD5OfStringUTF8(xmlBase64)))
            {
                throw new Md5VerifyFailedException(" <<文件 Md5 校验失败>>");
            }
            return new AesCrypter(key, iv).Decrypt(xmlBase64);
        }

    }
}
