/*
 * Writes application data to an XML file whose main payload is AES-encrypted and carries an MD5
 * digest of its ciphertext, and reads such files back. The methods form two save/load pairs:
 * EncryptXmlStringAndSave with GetDecryptedStringFromXml handles one encrypted string with an
 * optional gallery marker, and EncryptXmlStringsAndSave with GetDecryptedStringsFromXml adds a
 * version id, a model type, separately encrypted network diagrams and unencrypted scale, formula,
 * alternative and expert sections. Each save builds a root element from Program string constants,
 * appends children in a fixed order and writes the file. Each load checks the root's file-type
 * attribute against fileHeaderString, compares digests before decrypting, and rebuilds the
 * objects. A reader needs the key, iv, header string and root name the writer used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using Common.Anp;
using AnpLib.Exceptions;
using AnpLib.JudgementMatrix;
using AnpLib.Utilities;
using Common.Exceptions;

namespace Common.Utilities
{
    /// <summary>
    /// Stateless helper: every member is static and each call builds its own AesCrypter and
    /// XmlDocument, so calls share no data.
    /// </summary>
    public class XmlCrypter
    {

        #region 保存加密文件

        /// <summary>
        /// 保存加密文件
        /// </summary>
        /// <param name="xmlString">xml字符串</param>
        /// <param name="fileHeaderString">文件头字符串</param>
        /// <param name="rootElementName">在SaveFileProcessor类中的枚举ProcessFileType转换为字符型后的字符串，即为文件类型字符串,默认值是空字符串（注：该枚举类型在2.7.3beta30时更名为RootItemElementName）</param>
        /// <param name="key">256位(32byte)密钥</param>
        /// <param name="iv">128位(16byte)偏移量</param>
        /// <param name="saveFilename">保存文件的文件名</param>
        /// <param name="picSize">图片的大小</param>
        /// <param name="picBase64">图片的编码后字符串</param>
        /// <param name="isGallery">是否是范例库中的文件</param>
        /// <param name="isUserGallery">是否是用户自定义的范例库中的文件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EncryptXmlStringAndSave(string xmlString, string fileHeaderString, string rootElementName,
            string key, byte[] iv, string saveFilename,
            long picSize = -1, string picBase64 = null, bool isGallery = false, bool isUserGallery = false)
        {
            //创建包含加密字串的XML文件
            string encryptString;
            // The same key and iv must be passed to GetDecryptedStringFromXml to decrypt the
            // payload again.
            var aesCrypter = new AesCrypter(key, iv);//创建加密器
            //加上是否为范例文件的标识符
            string galleryFlag = Program.DecisionMatrixGalleryFileFlag;
            // The program flag is the default and the user flag replaces it. Either is used only
            // when isGallery is true, so isUserGallery alone changes nothing in the file.
            if (isUserGallery)
                galleryFlag = Program.UserDecisionMatrixGalleryFileFlag;

            string dataString;
            // Example: with isGallery and isUserGallery both true, the text encrypted is xmlString
            // followed by UserDecisionMatrixGalleryFileFlag. The reader strips the last three
            // characters as this flag.
            if (isGallery)
                dataString = xmlString + galleryFlag;
            else
                dataString = xmlString;
            // Trim runs on the combined string, so leading whitespace of xmlString is lost, and so
            // is trailing whitespace when no flag is appended.
            encryptString = aesCrypter.Encrypt(dataString.Trim());
            // The digest covers the ciphertext string, not the plain text. The reader can
            // therefore check it before decrypting, with no key involved.
            string md5String = Md5Crypter.MD5OfStringUTF8(encryptString);
            // Builds the root element named rootElementName, carrying the file-type attribute set
            // to fileHeaderString and a second attribute repeating the root name, then closes it
            // with the root name. LoadXml throws if the pieces do not make well-formed XML.
            string encryptXmlString = Program.XmlFileHeadString + "<" + rootElementName + " " + Program.FileTypeName + "=\"" + fileHeaderString + "\" " + Program.ElementName + "=\"" + rootElementName + "\">" + Program.XmlFileEndString + rootElementName + ">";
            XmlDocument containEncryptXmlDocument = new XmlDocument();
            containEncryptXmlDocument.LoadXml(encryptXmlString);
            try
            {
                XmlElement element;
                // Looks up the root by name. The reader relies on finding its children directly
                // under this element.
                XmlNode encryptNode = containEncryptXmlDocument[rootElementName];

                //添加Md5结点
                element = containEncryptXmlDocument.CreateElement(Program.Md5AttributeName);
                element.InnerText = md5String;
                encryptNode.AppendChild(element);

                element = containEncryptXmlDocument.CreateElement(Program.EncryptTextElementName);
                element.InnerText = encryptString;
                encryptNode.AppendChild(element);

                // The picture is written only when both a positive size and a Base64 string are
                // given. The default picSize of -1 leaves it out. The picture is stored in the
                // clear and is not covered by the digest.
                if (picSize > 0 && picBase64 != null)
                {
                    XmlElement imgElement = containEncryptXmlDocument.CreateElement(Program.PictureElementName);
                    element = containEncryptXmlDocument.CreateElement(Program.ImageSizeElementName);
                    element.InnerText = picSize.ToString();
                    imgElement.AppendChild(element);
                    element = containEncryptXmlDocument.CreateElement(Program.BitmapElementName);
                    element.InnerText = picBase64;
                    imgElement.AppendChild(element);
                    encryptNode.AppendChild(imgElement);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the tree is rethrown as a plain Exception. Callers
                // get only the original message with ProgrammersIdString appended, not the
                // original exception type.
                throw new Exception(ex.Message + Program.ProgrammersIdString);
            }
            try
            {
                containEncryptXmlDocument.Save(saveFilename);
            }
            catch (Exception ex)
            {
                // Write failures are reported by appending CantAccessFileString to the original
                // message.
                throw new Exception(ex.Message + Program.CantAccessFileString);
            }
        }

        #endregion

        #region 保存加密文件的客户端方法
        /// <summary>
        /// 保存加密文件的客户端方法
        /// </summary>
        /// <param name="versionId">程序版本Id</param>
        /// <param name="modelType">在被保存的文档中包含的模型类型</param>
        /// <param name="xmlString">Xml字符串</param>
        /// <param name="networks">各个网络图的数据</param>
        /// <param name="experts">评估专家集</param>
        /// <param name="pairwiseScale">标度方法的定义</param>
        /// <param name="formula">用于归一化计算各个准则的权重值的ctrlFormula</param>
        /// <param name="alternatives">各个网络图中的方案集的标识</param>
        /// <param name="fileHeaderString">文件头字符串</param>
        /// <param name="rootElementName">在SaveFileProcessor类中的枚举ProcessFileType转换为字符型后的字符串，即为文件类型字符串,默认值是空字符串（注：该枚举类型在2.7.3beta30时更名为RootItemElementName）</param>
        /// <param name="key">256位(32byte)密钥</param>
        /// <param name="iv">128位(16byte)偏移量</param>
        /// <param name="saveFilename">保存文件的文件名</param>
        /// <param name="picSize">图片的大小</param>
        /// <param name="picBase64">图片的编码后字符串</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EncryptXmlStringsAndSave(string versionId, ProjectType modelType, string xmlString,
            List<AnpNetworkDiagram> networks, List<Expert> experts, PairwiseScale pairwiseScale,
            CtrlCriteriaIntegerFormula formula, List<AlternativeCluster> alternatives,
            string fileHeaderString, string rootElementName, string key, byte[] iv, string saveFilename,
            long picSize = -1, string picBase64 = null)
        {
            // This one crypter encrypts both the main text and every network diagram below, so all
            // of them share the same key and iv.
            var aesCrypter = new AesCrypter(key, iv);//创建加密器
            string dataText = xmlString;
            // Only the main text is trimmed before encryption. Network data below is encrypted as
            // given.
            string encryptedText = aesCrypter.Encrypt(dataText.Trim());
            string md5Text = AnpLib.Utilities.Md5Crypter.MD5OfStringUTF8(encryptedText);
            string encryptXmlString = Program.XmlFileHeadString + "<" + rootElementName + " " + Program.FileTypeName + "=\"" + fileHeaderString + "\" " + Program.ElementName + "=\"" + rootElementName + "\">" + Program.XmlFileEndString + rootElementName + ">";
            XmlDocument containEncryptXmlDocument = new XmlDocument();
            containEncryptXmlDocument.LoadXml(encryptXmlString);
            try
            {
                // root and encryptNode refer to the same element. Children appended through either
                // name end up in one sequence: version, model type, digest, main text, networks,
                // scale, formula, alternatives, experts, picture.
                var root = containEncryptXmlDocument[rootElementName];
                var encryptNode = containEncryptXmlDocument[rootElementName];
                XmlElement element;
                //添加程序版本Id
                string versionText = versionId ?? Guid.NewGuid().ToString();
                element = containEncryptXmlDocument.CreateElement(Program.VersionElementName);
                element.InnerText = versionText;
                encryptNode.AppendChild(element);
                //添加模型类型
                element = containEncryptXmlDocument.CreateElement(Program.ModelTypeElementName);
                // The "D" format writes the enum's numeric value rather than its name. The reader
                // turns it back into the enum with Enum.TryParse.
                element.InnerText = modelType.ToString("D");
                encryptNode.AppendChild(element);
                //添加Md5结点
                element = containEncryptXmlDocument.CreateElement(Program.Md5ElementName);
                element.InnerText = md5Text;
                encryptNode.AppendChild(element);
                //添加加密了的全部数据
                element = containEncryptXmlDocument.CreateElement(Program.EncryptTextElementName);
                element.InnerText = encryptedText;
                encryptNode.AppendChild(element);
                //添加网络图
                element = containEncryptXmlDocument.CreateElement(Program.NetworksElementName);

                if (modelType != ProjectType.AHPNetwork)
                {
                    foreach (var networkDiagram in networks)
                    {
                        XmlElement networkElement = containEncryptXmlDocument.CreateElement(Program.NetworkElementName);
                        // Each diagram is encrypted on its own and gets its own digest attribute.
                        // A damaged diagram therefore fails its own check on load, separately from
                        // the main text.
                        string dataEncryptedString = aesCrypter.Encrypt(networkDiagram.DiagramData);
                        string md5String = AnpLib.Utilities.Md5Crypter.MD5OfStringUTF8(dataEncryptedString);
                        XmlAttribute atrElement = containEncryptXmlDocument.CreateAttribute(Program.CriterionIdAttributeName);
                        atrElement.Value = networkDiagram.CriterionId;
                        networkElement.Attributes.Append(atrElement);
                        atrElement = containEncryptXmlDocument.CreateAttribute(Program.Md5AttributeName);
                        atrElement.Value = md5String;
                        networkElement.Attributes.Append(atrElement);
                        networkElement.InnerText = dataEncryptedString;
                        element.AppendChild(networkElement);
                    }
                }
                encryptNode.AppendChild(element);
                //添加标度方法Element
                var scaleElement = containEncryptXmlDocument.CreateElement(Program.PairwiseScaleElementName);
                // A missing scale is saved as a new Absolute scale, so the file always has a scale
                // element. The reader reads it without a null check.
                if (pairwiseScale == null)
                {
                    pairwiseScale = new PairwiseScale(ScaleType.Absolute);
                }
                XmlAttribute atr = containEncryptXmlDocument.CreateAttribute(Program.PairwiseScaleName);
                atr.Value = pairwiseScale.ScaleName;
                scaleElement.Attributes.Append(atr);
                // The bool is written with ToString, giving "True" or "False". The reader parses
                // it back with Convert.ToBoolean.
                atr = containEncryptXmlDocument.CreateAttribute(Program.IsGradschelReciprocalName);
                atr.Value = pairwiseScale.IsReciprocal.ToString();
                scaleElement.Attributes.Append(atr);
                atr = containEncryptXmlDocument.CreateAttribute(Program.EqualScaleStringName);
                atr.Value = pairwiseScale.EqualScaleString;
                scaleElement.Attributes.Append(atr);
                atr = containEncryptXmlDocument.CreateAttribute(Program.ScalesValueStringName);
                atr.Value = pairwiseScale.ScalesValueString;
                scaleElement.Attributes.Append(atr);
                atr = containEncryptXmlDocument.CreateAttribute(Program.ScaleTypeName);
                string scaleTypeText;
                // Absolute, Ratings, Exponential and Balanced map to Program strings. Any other
                // scale type is written under its enum name, which the reader's Enum.TryParse
                // branch recognises.
                switch (pairwiseScale.TypeOfScale)
                {
                    case ScaleType.Absolute:
                        scaleTypeText = Program.AbsoluteScaleTypeString;
                        break;
                    case ScaleType.Ratings:
                        scaleTypeText = Program.RatingsScaleTypeString;
                        break;
                    case ScaleType.Exponential:
                        scaleTypeText = Program.ExponentialScaleTypeString;
                        break;
                    case ScaleType.Balanced:
                        scaleTypeText = Program.BalancedScaleTypeString;
                        break;
                    default:
                        scaleTypeText = pairwiseScale.TypeOfScale.ToString();
                        break;
                }
                atr.Value = scaleTypeText;
                scaleElement.Attributes.Append(atr);
                root.AppendChild(scaleElement);
                //添加归一化计算公式
                if (formula != null)
                {
                    // The formula section is optional, and the reader sets formula to null when it
                    // is absent.
                    var formulaElement = containEncryptXmlDocument.CreateElement(Program.Formula);
                    var atrBaseFormula = containEncryptXmlDocument.CreateAttribute(Program.BaseFormulaAttributeName);
                    atrBaseFormula.Value = formula.BaseFormula;
                    formulaElement.Attributes.Append(atrBaseFormula);
                    var atrFullFormula = containEncryptXmlDocument.CreateAttribute(Program.FullFormulaAttributeName);
                    atrFullFormula.Value = formula.FullFormula;
                    formulaElement.Attributes.Append(atrFullFormula);
                    // The variables container must be the formula element's first child, because
                    // the reader takes ChildNodes[0] as the variable list.
                    var variablesElement = containEncryptXmlDocument.CreateElement(Program.FormulaVariable);
                    foreach (var variable in formula.VariableNames)
                    {
                        var variableElement = containEncryptXmlDocument.CreateElement(Program.VariableElement);
                        var atrAliasName = containEncryptXmlDocument.CreateAttribute(Program.AliasNameAttributeName);
                        atrAliasName.Value = variable.NameInFormula;
                        variableElement.Attributes.Append(atrAliasName);
                        var atrElementId = containEncryptXmlDocument.CreateAttribute(Program.ElementIdAttributeName);
                        atrElementId.Value = variable.ElementId;
                        variableElement.Attributes.Append(atrElementId);
                        variablesElement.AppendChild(variableElement);
                    }
                    formulaElement.AppendChild(variablesElement);
                    root.AppendChild(formulaElement);
                }
                //添加网络图中的准则簇定义
                if (alternatives != null)
                {
                    // Alternatives are optional. A null list writes no element, and the reader
                    // then returns an empty list rather than null.
                    var alternativesElement = containEncryptXmlDocument.CreateElement(Program.AlternativesElementName);
                    foreach (var alternative in alternatives)
                    {
                        var alternativeElement = containEncryptXmlDocument.CreateElement(Program.AlternativeElementName);
                        var atrNetworkId = containEncryptXmlDocument.CreateAttribute(Program.NetworkIdAttributeName);
                        atrNetworkId.Value = alternative.NetworkId;
                        alternativeElement.Attributes.Append(atrNetworkId);
                        var atrClusterId = containEncryptXmlDocument.CreateAttribute(Program.ClusterIdAttributeName);
                        atrClusterId.Value = alternative.ClusterId;
                        alternativeElement.Attributes.Append(atrClusterId);
                        var atrClusterName = containEncryptXmlDocument.CreateAttribute(Program.ClusterNameAttributeName);
                        atrClusterName.Value = alternative.ClusterName;
                        alternativeElement.Attributes.Append(atrClusterName);
                        // A null or empty NodeIds list writes an alternative with attributes only.
                        // Each id is otherwise stored as a child element whose element name and
                        // attribute name are both NodeIdAttributeName.
                        if (alternative.NodeIds != null && alternative.NodeIds.Count > 0)
                            foreach (var nodeId in alternative.NodeIds)
                            {
                                var nodeIdElement = containEncryptXmlDocument.CreateElement(Program.NodeIdAttributeName);
                                var atrNodeId = containEncryptXmlDocument.CreateAttribute(Program.NodeIdAttributeName);
                                atrNodeId.Value = nodeId;
                                nodeIdElement.Attributes.Append(atrNodeId);
                                alternativeElement.AppendChild(nodeIdElement);
                            }
                        alternativesElement.AppendChild(alternativeElement);
                    }
                    root.AppendChild(alternativesElement);
                }
                //添加专家集
                var expertElements = containEncryptXmlDocument.CreateElement(Program.Experts);
                // experts must not be null, because the loop runs without a check. Each Expert
                // builds its own element in this document, and the reader passes each child back
                // to Expert.Read.
                foreach (var expert in experts)
                {
                    var expertElement = expert.Write(containEncryptXmlDocument);
                    expertElements.AppendChild(expertElement);
                }
                root.AppendChild(expertElements);

                //图片===============================
                if (picSize > 0 && picBase64 != null)
                {
                    // The same picture block as the single-string writer, with the same
                    // positive-size and non-null conditions, placed after the experts.
                    XmlElement imgElement = containEncryptXmlDocument.CreateElement(Program.PictureElementName);
                    element = containEncryptXmlDocument.CreateElement(Program.ImageSizeElementName);
                    element.InnerText = picSize.ToString();
                    imgElement.AppendChild(element);
                    element = containEncryptXmlDocument.CreateElement(Program.BitmapElementName);
                    element.InnerText = picBase64;
                    imgElement.AppendChild(element);
                    encryptNode.AppendChild(imgElement);
                }

                //=====================================
            }
            catch (Exception ex)
            {
                // Build and save errors are wrapped as in EncryptXmlStringAndSave: only the
                // message is kept, with ProgrammersIdString or CantAccessFileString appended.
                throw new Exception(ex.Message + Program.ProgrammersIdString);
            }
            try
            {
                containEncryptXmlDocument.Save(saveFilename);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + Program.CantAccessFileString);
            }
        }
        #endregion

        #region 读取加密文件
        /// <summary>
        /// 读取加密文件
        /// </summary>
        /// <param name="filename">保存文件的文件名</param>
        /// <param name="fileHeaderString">文件头字符串</param>
        /// <param name="rootElementName">在SaveFileProcessor类中的枚举ProcessFileType转换为字符型后的字符串，即为文件类型字符串,默认值是空字符串（注：该枚举类型在2.7.3beta30时更名为RootItemElementName）</param>
        /// <param name="key">256位(32byte)密钥</param>
        /// <param name="iv">128位(16byte)偏移量</param>
        /// <param name="isGallery">是否是范例库中的文件</param>
        /// <param name="isUserGallery">是否是用户自定义范例库中的文件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDecryptedStringFromXml(string filename, string fileHeaderString, string rootElementName,
            string key, byte[] iv, bool isGallery = false, bool isUserGallery = false)
        {
            // Loads and validates a file from EncryptXmlStringAndSave and returns its decrypted
            // text, with any gallery flag removed.
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(filename);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + Program.CantAccessFileString);
            }
            // The root must be named rootElementName and carry a file-type attribute equal, after
            // trimming, to fileHeaderString. Otherwise the file is rejected here, before any
            // digest or decryption work.
            if (!document[rootElementName].GetAttribute(Program.FileTypeName).Trim().Equals(fileHeaderString))
                throw new Exception(Program.FileVersionWrongString);
            string encryptString;
            //MD5验证
            string md5String = document[rootElementName][Program.Md5AttributeName].InnerText.Trim();
            string encryptedText = document[rootElementName][Program.EncryptTextElementName].InnerText.Trim();
            // The check runs on the trimmed ciphertext. A mismatch raises
            // Md5VerifyFailedException, and the key is never used.
            if (!md5String.Equals(Md5Crypter.MD5OfStringUTF8(encryptedText)))
                throw new Md5VerifyFailedException(Program.Md5NotMatchMessageString);
            var aesCrypter = new AesCrypter(key, iv);
            encryptString = aesCrypter.Decrypt(encryptedText);
            string encryptStringSwap = encryptString;
            if (isGallery)
            {
                // The gallery flag is taken to be the last three characters of the decrypted text.
                // A file read with isGallery must therefore have been saved with a flag of that
                // length.
                string galleryFlag = encryptString.Substring(encryptString.Length - 3);
                // The expected flag depends on isUserGallery. A user gallery file opened as a
                // program gallery file, or the other way round, raises GalleryTypeWrongException
                // with the matching reason.
                if (isUserGallery)
                {
                    if (galleryFlag != Program.UserDecisionMatrixGalleryFileFlag)
                        throw new GalleryTypeWrongException(GalleryTypeWrongType.NotUserGalleryFile, filename);
                }
                else
                {
                    if (galleryFlag != Program.DecisionMatrixGalleryFileFlag)
                        throw new GalleryTypeWrongException(GalleryTypeWrongType.NotProgramGalleryFile, filename);
                }
                // Removes the three flag characters, so the caller gets back the text passed to
                // the writer, minus any whitespace that was trimmed.
                encryptStringSwap = encryptString.Substring(0, encryptString.Length - 3);
            }
            return encryptStringSwap;
        }
        #endregion

        #region 读取加密文件的客户端方法
        /// <summary>
        /// 读取加密文件的客户端方法
        /// </summary>
        /// <param name="filename">保存文件的文件名</param>
        /// <param name="fileHeaderString">文件头字符串</param>
        /// <param name="rootElementName">在SaveFileProcessor类中的枚举ProcessFileType转换为字符型后的字符串，即为文件类型字符串,默认值是空字符串（注：该枚举类型在2.7.3beta30时更名为RootItemElementName）</param>
        /// <param name="key">256位(32byte)密钥</param>
        /// <param name="iv">128位(16byte)偏移量</param>
        /// <param name="versionId">程序版本Id</param>
        /// <param name="modelType">在被保存的文档中包含的模型类型</param>
        /// <param name="networks">各个网络图的数据</param>
        /// <param name="experts">评估专家集</param>
        /// <param name="pairwiseScale">标度方法的定义</param>
        /// <param name="formula">用于归一化计算各个准则的权重值的ctrlFormula</param>
        /// <param name="alternatives">各个网络图中的方案集的标识</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDecryptedStringsFromXml(string filename, string fileHeaderString, string rootElementName,
            string key, byte[] iv, out string versionId, out ProjectType modelType, out List<AnpNetworkDiagram> networks,
            out List<Expert> experts, out PairwiseScale pairwiseScale, out CtrlCriteriaIntegerFormula formula,
            out List<AlternativeCluster> alternatives)
        {
            // Reads a file from EncryptXmlStringsAndSave. It fills every out parameter and returns
            // the decrypted main text.
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(filename);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + Program.CantAccessFileString);
            }
            // Same header check as the single-string reader: the root name and file-type attribute
            // must match before anything else is read.
            if (!document[rootElementName].GetAttribute(Program.FileTypeName).Trim().Equals(fileHeaderString))
                throw new Exception(Program.FileVersionWrongString);
            try
            {
                // A missing version element makes the indexer return null. The resulting exception
                // is caught and a new GUID is used, matching the writer's fallback.
                versionId = document[rootElementName][Program.VersionElementName].InnerText.Trim();
            }
            catch (Exception)
            {
                versionId = Guid.NewGuid().ToString();
            }
            try
            {
                // The named cases accept model types stored by name. Any text that neither those
                // names nor Enum.TryParse recognise falls back to DecisionMatrix.
                string modelTypeString = document[rootElementName][Program.ModelTypeElementName].InnerText.Trim();
                //为了向前兼容
                if (modelTypeString == "AHPNetworkModel") modelType = ProjectType.AHPNetwork;
                else if (modelTypeString == "SmallWorldModel") modelType = ProjectType.SmallWorld;
                else if (modelTypeString == "ScaleFreeModel") modelType = ProjectType.ScaleFree;
                else if (modelTypeString == "DecisionMatrix") modelType = ProjectType.DecisionMatrix;
                // the type as the writer above gives it: ProjectType's number, as a kind has several names and ToString gives any of them
                else if (Enum.TryParse(modelTypeString, out ProjectType writtenType)) modelType = writtenType;
                else modelType = ProjectType.DecisionMatrix;
            }
            catch (Exception)
            {
                // Only a missing model type element gets here. Such a file is reported as a digest
                // failure.
                throw new Md5VerifyFailedException(Program.Md5NotMatchMessageString);
            }
            string encryptString;
            AesCrypter aesCrypter;
            //MD5验证
            string md5String = document[rootElementName][Program.Md5ElementName].InnerText.Trim();
            string encryptedText = document[rootElementName][Program.EncryptTextElementName].InnerText.Trim();
            if (!md5String.Equals(AnpLib.Utilities.Md5Crypter.MD5OfStringUTF8(encryptedText)))
                throw new Md5VerifyFailedException(Program.Md5NotMatchMessageString);
            aesCrypter = new AesCrypter(key, iv);
            encryptString = aesCrypter.Decrypt(encryptedText);
            // Networks are decrypted only after their own digests match. The first mismatch throws
            // and no partial list is returned.
            networks = new List<AnpNetworkDiagram>();
            XmlNode networksNode = document[rootElementName][Program.NetworksElementName];
            // The networks element must exist even when it has no children. The writer always
            // appends it, even for AHPNetwork models.
            if (networksNode == null)
                throw new Md5VerifyFailedException(Program.Md5NotMatchMessageString);
            foreach (XmlElement networkElement in networksNode)
            {
                string criterionId = networkElement.GetAttribute(Program.CriterionIdAttributeName);
                string dataMd5String = networkElement.GetAttribute(Program.Md5AttributeName);

                string networkEncryptString = networkElement.InnerText.Trim();

                if (!dataMd5String.Equals(AnpLib.Utilities.Md5Crypter.MD5OfStringUTF8(networkEncryptString)))
                    throw new Md5VerifyFailedException(Program.Md5NotMatchMessageString);
                string original = aesCrypter.Decrypt(networkEncryptString);

                // Each diagram is rebuilt from its criterion id attribute and its decrypted data,
                // in file order.
                networks.Add(new AnpNetworkDiagram(criterionId, original));
            }
            //加载标度定义
            pairwiseScale = new PairwiseScale();
            // The writer always stores a scale element, and this code assumes one is present.
            XmlElement scaleElement = (XmlElement)document[rootElementName][Program.PairwiseScaleElementName];
            string scaleName = scaleElement.GetAttribute(Program.PairwiseScaleName);
            string equalScaleString = scaleElement.GetAttribute(Program.EqualScaleStringName);
            string scalesValueString = scaleElement.GetAttribute(Program.ScalesValueStringName);
            // Convert.ToBoolean accepts "True" and "False" in any case. A missing attribute gives
            // an empty string and throws FormatException.
            bool isGradschelReciprocal = Convert.ToBoolean(scaleElement.GetAttribute(Program.IsGradschelReciprocalName));
            string scaleTypeName;
            try
            {
                // GetAttribute returns an empty string for a missing attribute instead of
                // throwing. Such a file goes through the matching chain below, where text that
                // Enum.TryParse cannot parse ends up as Absolute.
                scaleTypeName = scaleElement.GetAttribute(Program.ScaleTypeName);
            }
            catch (Exception)
            {
                scaleTypeName = Program.AbsoluteScaleTypeString;
            }
            ScaleType scaleType;
            // The four Program strings are checked before Enum.TryParse, mirroring the writer's
            // switch, so both ways of storing a scale type read back to the same enum value.
            if (scaleTypeName.Trim().Equals(Program.AbsoluteScaleTypeString)) scaleType = ScaleType.Absolute;
            else if (scaleTypeName.Trim().Equals(Program.RatingsScaleTypeString)) scaleType = ScaleType.Ratings;
            else if (scaleTypeName.Trim().Equals(Program.ExponentialScaleTypeString)) scaleType = ScaleType.Exponential;
            else if (scaleTypeName.Trim().Equals(Program.BalancedScaleTypeString)) scaleType = ScaleType.Balanced;
            // the other scales as the writer above gives them (ScaleType's name)
            else if (Enum.TryParse(scaleTypeName.Trim(), out ScaleType writtenScale)) scaleType = writtenScale;
            else scaleType = ScaleType.Absolute;
            // The scale is built empty and then given every field read above.
            pairwiseScale.ScaleName = scaleName;
            pairwiseScale.IsReciprocal = isGradschelReciprocal;
            pairwiseScale.EqualScaleString = equalScaleString;
            pairwiseScale.ScalesValueString = scalesValueString;
            pairwiseScale.TypeOfScale = scaleType;

            //加载计算公式
            List<VariableOfFormula> variables = new List<VariableOfFormula>();
            XmlElement formulaElement = (XmlElement)document[rootElementName][Program.Formula];
            if (formulaElement != null)
            {
                string baseFormula = formulaElement.GetAttribute(Program.BaseFormulaAttributeName);
                string fullFormula = formulaElement.GetAttribute(Program.FullFormulaAttributeName);
                // A formula element must contain a variables container, and that container must
                // hold at least one variable. Otherwise FileWrongString is thrown.
                if (formulaElement.ChildNodes.Count == 0)
                    throw new Exception(Program.FileWrongString);
                XmlNode variablesNode = formulaElement.ChildNodes[0];
                if (variablesNode.ChildNodes.Count == 0)
                    throw new Exception(Program.FileWrongString);
                foreach (XmlNode variableNode in variablesNode.ChildNodes)
                {
                    var aliaseName = variableNode.Attributes[Program.AliasNameAttributeName].Value;
                    var elementId = variableNode.Attributes[Program.ElementIdAttributeName].Value;
                    if (aliaseName == null || elementId == null) throw new Exception(Program.AnpFileNotMatchString);
                    // Each variable is rebuilt from its alias and element id, with 0 passed as the
                    // third constructor argument. The order follows the file.
                    variables.Add(new VariableOfFormula(aliaseName, elementId, 0));
                }
                // A formula is created only when its element exists. Otherwise formula stays null.
                formula = new CtrlCriteriaIntegerFormula(baseFormula, fullFormula, variables);
            }
            else formula = null;
            //加载方案集信息
            List<AlternativeCluster> alternativeList = new List<AlternativeCluster>();
            XmlElement alternativesElement = (XmlElement)document[rootElementName][Program.AlternativesElementName];
            if (alternativesElement != null)
            {
                foreach (XmlNode alternativeNode in alternativesElement.ChildNodes)
                {
                    // Children without an attribute collection, such as text nodes, are skipped
                    // instead of being read as alternatives.
                    if (alternativeNode == null || alternativeNode.Attributes == null) continue;
                    var networkId = alternativeNode.Attributes[Program.NetworkIdAttributeName].Value;
                    if (networkId == null) throw new Exception(Program.FileNodeMiss);
                    var clusterId = alternativeNode.Attributes[Program.ClusterIdAttributeName].Value;
                    if (clusterId == null) throw new Exception(Program.FileNodeMiss);
                    var clusterName = alternativeNode.Attributes[Program.ClusterNameAttributeName].Value;
                    if (clusterName == null) throw new Exception(Program.FileNodeMiss);
                    List<string> nodeIds = new List<string>();
                    // Each child holds one node id, written by the saver as an element with a
                    // NodeIdAttributeName attribute. An alternative with no children gets an empty
                    // list.
                    foreach (XmlNode child in alternativeNode.ChildNodes)
                    {
                        if (child == null) continue;
                        var nodeId = child.Attributes[Program.NodeIdAttributeName].Value;
                        if (nodeId == null) throw new Exception(Program.FileSomeNodeMiss);
                        nodeIds.Add(nodeId);
                    }
                    // The constructor takes the cluster id first and the network id third, which
                    // differs from the order the attributes are read in.
                    var alternative = new AlternativeCluster(clusterId, clusterName, networkId, nodeIds);
                    alternativeList.Add(alternative);
                }
            }
            alternatives = alternativeList;
            //加载专家集
            XmlElement expertsElement = (XmlElement)document[rootElementName][Program.Experts];
            experts = new List<Expert>();
            // Each child element becomes a new Expert filled by Expert.Read, the counterpart of
            // the Write call used when saving.
            foreach (XmlElement expertElement in expertsElement.ChildNodes)
            {
                var expert = new Expert();
                expert.Read(expertElement);
                experts.Add(expert);
            }
            // Only the main text is returned directly. Every other section reaches the caller
            // through the out parameters set above.
            return encryptString;
        }

        #endregion
    }
}
