using AnpLib.Common;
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
        /// The parser as the backstage's model check (MainViewModel.16) makes it: the model string is parsed as by the
        /// main constructor; the options it names are kept with the parser (this parser has no other use for them).
        /// </summary>
        public ModelParser(ProjectType modelType, string modelString, bool isNetworksIndependent, bool useFullNetworkNodeName,
            bool moveOverInvalidNode, bool useUncertainJudgmentRange, object projectSettings)
            : this(modelType, modelString)
        {
            IsNetworksIndependent = isNetworksIndependent;
            UseFullNetworkNodeName = useFullNetworkNodeName;
            MoveOverInvalidNode = moveOverInvalidNode;
            UseUncertainJudgmentRange = useUncertainJudgmentRange;
            _anpModelData.ProjectSettings = projectSettings;
        }

        public bool IsNetworksIndependent { get; }
        public bool UseFullNetworkNodeName { get; }
        public bool MoveOverInvalidNode { get; }
        public bool UseUncertainJudgmentRange { get; }

        /// <summary>
        /// The parsed model under the name the survey imports (yaanp MainViewModel.21, .27) read it.
        /// </summary>
        public AnpModel AnpModel => AnpModelData;

        public AnpModel ModelBackup => AnpModelData;
    }
}
