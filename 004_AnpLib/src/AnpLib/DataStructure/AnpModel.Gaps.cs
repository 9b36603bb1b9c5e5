namespace AnpLib.DataStructure
{
    /// <summary>
    /// Lookups of AnpModel under the names the alternatives setting and the calculation call them by.
    /// </summary>
    public partial class AnpModel
    {
        public ModelElement GetNode(string id)
        {
            return GetElementById(id);
        }

        /// <summary>
        /// The text of the element with that id (a node, cluster or control criterion); null when there is none.
        /// </summary>
        public string GetTextById(string id)
        {
            return GetElementById(id)?.MainText;
        }

        /// <summary>
        /// The weights of the AHP matrices of the last calculation, by matrix.
        /// </summary>
        public System.Collections.Generic.List<AnpLib.Common.IdDoublePair> IdAndWeightPairsOfAhpMatricesDouble { get; set; }
    }
}
