/*
 * Holds a cluster's network id, cluster id, text, a selection flag and its model elements, and
 * renders those elements as one numbered block of text.
 */
using AnpLib.DataStructure;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace yaanp.DataStructures
{
    public class ClusterInfo4Settings
    {
        public string NetworkId { get; set; }
        public string ClusterId { get; set; }
        public string ClusterText { get; set; }
        /// <summary>
        /// The constructor does not set this, so it starts false.
        /// </summary>
        public bool IsSelected { get; set; }
        public List<ModelElement> Elements { get; set; }

        /// <summary>
        /// 节点包含的元素的文本
        /// </summary>
        public string ElementsText
        {
            // Numbers elements from 1 and joins each MainText with CRLF, with no line break after
            // the last one; for elements "a" and "b" the result is "1:a\r\n2:b".
            get
            {
                var sb = new StringBuilder();
                // A null list and an empty list both give an empty string instead of throwing.
                if (Elements == null)
                {
                    return "";
                }

                if (Elements.Count > 0)
                {
                    for (var i = 0; i < Elements.Count; i++)
                    {
                        if (i < Elements.Count - 1)
                        {
                            sb.Append((i + 1) + ":" + Elements[i].MainText + "\r\n");
                        }
                        else
                        {
                            sb.Append((i + 1) + ":" + Elements[i].MainText);
                        }
                    }
                }
                else
                {
                    return "";
                }
                return sb.ToString();
            }
        }

        public ClusterInfo4Settings(string networkId, string clusterId, string clusterText, List<ModelElement> elements)
        {
            NetworkId = networkId;
            ClusterId = clusterId;
            ClusterText = clusterText;
            Elements = elements;
        }
    }
}
