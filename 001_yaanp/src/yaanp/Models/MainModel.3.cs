/*
 * Rebuilds an AHP model from a YAAHP XML tree into the diagram layer and the expert list. Shapes
 * are read first from ShapeList and added to DiagramControlLayer. Connections then join them by
 * their position in that list. Judgement data comes next: in group mode each child of ExpertGroup
 * becomes an expert, and otherwise one default expert gets the matrices under
 * JudgementMatrixGroup. The shape Id and name pairs collected along the way are handed to every
 * ReadAhp call, and the expert list is cut to MaxExpertNumber when it is longer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Data;
using Telerik.Windows.Diagrams.Core;
using yaanp.ViewModels;

namespace yaanp.Models
{
    /// <summary>
    /// 主窗体模型类
    /// </summary>
    public partial class MainModel
    {
        // 从XML树读取层次分析模型数据，专家数量超出上限被截断时返回true
        private bool ReadYaahpXml(System.Xml.XmlDocument xmlDoc)
        {
            bool isTruncated = false;

            //读取实体层
            int shapeCount = Convert.ToInt32(xmlDoc.SelectSingleNode("YAAHP").SelectSingleNode("ShapeList").Attributes["ShapeCount"].Value);
            // The order of this list matters, because SourceIndex and TargetIndex in
            // ConnectionList are used as indexes into it.
            var shapes = new List<RadDiagramShape>(shapeCount);
            var indicators = new List<IdUidPair>();
            for (int i = 0; i < shapeCount; i++)
            {
                // XmlNodeList.Item returns null past the last child, so if ShapeCount is larger
                // than the real child count, every attribute read below hits a null and falls back
                // to its default.
                var shape = xmlDoc.SelectSingleNode("YAAHP").SelectSingleNode("ShapeList").ChildNodes.Item(i);

                //文本格式设置
                string name;
                double shapeWidth, shapeHeight, shapePositionX, shapePositionY;
                string shapeRemark;
                System.Windows.Media.RadialGradientBrush background;
                System.Windows.Media.SolidColorBrush foreground;
                System.Windows.Media.SolidColorBrush borderBrush;
                int zIndex;

                // Each attribute has its own try, so a missing or unparsable value replaces only
                // that one field. A missing attribute makes the indexer return null, and reading
                // .Value then throws.
                try
                {
                    name = (string)shape.Attributes["Name"].Value;
                }
                catch (Exception)
                {
                    // A fresh GUID keeps the shape and its indicator entry uniquely named when the
                    // file gives no name.
                    name = Guid.NewGuid().ToString();
                }
                try
                {
                    shapeWidth = Convert.ToDouble(shape.Attributes["Width"].Value);
                }
                catch (Exception)
                {
                    // With no size or position in the file, a shape is 100 by 100 and placed at
                    // (133, 26).
                    shapeWidth = 100;
                }
                try
                {
                    shapeHeight = Convert.ToDouble(shape.Attributes["Height"].Value);
                }
                catch (Exception)
                {
                    shapeHeight = 100;
                }
                try
                {
                    shapePositionX = Convert.ToDouble(shape.Attributes["PositionX"].Value);
                }
                catch (Exception)
                {
                    shapePositionX = 133;
                }
                try
                {
                    shapePositionY = Convert.ToDouble(shape.Attributes["PositionY"].Value);
                }
                catch (Exception)
                {
                    shapePositionY = 26;
                }
                try
                {
                    shapeRemark = (string)shape.Attributes["Remark"].Value;
                }
                catch (Exception)
                {
                    shapeRemark = "";
                }

                string mBackgroundPattern;
                try
                {
                    mBackgroundPattern = (string)shape.Attributes["BackgroundPattern"].Value;
                }
                catch (Exception)
                {
                    // Both "Default" and any unrecognised pattern string go to the final else
                    // branch.
                    mBackgroundPattern = "Default";
                }

                foreground = new System.Windows.Media.SolidColorBrush(Color.FromArgb(255, 0, 0, 1));
                // The value set here is also stored in TypeNumber, so the background pattern
                // travels with the shape. Green and Blue both use 202, and the fallback uses 205.
                zIndex = 0;

                //根据实体形状的背景类型确定相应背景笔刷的样式
                if (mBackgroundPattern == "Pink")
                {
                    GradientStopCollection stops = new GradientStopCollection(2);
                    stops.Add(new GradientStop(Color.FromRgb(235, 185, 185), 1));
                    stops.Add(new GradientStop(Color.FromRgb(255, 246, 243), 0));
                    background = new System.Windows.Media.RadialGradientBrush(stops);
                    borderBrush = new System.Windows.Media.SolidColorBrush(Color.FromRgb(182, 177, 177));
                    zIndex = 201;
                }
                else if (mBackgroundPattern == "Green")
                {
                    GradientStopCollection stops = new GradientStopCollection(2);
                    stops.Add(new GradientStop(Color.FromRgb(171, 198, 170), 0.997));
                    stops.Add(new GradientStop(Color.FromRgb(242, 255, 242), 0));
                    background = new System.Windows.Media.RadialGradientBrush(stops);
                    borderBrush = new System.Windows.Media.SolidColorBrush(Color.FromRgb(122, 145, 177));
                    zIndex = 202;
                }
                else if (mBackgroundPattern == "Blue")
                {
                    GradientStopCollection stops = new GradientStopCollection(2);
                    stops.Add(new GradientStop(Color.FromRgb(174, 193, 218), 1));
                    stops.Add(new GradientStop(Color.FromRgb(242, 249, 255), 0.003));
                    background = new System.Windows.Media.RadialGradientBrush(stops);
                    borderBrush = new System.Windows.Media.SolidColorBrush(Color.FromRgb(122, 145, 177));
                    zIndex = 202;
                }
                else
                {
                    GradientStopCollection stops = new GradientStopCollection(2);
                    stops.Add(new GradientStop(Color.FromRgb(171, 198, 170), 0.997));
                    stops.Add(new GradientStop(Color.FromRgb(242, 255, 242), 0.997));
                    background = new System.Windows.Media.RadialGradientBrush(stops);
                    borderBrush = new System.Windows.Media.SolidColorBrush(Color.FromRgb(122, 173, 121));
                    zIndex = 205;
                }
                // These geometry settings apply to whichever brush the branch above created.
                background.Center = new System.Windows.Point(0.323, -0.003);
                background.RadiusX = 1.712;
                background.RadiusY = 1.062;
                background.GradientOrigin = new System.Windows.Point(0.323, -0.003);
                background.SpreadMethod = GradientSpreadMethod.Pad;
                background.ColorInterpolationMode = ColorInterpolationMode.SRgbLinearInterpolation;
                background.MappingMode = System.Windows.Media.BrushMappingMode.RelativeToBoundingBox;

                // When the UI culture is zh-CN, Microsoft YaHei is preferred; for any other
                // culture Segoe UI is preferred. SimSun is used when the preferred font is not
                // installed.
                string fontName = "SimSun";
                if (string.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower(), "zh-cn"))
                {
                    if (UiUtilities.UiUtilities.CheckSystemFontExisting("Microsoft YaHei"))
                    {
                        fontName = "Microsoft YaHei";
                    }
                    else
                    {
                        fontName = "SimSun";
                    }
                }
                else
                {
                    if (UiUtilities.UiUtilities.CheckSystemFontExisting("Segoe UI"))
                    {
                        fontName = "Segoe UI";
                    }
                    else
                    {
                        fontName = "SimSun";
                    }
                }

                //生成形状
                RadDiagramShape shape1 = new RadDiagramShape
                {
                    Name = name,
                    Width = shapeWidth,
                    Height = shapeHeight,
                    Position = new System.Windows.Point(shapePositionX, shapePositionY),
                    Content = shapeRemark,
                    FontSize = 10.5,
                    Background = background,
                    BorderBrush = borderBrush,
                    Foreground = foreground,
                    FontFamily = new System.Windows.Media.FontFamily(fontName),
                    ZIndex = zIndex,
                    TypeNumber = zIndex,
                    Geometry = ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)
                };

                shapes.Add(shape1);

                //读取评价指标
                indicators.Add(new IdUidPair(shape1.Id, name));
            }

            // Shapes reach the diagram only after every one has been built, and they are added in
            // file order.
            foreach (RadDiagramShape s in shapes)
            {
                DiagramControlLayer.Items.Add(s);
            }

            //连接关系
            int connectionCount;
            try
            {
                connectionCount = Convert.ToInt32(xmlDoc.SelectSingleNode("YAAHP").SelectSingleNode("ConnectionList").Attributes["ConnectionCount"].Value);
            }
            catch (Exception)
            {
                // A missing ConnectionList or count leaves the diagram with no connections.
                connectionCount = 0;
            }
            for (int i = 0; i < connectionCount; i++)
            {
                var connectionNode = xmlDoc.SelectSingleNode("YAAHP").SelectSingleNode("ConnectionList").ChildNodes.Item(i);
                // These reads are not guarded: a missing attribute, or an index outside the shape
                // list, throws out of the method after the shapes have already been added.
                int targetIndex = Convert.ToInt32(connectionNode.Attributes["TargetIndex"].Value);
                int sourceIndex = Convert.ToInt32(connectionNode.Attributes["SourceIndex"].Value);

                var connection = new RadDiagramConnection();
                connection.Source = shapes[sourceIndex];
                connection.Target = shapes[targetIndex];
                // Edges leave the bottom of the source and enter the top of the target, with an
                // arrow only at the target end. The hierarchy is therefore drawn downward.
                connection.SourceConnectorPosition = "Bottom";
                connection.TargetConnectorPosition = "Top";
                connection.ZIndex = 901;
                connection.SourceCapType = CapType.None;
                connection.TargetCapType = CapType.Arrow1Filled;
                connection.Background = new System.Windows.Media.SolidColorBrush(Colors.Black);
                DiagramControlLayer.Items.Add(connection);
            }

            // The scale is reset to 1 to 9 whatever the file contains.
            PairwiseScaleType = new PairwiseScale(ScaleType.Number1to9);

            bool isGroupDecision = false;
            try
            {
                isGroupDecision = Convert.ToBoolean(xmlDoc.SelectSingleNode("YAAHP").SelectSingleNode("IsGroupDecision").InnerText);
            }
            catch (Exception)
            {
                isGroupDecision = false;
            }
            // Starting from true means a group file always reads experts. A single-expert file
            // with a missing or invalid HasJudgement skips the whole block, and Experts then keeps
            // its earlier contents.
            bool hasJudgement = true;
            if (!isGroupDecision)
            {
                try
                {
                    hasJudgement = Convert.ToBoolean(xmlDoc.SelectSingleNode("YAAHP").SelectSingleNode("HasJudgement").InnerText);
                }
                catch (Exception)
                {
                    hasJudgement = false;
                }
            }

            if (hasJudgement)
            {
                var expertList = new List<Expert>();
                if (isGroupDecision)
                {
                    // 读取专家信息
                    Experts.Clear();
                    // Experts is cleared first. A missing ExpertGroup throws here, and the cast in
                    // the loop requires every child to be an XmlElement.
                    foreach (System.Xml.XmlElement expert in xmlDoc.SelectSingleNode("YAAHP").SelectSingleNode("ExpertGroup").ChildNodes)
                    {
                        var e = new Expert();
                        e.ReadAhp(expert, indicators);
                        expertList.Add(e);
                    }
                }
                else
                {
                    Experts.Clear();
                    var defaultExpert = new Expert();
                    // The single expert is enabled, has weight 1 and gets a new GUID, because the
                    // file carries no expert record in this mode.
                    defaultExpert.Id = Guid.NewGuid().ToString();
                    defaultExpert.Name = "Expert";
                    defaultExpert.Enabled = true;
                    defaultExpert.Weight = 1;
                    defaultExpert.LastModifyDatetime = DateTime.Now;

                    System.Xml.XmlElement jmGroup;
                    try
                    {
                        // SelectSingleNode returns null when the group is absent. The catch covers
                        // a missing YAAHP root and a node that cannot be cast.
                        jmGroup = (System.Xml.XmlElement)xmlDoc.SelectSingleNode("YAAHP").SelectSingleNode("JudgementMatrixGroup");
                    }
                    catch (Exception)
                    {
                        jmGroup = null;
                    }

                    if (jmGroup == null)
                    {
                        // An absent matrix group leaves the expert with null matrices rather than
                        // an empty set.
                        defaultExpert.Matrices = null;
                    }
                    else
                    {
                        // 读取判断矩阵
                        var matrices = new JudgementMatrices();
                        matrices.Uuid = Guid.NewGuid().ToString();
                        // Every child of the group is read as one control matrix, in document
                        // order.
                        matrices.ControlMatrices = new List<JudgementMatrix>(jmGroup.ChildNodes.Count);
                        foreach (System.Xml.XmlElement jm in jmGroup.ChildNodes)
                        {
                            var m = new JudgementMatrix();
                            m.ReadAhp(jm, indicators);
                            matrices.ControlMatrices.Add(m);
                        }
                        defaultExpert.Matrices = matrices;
                    }
                    expertList.Add(defaultExpert);
                }

                // The first MaxExpertNumber experts in file order are kept. For example, if the
                // limit were 3 and the file listed 5 experts, experts 0 to 2 would be kept and
                // true would be returned.
                if (expertList.Count <= MaxExpertNumber)
                {
                    Experts = expertList;
                }
                else
                {
                    var keptExperts = new List<Expert>();
                    for (int i = 0; i < MaxExpertNumber; i++)
                    {
                        keptExperts.Add(expertList[i]);
                    }
                    Experts = keptExperts;
                    isTruncated = true;
                }
            }

            // The loaded model counts as unsaved and has no document name, so a later save cannot
            // silently overwrite a file.
            Dirty = true;
            CurrentDocumentName = null;

            // True only when experts were dropped. Shape and connection defaults do not affect the
            // result.
            return isTruncated;
        }
    }
}
