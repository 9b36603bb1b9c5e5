/*
 * Groups the text of an element with the text of its node and its cluster, a flag marking whether
 * it is an alternative, and a list of RelationItemOfNetwork entries.
 */
namespace AnpLib.DataStructure
{
    using System;
    using System.Collections.Generic;

    public partial class ElementRelation
    {


        #region Attribute
        private string text;
        private string nodeText;
        private string clusterText;
        private bool isAlternative;
        private List<RelationItemOfNetwork> relationItemsOfNetwork;
        #endregion

        #region Property
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public string NodeText
        {
            get { return nodeText; }
            set { nodeText = value; }
        }


        public string ClusterText
        {
            get { return clusterText; }
            set { clusterText = value; }
        }

        public bool IsAlternative
        {
            get { return isAlternative; }
            set { isAlternative = value; }
        }

        public List<RelationItemOfNetwork> RelationItemsOfNetwork
        {
            get { return relationItemsOfNetwork; }
            set { relationItemsOfNetwork = value; }
        }
        #endregion

        #region Constructor function
        /// <summary>
        /// No argument is checked, so any of the strings or the list may be stored as null; the
        /// list is kept as a reference, so changes the caller makes to it later show through
        /// RelationItemsOfNetwork.
        /// </summary>
        public ElementRelation(string text, string nodeText, string clusterText, bool isAlternative, List<RelationItemOfNetwork> relationItemsOfNetwork)
        {
            this.Text = text;
            this.NodeText = nodeText;
            this.ClusterText = clusterText;
            this.IsAlternative = isAlternative;
            this.RelationItemsOfNetwork = relationItemsOfNetwork;
        }
        #endregion

    }
}
