/*
 * A binding converter whose real work is in ConvertBack, which maps a boxed NodeType through its
 * integer value to a default caption from NodeDefaultText or ConnectionDefaultText. The forward
 * Convert only checks that the target is NodeType and then returns an empty string. ConvertBack
 * gives an empty string for null input, for integers no case covers, and for any exception in the
 * cast or lookup. It throws only when the value is not a NodeType.
 */
using System.Windows.Data;
using AnpLib;
using AnpLib.DataStructure;
using ConnectionType = AnpLib.AnpConnectionType;
using System;

namespace yaanp.UiUtilities
{
    [ValueConversion(typeof(int), typeof(string))]
    public class NodeTypeStringToObjectConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // A target other than NodeType throws here, and any NodeType target gets the empty
            // string below, whatever the value.
            if (targetType != typeof(NodeType))
            {
                throw new InvalidOperationException("The target must be NodeType");
            }



            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result;

            if (value == null)
                return "";

            // The check is on the exact runtime type, so a boxed int or a boxed AnpConnectionType
            // throws. The connection cases below are reached only by a NodeType whose integer
            // equals one of those connection values.
            if (value.GetType() != typeof(NodeType))
            {
                throw new InvalidOperationException("The target must be NodeType");
            }


            try
            {
                // Unboxing to int works only when NodeType's underlying type is int; otherwise
                // InvalidCastException is thrown and the catch returns the empty string.
                int NodeTypeValue = (int) value;

                // Case labels must be distinct integers, so the NodeType and AnpConnectionType
                // values listed cannot overlap, and a new member with a clashing value stops
                // compilation.
                switch (NodeTypeValue)
                {
                    //AHP nodes
                    case (int) NodeType.AhpTop:
                        result = NodeDefaultText.AhpTop;
                        break;
                    case (int) NodeType.AhpMiddle:
                        result = NodeDefaultText.AhpMiddle;
                        break;
                    case (int) NodeType.AhpBottom:
                        result = NodeDefaultText.AhpBottom;
                        break;
                    case (int) NodeType.AhpComment:
                        result = NodeDefaultText.AhpComment;
                        break;

                    //ANP nodes
                    case (int) NodeType.AnpCtrlGoal:
                        result = NodeDefaultText.AnpCtrlGoal;
                        break;
                    case (int) NodeType.AnpCtrlCriterion:
                        result = NodeDefaultText.AnpCtrlCriterion;
                        break;
                    case (int) NodeType.AnpNode:
                        result = NodeDefaultText.AnpNode;
                        break;
                    case (int) NodeType.AnpCluster:
                        result = NodeDefaultText.AnpCluster;
                        break;
                    case (int) NodeType.AnpComment:
                        result = NodeDefaultText.AnpComment;
                        break;

                    //Ctrl→Cluster, Ctrl→Node
                    case (int) NodeType.CtrlGoalClusterOfAnpNetwork:
                        result = NodeDefaultText.CtrlGoalClusterOfAnpNetwork;
                        break;
                    case (int) NodeType.CtrlGoalNodeOfAnpNetwork:
                        result = NodeDefaultText.CtrlGoalNodeOfAnpNetwork;
                        break;

                    //Connections
                    case (int) ConnectionType.Nodirection:
                        result = ConnectionDefaultText.Nodirection;
                        break;
                    case (int) ConnectionType.Unidirection:
                        result = ConnectionDefaultText.Unidirection;
                        break;
                    case (int) ConnectionType.Bidirection:
                        result = ConnectionDefaultText.Bidirection;
                        break;
                    case (int) ConnectionType.Cluster2ClusterHidden:
                        result = ConnectionDefaultText.Cluster2ClusterHidden;
                        break;

                    // An integer no case names, such as an undeclared value cast to NodeType, gets
                    // an empty caption.
                    default:
                        result = "";
                        break;
                }
            }
            catch (Exception)
            {
                return "";
            }

            return result;
        }
    }
}
