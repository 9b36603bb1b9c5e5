/*
 * Holds global text, web-link, help-file and help-page settings as public static fields, so any
 * code can read or reassign them. String fields have no initializer and stay null until something
 * assigns them. Integer fields start with fixed page numbers. Most help page numbers sit next to
 * the filename field they go with, but some pages have no filename partner.
 */
using RenvaTorPlugin.Data;

namespace yaanp
{
    public class Urls
    {
        /// <summary>
        /// Like every string field here, this is a mutable static field with no value until it is
        /// assigned.
        /// </summary>
        public static string RenvaTorOfficalWeb;

        /// <summary>
        /// This group and the one after it hold message and link text, not only web addresses,
        /// despite the class name.
        /// </summary>
        public static string OneCtrlClusterOrNodeItemInNetwork;
        public static string CannotDeleteCtrlGoalOfNetwork;
        public static string OnlyNetworkCanCutOperate;
        public static string AnpNodeMustInCluster;
       
        public static string DuplicateGoalPrompt;
        public static string CannotCalcPlzCheckMatrixData;
        public static string VideoDemoUrl;
        public static string EvaGearHelpUrl;
        public static string GroupConsistentComment;

        /// <summary>
        /// The extension, the three language suffixes and the default name are stored as separate
        /// pieces, so callers must combine them.
        /// </summary>
        public static string HelpExtFilename;
        public static string ZhcnFilenameSuffix;
        public static string ZhhkFilenameSuffix;
        public static string EnusFilenameSuffix;
        public static string HelpFilenameDefault;

        /// <summary>
        /// Page 66 goes with HelpFilenameOfLimitMatrixCalcMethods, and each later filename/page
        /// pair follows the same pattern.
        /// </summary>
        public static string HelpFilenameOfLimitMatrixCalcMethods;
        public static int HelpPageOfLimitMatrixCalcMethods = 66;

        public static string HelpFilenameOfIntegerFormula;
        public static int HelpPageOfIntegerFormula = 52;

        public static string HelpFilenameOfAlternatives;
        public static int HelpPageOfAlternatives = 56;

        /// <summary>
        /// The page field below is singular "RelationSetting" while this field is plural
        /// "RelationSettings", so search for both names.
        /// </summary>
        public static string HelpFilenameOfRelationSettings;
        public static int HelpPageOfRelationSetting = 51;

        /// <summary>
        /// These five license-admin pages have no filename field of their own.
        /// </summary>
        public static int HelpPageOfLicenseAdminWelcome = 22;
        public static int HelpPageOfLicenseAdminOption = 23;
        public static int HelpPageOfLicenseAdminLicReq = 25;
        /// <summary>
        /// This holds 25, the same value as HelpPageOfLicenseAdminLicReq, so changing one does not
        /// change the other.
        /// </summary>
        public static int HelpPageOfLicenseAdminLicReqSend = 25;
        public static int HelpPageOfLicenseAdminComplete = 24;

        public static string HelpFilenameOfMatrixCheck;
        public static int HelpPageOfMatrixCheck = 92;

        /// <summary>
        /// The four wizard pages are out of order: page 1 is 78, page 4 is 79, page 2 is 81 and
        /// page 3 is 82.
        /// </summary>
        public static int HelpPageOfWjxGenWizardPage1 = 78;
        public static int HelpPageOfWjxGenWizardPage2 = 81;
        public static int HelpPageOfWjxGenWizardPage3 = 82;
        public static int HelpPageOfWjxGenWizardPage4 = 79;

        public static string HelpFilenamePreCalc;
        public static int HelpPageOfPreCalcAdjust = 67;
        public static int HelpPageOfPreCalcFill = 7;

        public static string HelpFilenameOfLicense;
        /// <summary>
        /// This holds 22, the same value as HelpPageOfLicenseAdminWelcome, but the two are separate
        /// fields.
        /// </summary>
        public static int HelpPageOfLicense = 22;

        public static string HelpFilenameOfTransferLicense;
        public static int HelpPageOfTransferLicense = 27;

        /// <summary>
        /// This field and StartWizardWelcomePageHelp have no paired filename field.
        /// </summary>
        public static int HelpPageOfGroupDataAnalysis = 101;

        public static int StartWizardWelcomePageHelp = 30;

        /// <summary>
        /// Every Fce entry from here on pairs a filename field with a page number, and the page
        /// numbers range from 128 to 149.
        /// </summary>
        public static string HelpFilenameOfFceFuzzyIntegration;
        public static int HelpPageOfFceFuzzyIntegration = 144;
        public static string HelpFilenameOfFceNormalGenFirstStep;
        public static int HelpPageOfFceNormalGenFirstStep = 136;
        public static string HelpFilenameOfFceNormalGenSecondStep;
        public static int HelpPageOfFceNormalGenSecondStep = 128;
        public static string HelpFilenameOfFceNormalGenThirdStep;
        public static int HelpPageOfFceNormalGenThirdStep = 130;
        public static string HelpFilenameOfFceNormalSummary;
        public static int HelpPageOfFceNormalSummary = 131;
        public static string HelpFilenameOfFceNormalAdvSetting;
        public static int HelpPageOfFceNormalAdvSetting = 133;
        public static string HelpFilenameOfFceNormalWjxSettingData;
        public static int HelpPageOfFceNormalWjxSettingData = 135;
        public static string HelpFilenameOfFceImportWjxStep1;
        public static int HelpPageOfFceImportWjxStep1 = 140;
        public static string HelpFilenameOfFceImportWjxStep2;
        public static int HelpPageOfFceImportWjxStep2 = 142;
        public static string HelpFilenameOfFceLevelTypeEdit;
        public static int HelpPageOfFceLevelTypeEdit = 134;
        public static string HelpFilenameOfFceObjectiveValueSet;
        public static int HelpPageOfFceObjectiveValueSet = 148;
        public static string HelpFilenameOfFceObjectiveStdFuzzySet;
        public static int HelpPageOfFceObjectiveStdFuzzySet = 149;
    }
}
