using yaanp.Models.CalcRelated;

namespace yaanp.MultiThreadParas
{
    /// <summary>
    /// To save parameters when called in other thread.
    /// </summary>
    public class PreprocessThreadPara
    {
        /// <summary>
        /// Stores the caller's reference as given; null is accepted without a check.
        /// </summary>
        private PreprocessData _data;
        public PreprocessThreadPara(PreprocessData data)
        {
            _data = data;
        }
    }
}
