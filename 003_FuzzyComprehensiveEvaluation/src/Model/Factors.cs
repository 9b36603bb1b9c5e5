/*
 * Loads a two-level factor hierarchy from an XML file. It fills a flat list of bottom factors and
 * a list of middle-layer groups, and each entry in both holds a factor code, a description and a
 * weight. Read must run before either property is used, because both fields stay null until it
 * succeeds.
 */
using System;
using System.Collections.Generic;

namespace FuzzyComprehensiveEvaluation.Model;

public class Factors
{
    private List<TextValuePair> bottomResult;

    private List<List<TextValuePair>> middleLayWeights;

    public List<TextValuePair> BottomResult => bottomResult;

    public List<List<TextValuePair>> MiddleLayWeights => middleLayWeights;

    /// <summary>
    /// Requires the root element bottonElement, whose len child must trim to "2". Any failure
    /// inside the try, including that check, is rethrown as a plain Exception whose message appends
    /// text to the original message.
    /// </summary>
    public void Read(string filepathname)
    {
        var xmldoc = new System.Xml.XmlDocument();
        // A null resolver stops Load from fetching external resources that the file references.
        xmldoc.XmlResolver = null;

        // This check sits outside the try, so a null path is thrown directly and its message is
        // not wrapped.
        if (filepathname == null)
        {
            throw new Exception("文件路径为空！");
        }

        xmldoc.Load(filepathname);

        try
        {
            if (xmldoc.SelectSingleNode("bottonElement/len").InnerText.Trim().Equals("2"))
            {
                System.Xml.XmlNode xmlnode = null;
                int xmlcount = 0;

                // The bottomCount attribute, not the real number of children, sets how many col
                // children are read. The children are taken by position, so a count larger than
                // the child list fails when the missing node's attribute is read.
                int bottomCount = Convert.ToInt32((xmldoc.SelectSingleNode("bottonElement/col/@bottomCount")).Value);
                bottomResult = new List<TextValuePair>(bottomCount);
                while (xmlcount < bottomCount)
                {
                    xmlnode = xmldoc.SelectSingleNode("bottonElement/col").ChildNodes[xmlcount];

                    string factor = ((xmlnode.SelectSingleNode("@factor")).Value).Trim();
                    string factorDesc = ((xmlnode.SelectSingleNode("@factorDesc")).Value).Trim();
                    double factorWeight = Convert.ToDouble(((xmlnode.SelectSingleNode("@factorWeight")).Value).Trim());

                    TextValuePair m_DoubleTextValuePair = new TextValuePair(factor, factorDesc, factorWeight);
                    bottomResult.Add(m_DoubleTextValuePair);
                    xmlcount++;
                }

                // Each royalType child becomes one group, and its royalCount attribute limits how
                // many of its children are read the same way.
                int middleCount = Convert.ToInt32((xmldoc.SelectSingleNode("bottonElement/royalType/@middleCount")).Value);
                middleLayWeights = new List<List<TextValuePair>>(middleCount);
                xmlcount = 0;
                while (xmlcount < middleCount)
                {
                    xmlnode = xmldoc.SelectSingleNode("bottonElement/royalType").ChildNodes[xmlcount];
                    int royalCount = Convert.ToInt32(((xmlnode.SelectSingleNode("@royalCount")).Value).Trim());
                    List<TextValuePair> m_DoubleTextValuePair2 = new List<TextValuePair>(royalCount);
                    int itemIndex = 0;
                    while (itemIndex < royalCount)
                    {
                        System.Xml.XmlNode itemNode = xmlnode.ChildNodes[itemIndex];
                        string royal = ((itemNode.SelectSingleNode("@factor")).Value).Trim();
                        string royalDesc = ((itemNode.SelectSingleNode("@factorDesc")).Value).Trim();
                        double royalWeight = Convert.ToDouble(((itemNode.SelectSingleNode("@factorWeight")).Value).Trim());
                        TextValuePair m_DoubleTextValuePair3 = new TextValuePair(royal, royalDesc, royalWeight);
                        m_DoubleTextValuePair2.Add(m_DoubleTextValuePair3);
                        itemIndex++;
                    }
                    middleLayWeights.Add(m_DoubleTextValuePair2);
                    xmlcount++;
                }
            }
            else
            {
                throw new Exception("数据输入错误！");
            }
        }
        catch (Exception ex)
        {
            // Only the message survives, because the caught exception's type and stack are not
            // attached.
            throw new Exception(ex.Message + "XML文件解析有误：");
        }
    }
}
