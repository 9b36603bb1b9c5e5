namespace AnpLib.Common
{
    /// <summary>
    /// 模型（项目）类型
    /// </summary>
    public enum ProjectType
    {
        /// <summary>
        /// AHP网络模型
        /// </summary>
        AHPNetwork,
        /// <summary>
        /// 小世界网络模型
        /// </summary>
        SmallWorld,
        /// <summary>
        /// 无标度网络模型
        /// </summary>
        ScaleFree,
        /// <summary>
        /// 决策矩阵
        /// </summary>
        DecisionMatrix,
        /// <summary>
        /// 用ANP进行评价
        /// </summary>
        EvaluateWithAnp,
        /// <summary>
        /// 正式的模型（新建模型的缺省类型，Models/MainModel.2）
        /// </summary>
        Official,
        /// <summary>
        /// 多层（控制层加网络层）模型（MultiThreadCalc/Preprocess）
        /// </summary>
        MultiLayer,
        // names the program's view-model pieces and result charts use: the same model kinds under other names
        Ahp = AHPNetwork,
        AhpModel = AHPNetwork,
        Matrix = DecisionMatrix,
        CtrlAnp = MultiLayer,
        ControlANP = MultiLayer,
        ControlAndNetworks = MultiLayer,
        ControlNetwork = MultiLayer,
        // model kinds the pieces name that have no value above
        Anp,
        ANP = Anp,
        AnP = Anp,
        ANnP,
        Hierarchy,
        Hierachy = Hierarchy,
        AhpSurvey,
        ApSurvey,
        AnpBenefitRiskModel,
        AnpModel,
        AnpNetwork,
        AnpWithoutNodeInfluence,
        BocrModel,
        ClusterAndCriteria,
        Clustering,
        Control,
        ControlAndNetworksWithFeedback,
        Existing,
        FAnp,
        Fahp,
        FullAnpModel,
        Hybrid,
        JustANetwork,
        Mdm,
        Membership,
        Network,
        NetworkAndAlternatives,
        Normal,
        OnlyCriteriaAnpModel,
        OnlyNetworkAnpModel,
        OrfhDecisionMatrix,
        ORIENTEDRANDOMFORESTH,
        PP,
        ProjectNormal,
        RequirementDiagnose,
        SimpleAhp,
        SimpleAnpModel,
        StockSelection,
        TO_GOAL,
        TO_INFLUECNCE,
        TwoResultAhp,
        Unknown,
        WithoutAlternative,
        wps,
        独立网络,
        // model types the calculation names
        MainAlt,
        SubGoal,
        // the four model kinds of the AHP survey workbook (MainViewModel.AHP.Pub): the control layer alone, a network
        // alone, a control layer with its networks, the benefit/risk model
        Type1 = AHPNetwork,
        Type2 = Anp,
        Type3 = MultiLayer,
        Type4 = AnpBenefitRiskModel,
        // names the sensitivity-analysis dialog uses
        AHP = AHPNetwork,
        AHPCLUSTER,
        Info,
        Multiple,
        MixedAhp,
        MixedAnp,
        Rir,
        Rafsir,
        // names the open and new pieces (MainViewModel.52, .53) give to the kinds above
        SimpleNetwork = NetworkAndAlternatives,
        BocrNetwork = BocrModel,
        // the new-model templates (MainViewModel.2): hierarchy only, network only, control layer with networks
        NoNetwork = ClusterAndCriteria,
        NoControlCriteria = NetworkAndAlternatives,
        AllTypeNetwork = MultiLayer,
        // kinds the diagram-command follow-up (yaanp ViewModels/MainView.xaml.cs) names and no model of this program has
        device,
        network,
        component,
        // the model kind whose survey has no main diagram (MainViewModel.17)
        MaximumDiscreteTest
    }
}
