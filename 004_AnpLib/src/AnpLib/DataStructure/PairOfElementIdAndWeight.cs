namespace AnpLib.DataStructure
{
    /// <summary>
    /// 元素ID和权重的配对值.
    /// </summary>
    public class PairOfElementIdAndWeight
    {
        private string _elementId;

        /// <summary>
        /// 元素ID.
        /// </summary>
        public string ElementId { get => _elementId; set => _elementId = value; }

        /// <summary>
        /// The weight is not range-checked or normalised here, so the total across pairs depends on
        /// whoever fills them.
        /// </summary>
        private double _weight;

        /// <summary>
        /// 权重.
        /// </summary>
        public double Weight { get => _weight; set => _weight = value; }

        /// <summary>
        /// 元素ID和权重的配对值.
        /// </summary>
        /// <param name="elementId">元素ID.</param>
        /// <param name="weight">权重.</param>
        public PairOfElementIdAndWeight(string elementId, double weight)
        {
            // Fields are stored without validation; a null element ID is accepted.
            ElementId = elementId;
            Weight = weight;
        }
    }
}
