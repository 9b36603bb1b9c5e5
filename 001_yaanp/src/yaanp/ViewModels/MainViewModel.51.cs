/*
 * Hooks a Telerik RadDiagram's serialization events so extra values for each item survive save and
 * load, and routes item-change events to the model. On save, each connection's two z-order values
 * are written as strings. On load they are read back, or replaced by a fixed default when absent.
 * Shape loading copies tooltip, tag, Uid, angle, z-order, text and background from the saved
 * dictionary, then gives the shape either a path geometry or an embedded bitmap. The item-change
 * handler picks one of two model calls depending on which diagram raised it.
 */
using AnpLib;
using Caliburn.Micro;
using Common;
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Writes the connection's ZIndex property under the SoruceShapeModelId key and its Panel
        /// attached z-index under TargetShapeModelId, both as strings.
        /// DiagramConnectionDeserialized reads the same two keys back, so the keys and the number
        /// format must stay in step between the two methods.
        /// </summary>
        public void DiagramConnectionSerialized(ConnectionSerializationRoutedEventArgs e)
        {
            #region SoruceShapeModelId - TargetShapeModelId
            if (e.Connection is RadDiagramConnection)
            {
                e.SerializationInfo[Const.SoruceShapeModelId] = (e.Connection as RadDiagramConnection).ZIndex.ToString();
                e.SerializationInfo[Const.TargetShapeModelId] = Panel.GetZIndex(e.Connection as RadDiagramConnection).ToString();
            }
            #endregion
        }

        /// <summary>
        /// Restores the two z-order values written by DiagramConnectionSerialized, handling each
        /// key on its own. A missing key gives 900, and a present one is parsed as an integer, so a
        /// saved "905" yields 905. A value that is not an integer makes Convert.ToInt32 throw a
        /// FormatException out of this handler.
        /// </summary>
        public void DiagramConnectionDeserialized(ConnectionSerializationRoutedEventArgs e)
        {
            #region Smart connector
            if (e.Connection is RadDiagramConnection)
            {
                var sourceModelId = e.SerializationInfo[Const.SoruceShapeModelId];
                if (sourceModelId == null)
                {
                    // Use the default z-index
                    (e.Connection as RadDiagramConnection).ZIndex = 900;
                }
                else
                {
                    // Set the z-index to the one saved with the property
                    (e.Connection as RadDiagramConnection).ZIndex = Convert.ToInt32(e.SerializationInfo[Const.SoruceShapeModelId], CultureInfo.InvariantCulture);
                }

                var targetModelId = e.SerializationInfo[Const.TargetShapeModelId];
                if (targetModelId == null)
                {
                    // Use the default panel z-index
                    Panel.SetZIndex(e.Connection as RadDiagramConnection, 900);
                }
                else
                {
                    // Set the panel z-index to the one saved with the property
                    Panel.SetZIndex(e.Connection as RadDiagramConnection, Convert.ToInt32(e.SerializationInfo[Const.TargetShapeModelId], CultureInfo.InvariantCulture));
                }
            }
            #endregion

        }

        /// <summary>
        /// Rebuilds shape properties after the diagram loads a shape. A container shape gets its
        /// values in the first block. Any shape that is not a RadDiagramShape then leaves the
        /// method. For the rest, the remaining keys are applied in order, ending with the visual.
        /// </summary>
        public void DiagramShapeDeserialized(ShapeSerializationRoutedEventArgs e)
        {
            #region Container
            if (e.Shape is RadDiagramContainerShape)
            {
                // A missing tooltip falls back to the text of the TxtContainer application
                // resource.
                if (e.SerializationInfo["ContainerToolTip"] != null)
                {
                    (e.Shape as RadDiagramContainerShape).ToolTip = e.SerializationInfo["ContainerToolTip"].ToString();
                }
                else
                {
                    (e.Shape as RadDiagramContainerShape).ToolTip = Application.Current.Resources["TxtContainer"].ToString();
                }

                // Missing Tag and Uid values are set to an empty string rather than left alone, so
                // the shape does not keep whatever it had before loading.
                if (e.SerializationInfo["Tag"] != null)
                {
                    (e.Shape as RadDiagramContainerShape).Tag = e.SerializationInfo["Tag"].ToString();
                }
                else
                {
                    (e.Shape as RadDiagramContainerShape).Tag = "";
                }

                if (e.SerializationInfo["Uid"] != null)
                {
                    (e.Shape as RadDiagramContainerShape).Uid = e.SerializationInfo["Uid"].ToString();
                }
                else
                {
                    (e.Shape as RadDiagramContainerShape).Uid = "";
                }

                // The saved angle is read as a double, so a fractional value such as "12.5" is
                // kept as it was saved.
                if (e.SerializationInfo["Angle"] != null)
                {
                    (e.Shape as RadDiagramContainerShape).RotationAngle = Convert.ToDouble(e.SerializationInfo["Angle"], CultureInfo.InvariantCulture);
                }
                else
                {
                    (e.Shape as RadDiagramContainerShape).RotationAngle = 0;
                }

                // Shape z-order is read from the same SoruceShapeModelId key that connections use.
                // When it is missing the default is 203, lower than the 900 given to connections.
                if (e.SerializationInfo[Const.SoruceShapeModelId] != null)
                {
                    (e.Shape as RadDiagramContainerShape).ZIndex = Convert.ToInt32(e.SerializationInfo[Const.SoruceShapeModelId], CultureInfo.InvariantCulture);
                }
                else
                {
                    (e.Shape as RadDiagramContainerShape).ZIndex = 203;
                }

                if (e.SerializationInfo["ContainerText"] != null)
                {
                    string containerText = e.SerializationInfo["ContainerText"].ToString();
                    (e.Shape as RadDiagramContainerShape).Content = containerText;
                }
                else
                {
                    (e.Shape as RadDiagramContainerShape).Content = "";
                }

                #region Background
                var containerBackground = e.SerializationInfo["Background"];
                if (containerBackground != null)
                {
                    // Only the names transparent and white are recognised, compared after trimming
                    // and lower-casing, so " White " matches. Any other saved value leaves the
                    // background as the shape already had it.
                    if (containerBackground.ToString().Trim().ToLower().Equals("transparent"))
                    {
                        (e.Shape as RadDiagramContainerShape).Background = Brushes.Transparent;
                    }
                    else if (containerBackground.ToString().Trim().ToLower().Equals("white"))
                    {
                        (e.Shape as RadDiagramContainerShape).Background = Brushes.White;
                    }
                }
                #endregion
            }
            #endregion

            #region diagram item
            // Shapes of any other type stop here, after the container block above has already run
            // for containers.
            if (!(e.Shape is RadDiagramShape))
            {
                return;
            }

            if (e.SerializationInfo["ContainerText"] != null)
            {
                (e.Shape as RadDiagramShape).Content = e.SerializationInfo["ContainerText"].ToString();
            }
            else
            {
                (e.Shape as RadDiagramShape).Content = "";
            }

            if (e.SerializationInfo["Tag"] != null)
            {
                (e.Shape as RadDiagramShape).Tag = e.SerializationInfo["Tag"].ToString();
            }
            else
            {
                (e.Shape as RadDiagramShape).Tag = "";
            }

            if (e.SerializationInfo["Uid"] != null)
            {
                (e.Shape as RadDiagramShape).Uid = e.SerializationInfo["Uid"].ToString();
            }
            else
            {
                (e.Shape as RadDiagramShape).Uid = "";
            }
            #endregion

            #region diagram Angle
            // Parsed with the invariant culture, so a saved "12.5" reads the same on systems whose
            // decimal separator is a comma. A missing angle resets rotation to 0.
            if (e.SerializationInfo["Angle"] != null)
            {
                (e.Shape as RadDiagramShape).RotationAngle = Convert.ToDouble(e.SerializationInfo["Angle"], CultureInfo.InvariantCulture);
            }
            else
            {
                (e.Shape as RadDiagramShape).RotationAngle = 0;
            }
            #endregion

            #region diagram ZIndex
            if (e.SerializationInfo[Const.SoruceShapeModelId] != null)
            {
                (e.Shape as RadDiagramShape).ZIndex = Convert.ToInt32(e.SerializationInfo[Const.SoruceShapeModelId], CultureInfo.InvariantCulture);
            }
            else
            {
                (e.Shape as RadDiagramShape).ZIndex = 203;
            }
            #endregion

            if (e.SerializationInfo["ContainerText"] != null)
            {
                string shapeText = e.SerializationInfo["ContainerText"].ToString();
                (e.Shape as RadDiagramShape).Content = shapeText;
            }
            else
            {
                (e.Shape as RadDiagramShape).Content = "";
            }

            #region Background
            var background = e.SerializationInfo["Background"];
            if (background != null)
            {
                if (background.ToString().Trim().ToLower().Equals("transparent"))
                {
                    (e.Shape as RadDiagramShape).Background = Brushes.Transparent;
                }
                else if (background.ToString().Trim().ToLower().Equals("white"))
                {
                    (e.Shape as RadDiagramShape).Background = Brushes.White;
                }
            }
            #endregion

            #region diagram Image
            // All three visual keys are read up front. The first non-null one, in the order
            // Geometry, ImageByteArray, ImgUri, decides the visual, and the method returns after
            // handling it.
            var geometry = e.SerializationInfo["Geometry"];
            var imgUri = e.SerializationInfo["ImgUri"];
            var imageByteArray = e.SerializationInfo["ImageByteArray"];

            // Geometry.Parse takes path markup such as "M0,0 L10,10". Invalid markup throws out of
            // this handler, unlike the ImgUri case below, which catches the failure.
            if (geometry != null)
            {
                (e.Shape as RadDiagramShape).Geometry = System.Windows.Media.Geometry.Parse(geometry.ToString());
                return;
            }

            if (imageByteArray != null)
            {
                // The size is fixed to the toolbox item dimensions before decoding, so it is
                // applied even when the image then fails to load.
                RadDiagramShape shape = (RadDiagramShape)e.Shape;
                shape.Height = Const.DiagramTooboxItemHeight;
                shape.Width = Const.DiagramTooboxItemWidth;

                BitmapImage resource = null;
                MemoryStream resources = null;

                try
                {
                    // The value is Base64 text. Bad Base64 or undecodable image bytes are caught
                    // below and turn into a null image.
                    resources = new MemoryStream(Convert.FromBase64String(imageByteArray.ToString()));
                    resource = new BitmapImage();
                    resource.BeginInit();
                    resource.StreamSource = resources;
                    // OnLoad makes EndInit read the whole stream, which is why the stream can be
                    // closed in the finally block. Freeze makes the bitmap immutable so it can be
                    // shared across threads.
                    resource.CacheOption = BitmapCacheOption.OnLoad;
                    resource.EndInit();
                    resource.Freeze();
                }
                catch (Exception)
                {
                    resource = null;
                }
                finally
                {
                    // Runs after both a successful and a failed decode, so the memory stream is
                    // released either way.
                    if (resources != null)
                        resources.Close();
                }

                System.Windows.Controls.Image img = new System.Windows.Controls.Image();

                #region add icon to image
                img.Source = resource;
                #endregion

                // After a failed decode the shape keeps its existing geometry and content, changed
                // only by the new size set above.
                if (resource == null)
                {
                    return;
                }

                #region add image to viewbox
                // Fill stretches the image to the shape's size without keeping its aspect ratio.
                // The negative margin lets it reach 4 units past every edge.
                Viewbox viewBox = new Viewbox() { Stretch = Stretch.Fill, Margin = new Thickness(-4) };
                viewBox.Child = img;

                // The geometry is cleared so the shape shows only the image content.
                shape.Geometry = null;
                shape.Content = viewBox;
                #endregion

                return;
            }

            // ImgUri is treated as path markup for Geometry.Parse, not as an address. A parse
            // failure is not thrown; instead it is reported to the user in a modal error box owned
            // by the main window.
            if (imgUri != null)
            {
                try
                {
                    (e.Shape as RadDiagramShape).Geometry = System.Windows.Media.Geometry.Parse(imgUri.ToString());
                }
                catch (Exception)
                {
                    string cap = Application.Current.Resources["TxtThnksUsinng"].ToString();
                    string msg = Application.Current.Resources["MsgIconNotFound"].ToString();
                    System.Windows.MessageBox.Show(_mainViewWindow, msg, cap, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
            #endregion
        }

        /// <summary>
        /// Chooses the model call by the name of the diagram that raised the event. Any diagram
        /// other than the one named Const.DiagramFunctionBox counts as a drop into the diagram. The
        /// event's container must be a YaanpDiagram, otherwise the cast throws an
        /// InvalidCastException.
        /// </summary>
        public void DiagramItemsChanging(DiagramItemsChangingEventArgs e)
        {
            #region Skip if the shape is a container in toolbox
            if (!((YaanpDiagram)e.Container).Name.Equals(Const.DiagramFunctionBox))
            {
                _model.ItemsDroppedInDeiagram();
                return;
            }
            #endregion

            _model.DiagramItemsChanging();
        }

    }
}
