namespace AnpLib.DataStructure {
    /// <summary>
    /// Names under which the program's model (MainModel.4 GetNetworkDataByCriterionId) fills a connection from a
    /// diagram link: its id and text hand on to Id and Text; the link's kind is kept as given.
    /// </summary>
    public partial class ModelConnection {
        public object ConnectionId {
            get { return Id; }
            set { Id = value?.ToString(); }
        }

        /// <summary>
        /// The kind of link (its diagram tag).
        /// </summary>
        public string ConnectionType { get; set; }

        public string ConnectionContent {
            get { return Text; }
            set { Text = value; }
        }
    }
}
