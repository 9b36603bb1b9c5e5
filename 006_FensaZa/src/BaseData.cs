/*
 * Holds one bar's data. The element, cluster and network names, the value and the cluster value
 * are fixed at construction, while the brush stays settable so a palette can recolour the item
 * later.
 */
using System.Windows.Media;

namespace FensaZa
{
    public class BaseData
    {
        public BaseData(string elementName, string clusterName, string networkName, double val, double valOfCluster, Brush color, int index, double percentage)
        {
            ElementName = elementName;
            ClusterName = clusterName;
            NetworkName = networkName;
            Val = val;
            ValOfCluster = valOfCluster;
            Color = color;
        }

        public string ElementName { get; }
        public string ClusterName { get; }
        public string NetworkName { get; }
        public double Val { get; }
        public double ValOfCluster { get; }
        public Brush Color { get; set; }
    }
}
