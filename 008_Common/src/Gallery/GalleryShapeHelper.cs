/*
 * Extracts icon shape data for a gallery in one of three ways: path markup from a Metro Studio
 * XAML file, a Base64 string of an image file's bytes, or one merged geometry from an
 * SVG-converted XAML drawing. For the SVG case, GetSvgXamlShapeInfo asks
 * GetXamlDrawingGroupsGeometries for one geometry per top-level drawing group. GetGroupGeometry
 * builds each of these by recursing through nested groups, and it reads each GeometryDrawing
 * through GetGeometryOfGeometryDrawing. The pieces are then unioned into one path geometry, and
 * its figures become the returned string. The methods keep no shared state, and each call works
 * only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Xml;

namespace Common.Gallery
{
    public class GalleryShapeHelper
    {

        #region 得到Metro Studio中XAML文件的形状信息

        /// <summary>
        /// 得到Metro Studio中XAML文件的形状信息
        /// </summary>
        public static string GetMetroStudioXamlShapeInfo(string filename)
        {
            XmlDocument docXaml = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs.
            docXaml.XmlResolver = null;

            try
            {
                docXaml.Load(filename);

                // Expects a root Viewbox holding Canvas, then Path, with a Data attribute; a
                // missing step yields a null from the indexer, and the exception that follows is
                // caught below.
                string path = docXaml["Viewbox"]["Canvas"]["Path"].Attributes["Data"].InnerText.Trim();
                return path;
            }
            catch (Exception)
            {
                // Callers get null both for unreadable files and for files without the expected
                // structure.
                return null;
            }
        }

        #endregion

        #region 得到图标文件的Base64字符串

        /// <summary>
        /// 得到图标文件的Base64字符串
        /// </summary>
        public static string GetImageShapeInfo(string filename)
        {
            string result = null;

            try
            {
                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                // Reads the whole file in one call; the length is cast to int, so the file size
                // must fit in an int.
                result = Convert.ToBase64String(br.ReadBytes((int)fs.Length));
                br.Close();
                fs.Close();
            }
            catch (Exception)
            {
                // Any read failure becomes a new exception that carries the file name; the
                // original exception is not attached.
                throw new Exception("图像文件解析失败：" + filename);
            }

            return result;
        }

        #endregion

        #region 得到SVG的XAML图标文件的形状信息

        /// <summary>
        /// 得到SVG的XAML图标文件的形状信息
        /// </summary>
        public static string GetSvgXamlShapeInfo(XmlDocument xmlXaml)
        {
            string result = null;
            PathGeometry totalGeo = null;
            // Throws if the document lacks a DrawingGroup root or its DrawingGroup.Children
            // element, so that error reaches the caller.
            List<Geometry> allGeo = GetXamlDrawingGroupsGeometries(xmlXaml);

            foreach (Geometry geo in allGeo)
            {
                // The first geometry is flattened into a PathGeometry so that the cast holds; each
                // later one is unioned into the running total using the shared tolerance.
                if (totalGeo != null)
                    totalGeo = (PathGeometry)Geometry.Combine(totalGeo, geo,
                        GeometryCombineMode.Union, null,
                        Consts.ToleranceOfSvg2Xaml, ToleranceType.Absolute);
                else
                    totalGeo = (PathGeometry)geo.GetFlattenedPathGeometry(Consts.ToleranceOfSvg2Xaml, ToleranceType.Absolute);
            }

            // Figures.ToString gives path markup; the result is an empty string when no group
            // produced geometry, for example when Children holds no DrawingGroup.
            if (totalGeo != null)
                result = totalGeo.Figures.ToString();
            else
                result = "";

            return result;
        }

        /// <summary>
        /// 得到SVG的XAML图标文件内容里的全部Geometry,据观察:
        /// 1、如果一个XAML的svg图标函数只有一个Geometry,那么它就在第一个路径节点下的DrawingGroup节点下的Drawing节点下,可能有Transform属性
        /// 2、很多情况会有Geometry是相连的,但因为格式的原因,会以多个Geometry拆成多段
        /// 因此拿每个第一个路径节点下的DrawingGroup节点下的Drawing节点所包含的全部Geometry然后再相加会得到最终的Geometry
        /// </summary>
        public static List<Geometry> GetXamlDrawingGroupsGeometries(XmlDocument xmlXaml)
        {
            List<Geometry> listGeo = new List<Geometry>();
            XmlNode nodeDg0 = null;
            XmlNode nodeDgg = null;

            // Only direct children of the document are searched, so the root element itself must
            // be a DrawingGroup; names are compared without regard to case through ToUpper.
            foreach (object child in xmlXaml.ChildNodes)
            {
                if (child is XmlNode && ((XmlNode)child).Name.ToUpper().Equals("DRAWINGGROUP"))
                {
                    nodeDg0 = (XmlNode)child;
                    break;
                }
            }

            if (nodeDg0 == null)
                throw new Exception("图标文件解析失败：不存在<DrawingGroup>节点");

            foreach (object child in nodeDg0.ChildNodes)
            {
                if (child is XmlNode && ((XmlNode)child).Name.ToUpper().Equals("DRAWINGGROUP.CHILDREN"))
                {
                    nodeDgg = (XmlNode)child;
                    break;
                }
            }

            if (nodeDgg == null)
                throw new Exception("图标文件解析失败：不存在<DrawingGroup.Children>节点");

            // Only DrawingGroup children are collected; other drawings placed directly under
            // Children are skipped, and groups that yield null are dropped.
            foreach (object child in nodeDgg.ChildNodes)
            {
                if (child is XmlNode && ((XmlNode)child).Name.ToUpper().Equals("DRAWINGGROUP"))
                {
                    Geometry geo = GetGroupGeometry((XmlNode)child);
                    if (geo != null)
                        listGeo.Add(geo);
                }
            }

            return listGeo;
        }

        /// <summary>
        /// 得到DrawingGroup节点及它的子节点中所包含的全部Geometry的相加后的Geometry
        /// </summary>
        public static Geometry GetGroupGeometry(XmlNode groupNode)
        {
            string transform;
            List<Geometry> layerGeo;
            Geometry preGeo = null;

            try
            {
                // When there is no Transform attribute, the indexer returns null and the access
                // throws, so transform falls back to null.
                transform = (string)groupNode.Attributes["Transform"].InnerText;
            }
            catch (Exception)
            {
                transform = null;
            }

            layerGeo = new List<Geometry>();

            if (groupNode == null)
                return null;

            // Nested DrawingGroups recurse, so a group's geometry includes every descendant
            // GeometryDrawing.
            foreach (object child in groupNode.ChildNodes)
            {
                if (!(child is XmlNode))
                    continue;

                if (string.Equals(((XmlNode)child).Name.ToUpper(), "GEOMETRYDRAWING"))
                {
                    Geometry geo = GetGeometryOfGeometryDrawing((XmlNode)child);
                    if (geo != null)
                        layerGeo.Add(geo);
                }
                else if (string.Equals(((XmlNode)child).Name.ToUpper(), "DRAWINGGROUP"))
                {
                    Geometry geo = GetGroupGeometry((XmlNode)child);
                    if (geo != null)
                        layerGeo.Add(geo);
                }
            }

            // With a transform, the children are added as separate figures to one PathGeometry so
            // that the single transform applies to all of them; without one, they are unioned in
            // turn. The result stays null if no child produced geometry.
            if (transform != null)
            {
                PathGeometry mergeGeo = new PathGeometry();

                foreach (Geometry geo in layerGeo)
                {
                    mergeGeo.AddGeometry(geo);
                }

                mergeGeo.Transform = Transform.Parse(transform);
                preGeo = mergeGeo;
            }
            else
            {
                foreach (Geometry geo in layerGeo)
                {
                    if (preGeo != null)
                        preGeo = Geometry.Combine(preGeo, geo,
                            GeometryCombineMode.Union, null,
                            Consts.ToleranceOfSvg2Xaml, ToleranceType.Absolute);
                    else
                        preGeo = geo;
                }
            }

            return preGeo;
        }

        /// <summary>
        /// 得到GeometryDrawing节点中的Geometry,可能的结构嵌套情况是：
        /// GeometryDrawing    属性Geometry    属性Pen  属性Transform
        /// 从Geometry属性和它的子属性Transform中得到Geometry
        /// </summary>
        public static Geometry GetGeometryOfGeometryDrawing(XmlNode geometryDrawingNode)
        {
            string data;
            string transform;
            Geometry geo;

            try
            {
                // An inline Geometry attribute takes precedence; when it is present, it is parsed
                // and returned without looking at child elements.
                data = (string)geometryDrawingNode.Attributes["Geometry"].InnerText;
            }
            catch (Exception)
            {
                data = null;
            }

            geo = null;

            if (geometryDrawingNode == null)
                return null;

            try
            {
                if (data != null)
                {
                    geo = Geometry.Parse(data);
                    return geo;
                }

                // Otherwise this looks for a GeometryDrawing.Geometry property element holding a
                // PathGeometry; if there are several, the last one wins.
                foreach (object child in geometryDrawingNode.ChildNodes)
                {
                    if (child is XmlNode && string.Equals(((XmlNode)child).Name.ToUpper(), "GEOMETRYDRAWING.GEOMETRY"))
                    {
                        foreach (object gChild in ((XmlNode)child).ChildNodes)
                        {
                            if (gChild is XmlNode && string.Equals((((XmlNode)gChild).Name.ToUpper()), "PATHGEOMETRY"))
                            {
                                // Transform and Figures are both required here; a missing one
                                // throws, and the catch then returns null for the whole drawing.
                                transform = (string)((XmlNode)gChild).Attributes["Transform"].InnerText.Trim();
                                Geometry childGeo = Geometry.Parse(((XmlNode)gChild).Attributes["Figures"].InnerText.Trim());

                                PathGeometry mergeGeo = new PathGeometry();
                                mergeGeo.AddGeometry(childGeo);
                                mergeGeo.Transform = Transform.Parse(transform);
                                geo = mergeGeo;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Parse errors also give null, which GetGroupGeometry treats as no geometry and
                // skips.
                return null;
            }
            // Null when neither an inline Geometry nor a matching PathGeometry was found.
            return geo;
        }

        #endregion

    }
}
