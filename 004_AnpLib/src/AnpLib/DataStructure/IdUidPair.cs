namespace AnpLib.DataStructure
{
    /// <summary>
    /// 标识符--唯一标识符的索引.
    /// </summary>
    public class IdUidPair
    {
        /// <summary>
        /// Holds no logic; neither value is checked, so null or duplicate identifiers pass through
        /// unchanged.
        /// </summary>
        private string _id;
        /// <summary>
        /// 标识符.
        /// </summary>
        public string Id { get => _id; set => _id = value; }

        private string _uid;
        /// <summary>
        /// 唯一标识符.
        /// </summary>
        public string Uid { get => _uid; set => _uid = value; }

        /// <summary>
        /// 标识符--唯一标识符的索引.
        /// </summary>
        /// <param name="id">标识符.</param>
        /// <param name="uid">唯一标识符.</param>
        public IdUidPair(string id, string uid)
        {
            // Both values are stored as given, with no check for null or empty.
            Id = id;
            Uid = uid;
        }
    }
}
