/*
 * A one-way converter from a NodeType, given as its integer value, to the default caption held in
 * NodeDefaultText. Any value outside the AHP, ANP and control-goal cases listed turns into an
 * empty string, and ConvertBack is not supported.
 */
using System.Windows.Data;
using AnpLib;
using AnpLib.DataStructure;
using System;

namespace yaanp.UiUtilities
{
	[ValueConversion(typeof(int), typeof(string))]
    public class NodeTypeToStringConverter :IValueConverter
    {
	    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	    {
		    string result;
		    // IsAssignableFrom also passes object and other types string derives from or
		    // implements, so a target typed object is accepted.
		    if (!targetType.IsAssignableFrom(typeof(string)))
		    {
			    throw new InvalidOperationException("The target must be string");
	        }

		    // This unboxes value as int with no catch. A null value throws NullReferenceException,
		    // and a boxed type that cannot unbox to int throws InvalidCastException.
		    int index = (int) value;

		    switch (index)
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

		        default:
		            result = "";
		            break;
	    }

	    return result;
	}

	    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	    {
	        throw new NotSupportedException();
	    }
    }
}
