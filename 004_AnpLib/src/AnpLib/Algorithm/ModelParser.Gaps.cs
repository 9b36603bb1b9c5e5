using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

namespace AnpLib.Algorithm
{
    /// <summary>
    /// Names under which MainViewModel.23 calls the parser: its matrices (GenMatrices) and its model (AnpModelData).
    /// </summary>
    public partial class ModelParser
    {
        public JudgementMatrices Calculate(MinimumChangePrecise precise)
        {
            return GenMatrices(precise);
        }

        public AnpModel ModelData => AnpModelData;

        /// <summary>
        /// The parsed model under the name the survey imports (yaanp MainViewModel.21, .27) read it.
        /// </summary>
        public AnpModel AnpModel => AnpModelData;

        public AnpModel ModelBackup => AnpModelData;
    }
}
