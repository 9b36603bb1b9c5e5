namespace AnpLib.Common
{
    /// <summary>
    /// 模型（项目）类型: the program's four kinds of model. The pieces name each kind in words of their own; each
    /// such name is an alias of its kind, so that the kind a template, an open or an import gives a model is the kind
    /// that the calculation, the results, the sensitivity analysis, the alternatives and the survey test. Where the
    /// pieces name the two kinds with a control layer over networks by a pair of names (MainAlt/SubGoal,
    /// FullAnpModel/BocrModel, MixedAhp/MixedAnp, Rir/Rafsir, Fahp/FAnp, ANnP/AnP, CtrlAnp/Mdm, ControlAndNetworks/
    /// ControlAndNetworksWithFeedback, Type3/Type4, the survey import's TwoResultAhp/AnpWithoutNodeInfluence), the
    /// first is the control layer with its networks and the second the BOCR model. A model file holds its kind's
    /// number (XmlCrypter), so the four kinds keep their places.
    /// </summary>
    public enum ProjectType
    {
        /// <summary>
        /// 层次结构模型: the hierarchy alone, without networks (the calculation's AHP)
        /// </summary>
        Ahp,
        /// <summary>
        /// 网络模型: a network alone, without control criteria (the calculation's ANP)
        /// </summary>
        ANP,
        /// <summary>
        /// 控制层加网络层模型: a control layer with a network under each control criterion
        /// </summary>
        MainAlt,
        /// <summary>
        /// BOCR模型: benefits, opportunities, costs and risks over their networks
        /// </summary>
        BocrModel,

        // the hierarchy: the new-model template, the .ahp open, the calculation's preprocess, the sensitivity
        // analysis, the results, the survey workbook and its import
        NoNetwork = Ahp,
        ClusterAndCriteria = Ahp,
        MultiLayer = Ahp,
        AHP = Ahp,
        TO_GOAL = Ahp,
        AhpModel = Ahp,
        Hierarchy = Ahp,
        Hierachy = Ahp,
        Clustering = Ahp,
        Control = Ahp,
        AhpSurvey = Ahp,
        Type1 = Ahp,
        // the network alone
        NoControlCriteria = ANP,
        NetworkAndAlternatives = ANP,
        SimpleNetwork = ANP,
        Anp = ANP,
        AnpNetwork = ANP,
        TO_INFLUECNCE = ANP,
        OnlyCriteriaAnpModel = ANP,
        SimpleAnpModel = ANP,
        SimpleAhp = ANP,
        JustANetwork = ANP,
        Network = ANP,
        独立网络 = ANP,
        ApSurvey = ANP,
        Type2 = ANP,
        // the control layer with its networks (Official: the model the program starts with)
        AllTypeNetwork = MainAlt,
        Official = MainAlt,
        ControlNetwork = MainAlt,
        Existing = MainAlt,
        AnpModel = MainAlt,
        Hybrid = MainAlt,
        FullAnpModel = MainAlt,
        CtrlAnp = MainAlt,
        ControlANP = MainAlt,
        ControlAndNetworks = MainAlt,
        OnlyNetworkAnpModel = MainAlt,
        ANnP = MainAlt,
        MixedAhp = MainAlt,
        Rir = MainAlt,
        Fahp = MainAlt,
        Type3 = MainAlt,
        TwoResultAhp = MainAlt,
        // the BOCR model
        SubGoal = BocrModel,
        BocrNetwork = BocrModel,
        AnpBenefitRiskModel = BocrModel,
        ControlAndNetworksWithFeedback = BocrModel,
        AnP = BocrModel,
        Mdm = BocrModel,
        MixedAnp = BocrModel,
        Rafsir = BocrModel,
        FAnp = BocrModel,
        Type4 = BocrModel,
        AnpWithoutNodeInfluence = BocrModel,

        // names that mean no kind of this program, values of their own for the code that names them: the library's
        // model types of older files (XmlCrypter) and of its evaluation check (ModelParser), and the other kinds the
        // pieces test
        AHPNetwork,
        SmallWorld,
        ScaleFree,
        DecisionMatrix,
        Matrix = DecisionMatrix,
        EvaluateWithAnp,
        Unknown,
        Normal,
        ProjectNormal,
        Info,
        Multiple,
        AHPCLUSTER,
        Membership,
        MaximumDiscreteTest,
        OrfhDecisionMatrix,
        ORIENTEDRANDOMFORESTH,
        PP,
        RequirementDiagnose,
        StockSelection,
        WithoutAlternative,
        wps,
        device,
        network,
        component
    }
}
