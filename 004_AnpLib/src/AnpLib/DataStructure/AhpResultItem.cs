/*
 * Holds one result value tied to the ID of a network, node or cluster, with an optional text, and
 * can write itself to a binary stream and read itself back. Write and Read use the same field
 * order, text, then value, then ID, so a record written by one is read back correctly by the other
 * only while that order matches on both sides.
 */
namespace AnpLib.DataStructure
{
    using System;
    using System.IO;


    public partial class AhpResultItem
    {
        #region Attribute
        /// <summary>
        /// ID of Network, Node or Cluster
        /// </summary>
        private string elementId;
        /// <summary>
        /// The value stored
        /// </summary>
        private double value;
        /// <summary>
        /// optional string 
        /// </summary>
        private string text;
        #endregion


        #region Construction function
        /// <summary>
        /// When left out, the text defaults to null and the value to 0.
        /// </summary>
        public AhpResultItem(string id, string text = null, double val = 0)
        {
            this.ElementId = id;
            this.Text = text;
            this.Value = val;
        }
        #endregion


        #region Property
        public string ElementId
        {
            get { return elementId; }
            set { elementId = value; }
        }


        public double Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        #endregion

        #region Function Operate File
        public void Write(BinaryWriter bw)
        {
            try
            {
                // A null Text is written as an empty string, so after a round trip through Read
                // the item holds an empty string rather than null.
                bw.Write(Text ?? string.Empty);
                bw.Write(Value);
                bw.Write(ElementId);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        public void Read(BinaryReader br)
        {
            try
            {
                Text = (string)br.ReadString();
                Value = (double)br.ReadDouble();
                ElementId = (string)br.ReadString();
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
        #endregion
    }

}
