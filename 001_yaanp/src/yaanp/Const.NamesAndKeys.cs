namespace yaanp
{
    /// <summary>
    /// Members of Const that Models/MainModel.2.cs uses. The preview names follow what Common.Utilities.XmlCrypter writes into
    /// a saved model: the root element holds a Picture element with Size and Bitmap.
    /// </summary>
    public partial class Const
    {
        public static string Goal => AnpLib.Const.DefaultGoalId;
        public static string MainADiagramName = "MainADiagram";

        public static string XmlElementNameForm = "Picture";
        public static string XmlElementNameImageSize = "Size";
        public static string XmlElementNameImageData = "Bitmap";
        public static string Exception_InvalidRadFile = "文件格式不符合要求。";

        // The names the view models and dialogs use; resource keys are the key names looked up in Application.Current.Resources.
        public static string ResKeyUiTextFuzzySettingMaxMinGroupTitle = "UiTextFuzzySettingMaxMinGroupTitle";
        public static string ResKeyUiTextObjectiveFuzzySettingMaxMinGroupTitleSuffix = "UiTextObjectiveFuzzySettingMaxMinGroupTitleSuffix";
        public static string ResKeyHelpFilePath = "HelpFilePath";
        public static string ResKeyMessageBoxTextTitle = "MessageBoxTextTitle";
        public static string ResKeyUiTextConfirmCritriaSettingChange = "UiTextConfirmCritriaSettingChange";
        public static string ResKeyUiTextConfirmCloseWithoutSaving = "UiTextConfirmCloseWithoutSaving";
        public static string ResKeyUiTextFormulaCheckFailed = "UiTextFormulaCheckFailed";
        public static string ResKeyUiTextFormulaCheckFailedReason = "UiTextFormulaCheckFailedReason";
        public static string ResKeyUiTextFormulaCheckFailedHint = "UiTextFormulaCheckFailedHint";
        public static string AskWhetherToSaveCanceledWorkWhenExit = "AskWhetherToSaveCanceledWorkWhenExit";
        public static string SaveWorkIsCanceled = "SaveWorkIsCanceled";
        public static string SupermatrixPath = "SupermatrixPath";
        public static string SupermatrixFileLoadedErrorMessage = "SupermatrixFileLoadedErrorMessage";
        public static string ErrorSavedResourceName = "ErrorSaved";
        public static string SupermatrixSavedResourceName = "SupermatrixSaved";
        // Settings-file key of the "ask before deleting" choice (WindowsMessageBoxWithCheckbox).
        public static string ConfirmDeleteSetting = "ConfirmDelete";
        public static string ShapeDefaultText = "ShapeDefaultText";
        public static string ShapeImageTitleText = "ShapeImageTitleText";

        // Separators and short texts put between message and cell parts.
        public static string MessageLineBreak = "\r\n";
        public static string DoubleLine = "\r\n\r\n";
        public static string SplitToken = "--";
        public static string Colon = "：";
        public static string FullComma = "，";
        public static string Descriptor = "：";
        public static string FatalErrorClosing = "。";
        // between a criterion id and its network diagram in the survey workbook's model text (MainViewModel.AHP.Pub)
        public static string EqualSign = ":";
        public static string Space = " ";
        public static string ConstSpace = " ";
        public static string SlashDividerWithoutBlank = "/";
        public static string MsgInformation = "提示";
        public static string NameOfAllTestees = "全部被评价对象";

        // Names and ids of diagrams and shapes.
        // the id of the control-layer diagram in the survey workbook's model text (MainViewModel.21)
        public static string GoalTag = "!@LayerDiagram@!";
        public static string RiskTag = "Risk";
        public static string OpportunityTag = "Opportunity";
        public static string OneNetworkDiagramId = "OneNetworkDiagram";
        public static string UnknownNetworkId = "UnknownNetwork";
        public static string DiagramFunctionBox = "DiagramFunctionBox";
        public static string SoruceShapeModelId = "SourceShapeModelId";
        public static string TargetShapeModelId = "TargetShapeModelId";
        public static string BlockMatrixCriterionIdPrefix = "Block";

        /// <summary>
        /// With null, the prefix of a block matrix's criterion id; with the rest of such an id, that rest (the block
        /// number), as MainViewModel.85 splits it.
        /// </summary>
        public static string BlockMatrixCriterionId(string blockNumber) => blockNumber ?? BlockMatrixCriterionIdPrefix;

        // The default text of a new shape, by node type code (AnpLib.NodeType).
        public static string DefaultContent100 = yaanp.UiUtilities.NodeDefaultText.AhpTop;
        public static string DefaultContent101 = yaanp.UiUtilities.NodeDefaultText.AhpMiddle;
        public static string DefaultContent102 = yaanp.UiUtilities.NodeDefaultText.AhpBottom;
        public static string DefaultContent103 = yaanp.UiUtilities.NodeDefaultText.AhpComment;
        public static string DefaultContent201 = yaanp.UiUtilities.NodeDefaultText.AnpCtrlGoal;
        public static string DefaultContent202 = yaanp.UiUtilities.NodeDefaultText.AnpCtrlCriterion;
        public static string DefaultContent203 = yaanp.UiUtilities.NodeDefaultText.AnpNode;
        public static string DefaultContent204 = yaanp.UiUtilities.NodeDefaultText.AnpCluster;
        public static string DefaultContent205 = yaanp.UiUtilities.NodeDefaultText.AnpComment;

        // Colours.
        public static byte AlphaOfAccentColor = 255;
        public static System.Windows.Media.Color SavePromptTimerStageWhiteColor = System.Windows.Media.Colors.White;
        public static System.Windows.Media.Color SavePromptTimerStageYellowColor = System.Windows.Media.Colors.Yellow;
        public static System.Windows.Media.Color SavePromptTimerStageRedColor = System.Windows.Media.Colors.Red;
        public static System.Windows.Media.Color GetConnectionColor() => PairwiseNormalColor;

        // Files.
        public static double ExportBitmapMargin = 10;
        public static string RecentFileListFile => RecentFilePathname;
        public static string OpenFileFilter => "yaanp (*" + FileExtName + ")|*" + FileExtName + "|AHP (*" + AhpFileExtName + ")|*" + AhpFileExtName;
        public static string SaveAndSaveAsFileFilter => "yaanp (*" + FileExtName + ")|*" + FileExtName;
        public static string YaanpSaveFileFilter => SaveAndSaveAsFileFilter;
    }
}
