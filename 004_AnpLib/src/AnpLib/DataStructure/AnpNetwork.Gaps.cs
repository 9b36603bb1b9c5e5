namespace AnpLib.DataStructure
{
    /// <summary>
    /// Names the sensitivity analysis (MainViewModel.15, WindowSensitiveAnalysis.7) reads a network under: the
    /// control criterion it stands for.
    /// </summary>
    public partial class AnpNetwork
    {
        public string Id => CtrlCriterionId;

        public string RootLabel => CtrlCriterionId;
    }
}
