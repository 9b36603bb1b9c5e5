/*
 * Holds the judgement matrices of one network, identified by NetworkId and ordered by SortIndex,
 * and moves them to and from XML. Write emits Id and SortIndex attributes plus one JudgementMatrix
 * container holding each matrix's own element. Read expects that layout and assigns the properties
 * only after every child matrix has parsed. Clone copies the id and index and clones each matrix
 * into a fresh list. RiList takes no part in the XML or cloning here.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using AnpLib.DataStructure;

namespace AnpLib.JudgementMatrix
{
    public partial class JudgementMatricesOfANetwork : IComparable
    {
        #region Constructor Destructor
        public JudgementMatricesOfANetwork()
        {
            // Starting with an empty list lets Write and Clone iterate right after construction,
            // without a prior Read.
            Matrices = new List<AnpLib.JudgementMatrix.JudgementMatrix>();
        }
        #endregion
        #region Property
        #region NetworkId
        private string _networkId;
        public string NetworkId
        {
            get { return _networkId; }
            set { _networkId = value; }
        }
        #endregion
        #region SortIndex
        private int _sortIndex;
        public int SortIndex
        {
            get { return _sortIndex; }
            set { _sortIndex = value; }
        }
        #endregion
        #region JudgementMatrix
        private List<AnpLib.JudgementMatrix.JudgementMatrix> _matrices;
        public List<AnpLib.JudgementMatrix.JudgementMatrix> Matrices
        {
            get { return _matrices; }
            set { _matrices = value; }
        }
        #endregion
        #region RiList
        private Ri _riList;
        public Ri RiList
        {
            get { return _riList; }
            set { _riList = value; }
        }
        #endregion
        #endregion
        #region Methods
        /// <summary>
        /// Sorts ascending by SortIndex, so indexes 3 against 5 give -1. Any argument that is not a
        /// JudgementMatricesOfANetwork, including null, compares as equal (0).
        /// </summary>
        public int CompareTo(object other)
        {
            if (!(other is JudgementMatricesOfANetwork))
            {
                return 0;
            }
            JudgementMatricesOfANetwork b = (JudgementMatricesOfANetwork)other;
            if (SortIndex > b.SortIndex)
            {
                return 1;
            }
            if (SortIndex == b.SortIndex)
            {
                return 0;
            }
            return -1;
        }

        public XmlElement Write(XmlDocument xmlDoc)
        {
            XmlElement root = xmlDoc.CreateElement("JudgementMatricesOfANetwork");
            XmlAttribute idAttr = xmlDoc.CreateAttribute("Id");
            idAttr.Value = NetworkId;
            root.Attributes.Append(idAttr);
            XmlAttribute sortIndexAttr = xmlDoc.CreateAttribute("SortIndex");
            sortIndexAttr.Value = SortIndex.ToString();
            root.Attributes.Append(sortIndexAttr);
            // The container is appended even when there are no matrices, so output from Write
            // always has the child element that Read looks up.
            XmlElement matrices = xmlDoc.CreateElement("JudgementMatrix");
            if (Matrices != null && Matrices.Count > 0)
            {
                foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix in Matrices)
                {
                    // Each matrix builds its own element in the same document, and the result is
                    // cast to XmlElement before it is appended.
                    XmlElement matrixNode = (XmlElement)matrix.Write(xmlDoc);
                    matrices.AppendChild(matrixNode);
                }
            }
            root.AppendChild(matrices);
            return root;
        }
        #endregion
        #region Method
        public void Read(XmlElement dataNode)
        {
            string networkId = dataNode.GetAttribute("Id");
            // A SortIndex that is not an integer makes Convert.ToInt32 throw here, before any
            // property of this object has changed.
            int sortIndex = Convert.ToInt32(dataNode.GetAttribute("SortIndex"));
            List<AnpLib.JudgementMatrix.JudgementMatrix> matrixList = new List<AnpLib.JudgementMatrix.JudgementMatrix>();
            // The indexer returns the first child element named JudgementMatrix, and the loop
            // walks its child nodes. The container must exist, and every child must be an element
            // for the cast to succeed.
            foreach (XmlElement matrixNode in dataNode["JudgementMatrix"])
            {
                AnpLib.JudgementMatrix.JudgementMatrix matrix = new AnpLib.JudgementMatrix.JudgementMatrix();
                matrix.Read(matrixNode);
                matrixList.Add(matrix);
            }
            // Assigning only after the whole loop means a failure in any matrix's Read leaves the
            // previous id, index and list in place.
            NetworkId = networkId;
            SortIndex = sortIndex;
            Matrices = matrixList;
        }

        /// <summary>
        /// Returns a copy whose list and matrices are new objects, so edits to the clone's matrices
        /// don't reach this instance. This relies on Matrices being non-null.
        /// </summary>
        public JudgementMatricesOfANetwork Clone()
        {
            JudgementMatricesOfANetwork network = new JudgementMatricesOfANetwork();
            network.NetworkId = NetworkId;
            network.SortIndex = SortIndex;
            network.Matrices = new List<AnpLib.JudgementMatrix.JudgementMatrix>();
            foreach (AnpLib.JudgementMatrix.JudgementMatrix matrix in Matrices)
            {
                AnpLib.JudgementMatrix.JudgementMatrix clonedMatrix = (AnpLib.JudgementMatrix.JudgementMatrix)matrix.Clone();
                network.Matrices.Add(clonedMatrix);
            }
            return network;
        }
        #endregion
    }
}
