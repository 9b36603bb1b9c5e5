/*
 * Turns diagram XML into a trimmed string and exports diagram images to PNG files. The string path
 * parses the diagram's saved XML, strips a fixed set of attributes from one nested element and
 * serializes the rest. The image path exports the diagram once to a temporary file to read its
 * natural pixel size, works out a size that fits the given limits while keeping the aspect ratio,
 * then exports again to the target file.
 */
using btFy13pd5uf4WC4h18;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using Telerik.Windows.Controls;

namespace yaanp.Helper
{
    public class DiagramXmlHelper
    {
        /// <summary>
        /// Returns null if the final serialization fails; malformed input throws from LoadXml,
        /// because that call is outside any try block.
        /// </summary>
        public static string RemoveDiagramMetadata(string data)
        {
            string result = null;
            XmlDocument xmlDocument = new XmlDocument();
            // Clearing the resolver stops external entities and DTDs in the input from being
            // fetched while parsing.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(data);
            // Each removal has its own try block, so a missing root or child element (the indexer
            // returns null and the call throws) skips only that removal. The other seven still
            // run, and a missing attribute is simply left alone.
            try
            {
                xmlDocument[kgbOBx7BanbFa22Hp9.ol99ukmDA(63202)][kgbOBx7BanbFa22Hp9.ol99ukmDA(63226)].RemoveAttribute(kgbOBx7BanbFa22Hp9.ol99ukmDA(63246));
            }
            catch (Exception)
            {
            }
            try
            {
                xmlDocument[kgbOBx7BanbFa22Hp9.ol99ukmDA(63202)][kgbOBx7BanbFa22Hp9.ol99ukmDA(63226)].RemoveAttribute(kgbOBx7BanbFa22Hp9.ol99ukmDA(50178));
            }
            catch (Exception)
            {
            }
            try
            {
                xmlDocument[kgbOBx7BanbFa22Hp9.ol99ukmDA(63202)][kgbOBx7BanbFa22Hp9.ol99ukmDA(63226)].RemoveAttribute(kgbOBx7BanbFa22Hp9.ol99ukmDA(63270));
            }
            catch (Exception)
            {
            }
            try
            {
                xmlDocument[kgbOBx7BanbFa22Hp9.ol99ukmDA(63202)][kgbOBx7BanbFa22Hp9.ol99ukmDA(63226)].RemoveAttribute(kgbOBx7BanbFa22Hp9.ol99ukmDA(63290));
            }
            catch (Exception)
            {
            }
            try
            {
                xmlDocument[kgbOBx7BanbFa22Hp9.ol99ukmDA(63202)][kgbOBx7BanbFa22Hp9.ol99ukmDA(63226)].RemoveAttribute(kgbOBx7BanbFa22Hp9.ol99ukmDA(63320));
            }
            catch (Exception)
            {
            }
            try
            {
                xmlDocument[kgbOBx7BanbFa22Hp9.ol99ukmDA(63202)][kgbOBx7BanbFa22Hp9.ol99ukmDA(63226)].RemoveAttribute(kgbOBx7BanbFa22Hp9.ol99ukmDA(63350));
            }
            catch (Exception)
            {
            }
            try
            {
                xmlDocument[kgbOBx7BanbFa22Hp9.ol99ukmDA(63202)][kgbOBx7BanbFa22Hp9.ol99ukmDA(63226)].RemoveAttribute(kgbOBx7BanbFa22Hp9.ol99ukmDA(63368));
            }
            catch (Exception)
            {
            }
            try
            {
                xmlDocument[kgbOBx7BanbFa22Hp9.ol99ukmDA(63202)][kgbOBx7BanbFa22Hp9.ol99ukmDA(63226)].RemoveAttribute(kgbOBx7BanbFa22Hp9.ol99ukmDA(63400));
            }
            catch (Exception)
            {
            }
            try
            {
                result = AnpLib.Utilities.Utilities.XmlToString(xmlDocument);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// A null diagram gives an empty string, not null as RemoveDiagramMetadata can return.
        /// </summary>
        public static string GetDiagramDataString(RadDiagram dia)
        {
            if (dia == null)
            {
                return "";
            }
            // Clears the selection before saving.
            dia.DeselectAll();
            return RemoveDiagramMetadata(dia.Save());
        }

        /// <summary>
        /// Returns false for a null diagram or if any step throws; limits are in pixels at 96 DPI.
        /// </summary>
        public static bool SaveDiagramToFile(RadDiagram dia, string imgFileName, double maxWidth, double maxHeight)
        {
            if (dia == null)
            {
                return false;
            }
            // -1 marks "no limit applied"; the later checks rely on these staying negative when
            // the image already fits.
            double width = -1.0;
            double height = -1.0;
            try
            {
                dia.DeselectAll();
                string text = Path.GetFileName(imgFileName);
                // The current tick count makes the temporary name differ between calls, even for
                // the same target file name.
                string path = Path.GetTempPath() + kgbOBx7BanbFa22Hp9.ol99ukmDA(63418) + text + kgbOBx7BanbFa22Hp9.ol99ukmDA(17370) + DateTime.Now.Ticks.ToString() + kgbOBx7BanbFa22Hp9.ol99ukmDA(17242);
                FileStream fileStream = File.Open(path, FileMode.Create);
                try
                {
                    // This first export is only a measurement at the diagram's own size; its file
                    // is deleted once read.
                    dia.ExportToImage(fileStream, new PngBitmapEncoder(), null, default(Size), new SolidColorBrush(Colors.White), default(Thickness), 96.0);
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Dispose();
                    }
                }
                FileStream fileStream2 = File.Open(path, FileMode.Open);
                try
                {
                    BitmapDecoder decoder = BitmapDecoder.Create(fileStream2, BitmapCreateOptions.None, BitmapCacheOption.None);
                    // If no frame can be read, width and height stay -1 and the final export uses
                    // the default size.
                    if (decoder != null && decoder.Frames != null && decoder.Frames.Count >= 1)
                    {
                        BitmapFrame bitmapFrame = decoder.Frames[0];
                        int pixelWidth = bitmapFrame.PixelWidth;
                        int pixelHeight = bitmapFrame.PixelHeight;
                        if (pixelWidth > maxWidth)
                        {
                            width = maxWidth;
                        }
                        if (pixelHeight > maxHeight)
                        {
                            height = maxHeight;
                        }
                        // Example: 2000x1000 with limits 800x800 gives width 800 and height -1, so
                        // widthScale is 0.4 and heightScale is negative. The first branch gives
                        // height 400, which results in 800x400.
                        if (height > 0.0 || width > 0.0)
                        {
                            double widthScale = width / pixelWidth;
                            double heightScale = height / pixelHeight;
                            // Picks the smaller valid scale. Example: 1000x2000 with limits
                            // 800x800 gives widthScale 0.8 and heightScale 0.4, so the else branch
                            // sets width to 400, giving 400x800.
                            if (heightScale < 0.0 || (widthScale >= 0.0 && widthScale < heightScale))
                            {
                                height = pixelHeight * widthScale;
                            }
                            else
                            {
                                width = pixelWidth * heightScale;
                            }
                        }
                    }
                }
                finally
                {
                    if (fileStream2 != null)
                    {
                        fileStream2.Dispose();
                    }
                }
                try
                {
                    // A failed delete is ignored, leaving the temporary file behind, so it does
                    // not fail the save.
                    File.Delete(path);
                }
                catch (Exception)
                {
                }
                FileStream fileStream3 = File.Open(imgFileName, FileMode.Create);
                try
                {
                    // Any remaining negative value means neither limit was exceeded (or measuring
                    // failed), so the default export size is used.
                    if (width < 0.0 || height < 0.0)
                    {
                        dia.ExportToImage(fileStream3, new PngBitmapEncoder(), null, default(Size), new SolidColorBrush(Colors.White), default(Thickness), 96.0);
                    }
                    else
                    {
                        dia.ExportToImage(fileStream3, new PngBitmapEncoder(), null, new Size(width, height), new SolidColorBrush(Colors.White), default(Thickness), 96.0);
                    }
                }
                finally
                {
                    if (fileStream3 != null)
                    {
                        fileStream3.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
