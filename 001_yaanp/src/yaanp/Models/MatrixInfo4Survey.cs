using AnpLib.JudgementMatrix;
using System;
using System.Collections.Generic;

namespace yaanp.Models
{
    public partial class MatrixInfo4Survey : IComparable
    {
        public string Uuid { get; set; }
        /// <summary>
        /// The id of the element in next level ward;
        /// </summary>
        public string UpperId { get; set; }
        /// <summary>
        /// The id of element in current level;
        /// </summary>
        public string OwnerId { get; set; }
        /// <summary>
        /// The id of network model;
        /// </summary>
        public string NetworkId { get; set; }
        /// <summary>
        /// The id of the cluster in the next level ward that contains the upper id;
        /// </summary>
        public string ClusterIdOfUpperElement { get; set; }
        public List<string> LowerItemIds { get; set; }
        public List<RelativeValue> RelativeValues { get; set; }
        public int SortIndex { get; set; }
        public MatrixInfo4Survey(string upperId, int sortIndex, string clusterIdOfUpperElement, string ownerId, List<string> lowerItemIds,
            string uuid, List<RelativeValue> relativeValues = null, string networkId = null)
        {
            // This list is kept when no relativeValues argument is passed, so RelativeValues is
            // never null.
            RelativeValues = new List<RelativeValue>();
            UpperId = upperId;
            SortIndex = sortIndex;
            ClusterIdOfUpperElement = clusterIdOfUpperElement;
            OwnerId = ownerId;
            // The caller's list is stored as passed, so later changes to it show up here.
            LowerItemIds = lowerItemIds;
            Uuid = uuid;
            RelativeValues = relativeValues ?? RelativeValues;
            NetworkId = networkId;
        }

        /// <summary>
        /// Orders by SortIndex alone, so records with equal SortIndex compare as 0 and their
        /// relative order after sorting is not fixed.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            if (obj is MatrixInfo4Survey)
            {
                if (SortIndex > ((MatrixInfo4Survey)obj).SortIndex)
                {
                    return 1;
                }
                else if (SortIndex == ((MatrixInfo4Survey)obj).SortIndex)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            // A non-MatrixInfo4Survey argument always sorts before this instance instead of
            // throwing.
            return 1;
        }
    }
}
