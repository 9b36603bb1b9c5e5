using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using AnpLib;
using AnpLib.Exceptions;
using Caliburn.Micro;
using FensaZa;
using Microsoft.Win32;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Media.Imaging;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        private const string NetworkDiagramName = "NetworkDiagram";
        private const string ControlDiagramName = "ControlDiagram";
        private const string CriterionCategoryName = "Criterion";
        private const string ContainerCaptionResourceKey = "ContainerCaption";
        private const string MissingDataResourceKey = "MissingData";
        private const string ErrorCaptionResourceKey = "ErrorCaption";
        private const string MissingDataPlaceholder = "{0}";
        private const string FirstUnusedConnectorName = "Connector1";
        private const string SecondUnusedConnectorName = "Connector2";
        private const string ThirdUnusedConnectorName = "Connector3";

        private void InitializeSingleAddedItem(object addedItem, YaanpDiagram diagram)
        {
            if (addedItem is RadDiagramShape)
            {
                var shape = (RadDiagramShape) addedItem;
                shape.FontFamily = new System.Windows.Media.FontFamily(DefaultFontFamily);
                shape.FontSize = DefaultFontSize;
                shape.FontStyle = DefaultFontStyle;
                shape.FontWeight = DefaultFontWeight;

                if (shape.GetItemType() == 203 || shape.GetItemType() == 208)
                    _addedNetworkNodeShape = shape;
                else
                    _addedNetworkNodeShape = null;
            }

            if (addedItem is RadDiagramConnection)
            {
                var connection = (RadDiagramConnection) addedItem;
                _addedConnection = connection;
                // A connection of type 0 has no type yet and gets the model default. Afterwards, a
                // control-diagram connection that still reads 902 is changed to 901.
                if (connection.GetItemType() == 0)
                {
                    connection.SetItemType(_model.CurrentConnTool);
                    if (diagram.Name == NetworkDiagramName)
                        connection.SetItemType(_model.CurrentConnTool);
                    else if (connection.GetItemType() != 902)
                        connection.SetItemType(_model.CurrentConnTool);
                    else
                        connection.SetItemType(901);
                }
            }
        }

        private void InitializeAddedShape(RadDiagramShapeBase shape, YaanpDiagram sourceDiagram)
        {
            // Default content and a node index are given only to shapes with empty content. A
            // shape that already has text keeps its index.
            if (shape.Content.ToString().Length == 0)
            {
                switch (shape.GetItemType())
                {
                    case 100:
                        shape.Content = Const.DefaultContent100;
                        break;
                    case 101:
                        shape.Content = Const.DefaultContent101;
                        break;
                    case 102:
                        shape.Content = Const.DefaultContent102;
                        break;
                    case 103:
                        shape.Content = Const.DefaultContent103;
                        break;
                    case 201:
                        shape.Content = Const.DefaultContent201;
                        break;
                    case 202:
                        shape.Content = Const.DefaultContent202;
                        break;
                    case 203:
                        shape.Content = Const.DefaultContent203;
                        break;
                    case 204:
                        shape.Content = Const.DefaultContent204;
                        if (shape is RadDiagramContainerShape)
                            ((RadDiagramContainerShape) shape).CollapsedContent =
                                GetResourceText(ContainerCaptionResourceKey);
                        break;
                    case 205:
                        shape.Content = Const.DefaultContent205;
                        break;
                    default:
                        shape.Content = "";
                        break;
                }

                // The next node index is taken from the diagram that raised the event, not from
                // the diagram chosen above.
                shape.SetNodeIndex(GetNextNodeIndex(sourceDiagram));
            }

            // A 201 shape keeps only the connector not named here. A 202 shape keeps two
            // connectors. Removing by name assumes these connectors exist on the shape.
            if (shape.GetItemType() == 201)
            {
                shape.Connectors.Remove(shape.Connectors[FirstUnusedConnectorName]);
                shape.Connectors.Remove(shape.Connectors[SecondUnusedConnectorName]);
                shape.Connectors.Remove(shape.Connectors[ThirdUnusedConnectorName]);
            }

            if (shape.GetItemType() == 202)
            {
                shape.Connectors.Remove(shape.Connectors[FirstUnusedConnectorName]);
                shape.Connectors.Remove(shape.Connectors[SecondUnusedConnectorName]);
            }
        }

        private static string GetResourceText(string key)
        {
            // This throws if the key is missing from the application resources.
            return System.Windows.Application.Current.Resources[key].ToString();
        }
    }
}
