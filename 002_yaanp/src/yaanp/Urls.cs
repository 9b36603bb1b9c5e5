/*
 * Holds the prompt texts, web addresses and help locations the application shows as public static
 * fields, and fills every one of them in a static constructor that runs once before any field is
 * first read. Most help topics come as a pair: a compiled help file name built from a language
 * suffix and an extension, and the page number to open in that file. Several topics share one file
 * and differ only by page, and a few pages have no file field of their own.
 */
namespace yaanp
{
    public partial class Urls
    {
        /// <summary>
        /// Like every field here, it has no initializer and gets its value in the static
        /// constructor; none is readonly, so code anywhere can reassign it for the whole process.
        /// </summary>
        public static string RenvaTorOfficalWeb;

        /// <summary>
        /// 选中的节点是簇或网络节点
        /// </summary>
        public static string OneCtrlClusterOrNodeItemInNetwork;

        /// <summary>
        /// 目标簇不能删除
        /// </summary>
        public static string CannotDeleteCtrlGoalOfNetwork;

        /// <summary>
        /// 目标簇不能删除
        /// </summary>
        public static string OnlyNetworkCanCutOperate;

        /// <summary>
        /// Prompt text without a summary; the static constructor sets it to a short warning that
        /// the item must belong to a cluster.
        /// </summary>
        public static string AnpNodeMustInCluster;

        /// <summary>
        /// 重复目标名称
        /// </summary>
        public static string DuplicateGoalPrompt;

        /// <summary>
        /// 适定矩阵不能计算极限矩阵和权重，请检查矩阵数值。
        /// </summary>
        public static string CannotCalcPlzCheckMatrixData;
        
        /// <summary>
        /// 演示视频的Url
        /// </summary>
        public static string VideoDemoUrl;

        /// <summary>
        /// 评估齿轮版本的帮助网页地址
        /// </summary>
        public static string EvaGearHelpUrl;

        /// <summary>
        /// 帮助文件的扩展名，全部使用chm
        /// </summary>
        public static string HelpExtFilename;

        /// <summary>
        /// CHM文档中的
        /// </summary>
        public static string ZhcnFilenameSuffix;

        public static string ZhhkFilenameSuffix;

        public static string EnusFilenameSuffix;

        /// <summary>
        /// 默认的密度权重和FCE客观值计算帮助文档
        /// </summary>
        public static string HelpFilenameDefault;

        /// <summary>
        /// 模糊评估起始帮助页码
        /// </summary>
        public static int HelpPageFceStartPage;
        
        /// <summary>
        /// 计算方法限制矩阵-帮助文档
        /// </summary>
        public static string HelpFilenameOfLimitMatrixCalcMethods;

        /// <summary>
        /// 计算方法限制矩阵-帮助页
        /// </summary>
        public static int HelpPageOfLimitMatrixCalcMethods;


        /// <summary>
        /// 计算方法超矩阵整合公式-帮助文档
        /// </summary>
        public static string HelpFilenameOfIntegerFormula;

        /// <summary>
        /// 计算方法超矩阵整合公式-帮助页
        /// </summary>
        public static int HelpPageOfIntegerFormula;


        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfAlternatives;

        /// <summary>
        /// 备选方案
        /// </summary>
        public static int HelpPageOfAlternatives;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfRelationSettings;

        /// <summary>
        /// 元素间关系设置
        /// </summary>
        public static int HelpPageOfRelationSetting;

        /// <summary>
        /// 许可证管理辅助
        /// </summary>
        public static int HelpPageOfLicenseAdminWelcome;

        /// <summary>
        /// 许可证管理辅助
        /// </summary>
        public static int HelpPageOfLicenseAdminOption;

        /// <summary>
        /// 许可证管理辅助
        /// </summary>
        public static int HelpPageOfLicenseAdminLicReq;

        /// <summary>
        /// 许可证管理辅助
        /// </summary>
        public static int HelpPageOfLicenseAdminLicReqSend;

        /// <summary>
        /// 许可证管理辅助
        /// </summary>
        public static int HelpPageOfLicenseAdminComplete;

        /// <summary>
        /// Gets the same file name as every other help entry, "mironor-zhcn.chm".
        /// </summary>
        public static string HelpFilenameOfMatrixCheck;
        /// <summary>
        /// Page number read together with HelpFilenameOfMatrixCheck; the static constructor sets it
        /// to 92.
        /// </summary>
        public static int HelpPageOfMatrixCheck;

        /// <summary>
        /// Four wizard pages with no file name field of their own; they are set to 78, 81, 82 and
        /// 79, so page four of the wizard opens a help page ahead of pages two and three.
        /// </summary>
        public static int HelpPageOfWjxGenWizardPage1;
        public static int HelpPageOfWjxGenWizardPage2;
        public static int HelpPageOfWjxGenWizardPage3;
        public static int HelpPageOfWjxGenWizardPage4;
        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenamePreCalc;

        /// <summary>
        /// 预计算-权重调整
        /// </summary>
        public static int HelpPageOfPreCalcAdjust;

        /// <summary>
        /// 预计算-数据填报
        /// </summary>
        public static int HelpPageOfPreCalcFill;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfLicense;

        /// <summary>
        /// 授权序列号
        /// </summary>
        public static int HelpPageOfLicense;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfTransferLicense;

        /// <summary>
        /// 转移授权
        /// </summary>
        public static int HelpPageOfTransferLicense;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceFuzzyIntegration;

        /// <summary>
        /// 模糊综合评估计算
        /// </summary>
        public static int HelpPageOfFceFuzzyIntegration;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceNormalGenFirstStep;

        /// <summary>
        /// 标准报表-创建/启用报表-第一步
        /// </summary>
        public static int HelpPageOfFceNormalGenFirstStep;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceNormalGenSecondStep;

        /// <summary>
        /// 标准报表-创建/启用报表-第二步
        /// </summary>
        public static int HelpPageOfFceNormalGenSecondStep;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceNormalGenThirdStep;

        /// <summary>
        /// 标准报表-创建/启用报表-第三步
        /// </summary>
        public static int HelpPageOfFceNormalGenThirdStep;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceNormalSummary;

        /// <summary>
        /// 标准报表-汇总修复客观隶属度
        /// </summary>
        public static int HelpPageOfFceNormalSummary;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceNormalAdvSetting;

        /// <summary>
        /// 标准报表-模板高级设置
        /// </summary>
        public static int HelpPageOfFceNormalAdvSetting;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceNormalWjxSettingData;

        /// <summary>
        /// 标准报表-模板高级设置
        /// </summary>
        public static int HelpPageOfFceNormalWjxSettingData;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceImportWjxStep1;

        /// <summary>
        /// 标准报表-问卷星数据导入-第一步
        /// </summary>
        public static int HelpPageOfFceImportWjxStep1;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceImportWjxStep2;

        /// <summary>
        /// 标准报表-问卷星数据导入-第二步
        /// </summary>
        public static int HelpPageOfFceImportWjxStep2;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceLevelTypeEdit;

        /// <summary>
        /// 指标级别类型修改
        /// </summary>
        public static int HelpPageOfFceLevelTypeEdit;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceObjectiveValueSet;

        /// <summary>
        /// FCE-件级二级权重修改
        /// </summary>
        public static int HelpPageOfFceObjectiveValueSet;

        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilenameOfFceObjectiveStdFuzzySet;

        /// <summary>
        /// 标准隶属度-客观隶属度修改
        /// </summary>
        public static int HelpPageOfFceObjectiveStdFuzzySet;

        #region -- 初始化所有帮助路径 --

        /// <summary>
        /// Runs once, on the first use of any Urls member and before that use completes, so readers
        /// see the values set here unless other code has reassigned them since.
        /// </summary>
        static Urls()
        {
            // Each FCE page set below lies between 129 and 149, all after this start page of 128.
            HelpPageFceStartPage = 128;
            OneCtrlClusterOrNodeItemInNetwork = "选中的节点是簇或网络节点";
            OnlyNetworkCanCutOperate = @"目标簇不能删除";
            CannotDeleteCtrlGoalOfNetwork = @"目标簇不能删除";
            CannotCalcPlzCheckMatrixData = "适定矩阵不能计算极限矩阵和权重，请检查矩阵数值。";
            DuplicateGoalPrompt = "重复目标名称";
            AnpNodeMustInCluster = "必须隶属于簇!";
            RenvaTorOfficalWeb = "http://www.evdara.com/app/app.pl?f=soft&k=yaanp&p=more";
            // Stored without a leading dot; the format strings below add the dot between suffix
            // and extension, so zhcn and chm become the tail zhcn.chm.
            HelpExtFilename = "chm";
            
            VideoDemoUrl = "http://mrm.evdara.com/yap/";
            
            EvaGearHelpUrl = "http://fce.evdara.com";
            // These suffixes must be assigned before the file names below read them; if they were
            // moved after, string.Format would render the still-null suffix as empty text and
            // every name would lose its language part.
            ZhcnFilenameSuffix = "zhcn";
            ZhhkFilenameSuffix = "zhhk";
            EnusFilenameSuffix = "enus";
            
            // Every help file name is built from the zhcn suffix and the chm extension, so each
            // one becomes "mironor-zhcn.chm"; a different language needs a different suffix here.
            HelpFilenameDefault = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            // The pre-calculation adjust and fill topics both open this one file, at pages 67 and
            // 7.
            HelpFilenamePreCalc = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            // Used with page 22 for the license topic; the transfer topic on the next line uses
            // page 27 of the same file.
            HelpFilenameOfLicense = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfTransferLicense = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);            
            HelpFilenameOfFceFuzzyIntegration = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);

            HelpFilenameOfFceNormalGenFirstStep = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfFceNormalGenSecondStep = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfFceNormalGenThirdStep = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);

            HelpFilenameOfFceNormalSummary = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfFceNormalAdvSetting = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);

            HelpFilenameOfFceNormalWjxSettingData = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);

            HelpFilenameOfFceImportWjxStep1 = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfFceImportWjxStep2 = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);

            HelpFilenameOfFceLevelTypeEdit = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfFceObjectiveValueSet = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfFceObjectiveStdFuzzySet = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);

            // Alternatives, relation settings, integration formula, limit-matrix methods and
            // matrix check all share this name and differ only by the pages assigned below.
            HelpFilenameOfAlternatives = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfRelationSettings = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfIntegerFormula = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfLimitMatrixCalcMethods = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);
            HelpFilenameOfMatrixCheck = string.Format("mironor-{0}.{1}", ZhcnFilenameSuffix, HelpExtFilename);

            // License-admin wizard pages with no file field of their own; the request and
            // request-send steps both open page 25, and the welcome step opens page 22, the same
            // page as HelpPageOfLicense.
            HelpPageOfLicenseAdminWelcome = 22;
            HelpPageOfLicenseAdminOption = 23;
            HelpPageOfLicenseAdminLicReq = 25;
            HelpPageOfLicenseAdminLicReqSend = 25;
            HelpPageOfLicenseAdminComplete = 24;

            // Each page pairs with the file field of the same topic name, so a renamed field on
            // one side of a pair has to be matched on the other by hand.
            HelpPageOfLimitMatrixCalcMethods = 66;
            HelpPageOfIntegerFormula = 52;
            HelpPageOfAlternatives = 56;
            HelpPageOfRelationSetting = 51;

            HelpPageOfTransferLicense = 27;
            HelpPageOfLicense = 22;
            HelpPageOfPreCalcAdjust = 67;
            HelpPageOfPreCalcFill = 7;
            
            // Fuzzy integration opens page 144, which falls between the import steps at 140 and
            // 142 and the objective pages at 148 and 149.
            HelpPageOfFceFuzzyIntegration = 144;       
         
            // Report generation steps one to three open pages 136, 129 and 130, so step one sits
            // after steps two and three in the help file.
            HelpPageOfFceNormalGenFirstStep = 136;
            HelpPageOfFceNormalGenSecondStep = 129;
            HelpPageOfFceNormalGenThirdStep = 130;

            HelpPageOfFceNormalSummary = 131;
            HelpPageOfFceNormalAdvSetting = 133;
            
            // Questionnaire setting data opens page 135, between the advanced settings at 133 and
            // generation step one at 136.
            HelpPageOfFceNormalWjxSettingData = 135;

            HelpPageOfWjxGenWizardPage1 = 78;
            HelpPageOfWjxGenWizardPage2 = 81;
            HelpPageOfWjxGenWizardPage3 = 82;
            HelpPageOfWjxGenWizardPage4 = 79;

            HelpPageOfMatrixCheck = 92;

            // Import steps one and two open pages 140 and 142; like the other FCE pages, they use
            // the shared file name set above.
            HelpPageOfFceImportWjxStep1 = 140;
            HelpPageOfFceImportWjxStep2 = 142;

            HelpPageOfFceLevelTypeEdit = 134;
            HelpPageOfFceObjectiveValueSet = 148;
            // Last assignment; a new help topic needs its page set here and, if it has its own
            // file field, a matching string.Format line above, or it keeps the default 0 or null.
            HelpPageOfFceObjectiveStdFuzzySet = 149;

        }
        #endregion
    }
}
