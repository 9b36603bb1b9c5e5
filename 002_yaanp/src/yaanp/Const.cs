/*
 * Holds application-wide settings in one class. Compile-time constants cover fixed limits and
 * alignment spacing, and mutable static fields get strings, colors and numeric limits from a
 * static constructor. Read-only properties build per-user file and folder paths on demand. The
 * static constructor runs once, before the first use of any static member, so the fields it
 * assigns are filled before outside code can read them. Path properties join the roaming
 * application-data folder with AppName on every read, so they follow later changes to AppName. A
 * nested class reads version numbers from the running assembly.
 */
using System;
using System.Reflection;
using System.Windows.Media;

namespace yaanp
{
    public class Const
    {
        /// <summary>
        /// These are const, so their values are copied into every assembly that references them at
        /// compile time; changing one means rebuilding those callers, unlike the static fields
        /// below, which can also be reassigned at run time.
        /// </summary>
        public const int MaxWidthOfSurveyDiagram = 1920;
        public const int MaxHeightOfSurveyDiagram = 1080;
        public const int SurveyMaxRowNumber = 5000;
        /// <summary>
        /// Four parallel sets of start, end and middle indexes with a minimum scale value. In each
        /// set the middle is the average of start and end: (5+21)/2 = 13, (5+13)/2 = 9, (5+9)/2 =
        /// 7, (5+7)/2 = 6. That gives 17, 9, 5 and 3 indexes from start to end inclusive.
        /// </summary>
        public static int XlsScaleStartIndex19 = 5;
        public static int XlsScaleEndIndex19 = 21;
        public static int XlsScaleMiddleIndex19 = 13;
        public static int XlsScaleMinScale19 = -9;
        public static int XlsScaleStartIndex15 = 5;
        public static int XlsScaleEndIndex15 = 13;
        public static int XlsScaleMiddleIndex15 = 9;
        public static int XlsScaleMinScale15 = -5;
        public static int XlsScaleStartIndex13 = 5;
        public static int XlsScaleEndIndex13 = 9;
        public static int XlsScaleMiddleIndex13 = 7;
        public static int XlsScaleMinScale13 = -3;
        public static int XlsScaleStartIndex12 = 5;
        public static int XlsScaleEndIndex12 = 7;
        public static int XlsScaleMiddleIndex12 = 6;
        public static int XlsScaleMinScale12 = -2;
        /// <summary>
        /// Declared without initializers; every field from here to NodeIndexPrefixChar gets its
        /// value in the static constructor below.
        /// </summary>
        public static double MultiConnPointerXBias;
        public static double MultiConnPointerYBias;
        public static string FceSurveyAhpModelRootElementName;
        public static string FceSurveyAhpModelFileHeaderString;
        public static string FceSaveDataRootElementName;
        public static string FceSaveDataHeaderString;
        public static string RangeSlider4FuzzyNamePrefix;
        public static char PrefixCharOfCtrlCriterionVar;
        public static char PrefixCharOfAlternativeVar;
        public static string PrefixStringOfElementAndCluster;
        public static string SuffixStringOfElementAndCluster;
        public static Color PairwiseTitleColor;
        public static Color PairwiseNormalColor;
        public static Color PairwiseEqualsColor;
        public static Color PairwiseRightColor;
        public static Color PairwiseLeftColor;
        public static Color AccentColorBlue;
        public static Color AccentMouseOverColorBlue;
        public static Color AccentPressedColorBlue;
        public static Color AccentFocusedColorBlue;
        public static Color AccentColorOcean;
        public static Color AccentMouseOverColorOcean;
        public static Color AccentPressedColorOcean;
        public static Color AccentFocusedColorOcean;
        public static Color AccentColorGreen;
        public static Color AccentMouseOverColorGreen;
        public static Color AccentPressedColorGreen;
        public static Color AccentFocusedColorGreen;
        public static Color AccentColorPurple;
        public static Color AccentMouseOverColorPurple;
        public static Color AccentPressedColorPurple;
        public static Color AccentFocusedColorPurple;
        public static Color AccentColorRed;
        public static Color AccentMouseOverColorRed;
        public static Color AccentPressedColorRed;
        public static Color AccentFocusedColorRed;
        public static Color NetworkReviewModeHeaderColor;
        public static Color NetworkReviewModeButtonCheckedColor;
        public static Color NetworkReviewRadioboxMouseOverColor;
        public static Color SortIndexModeButtonCheckedColor;
        public static Color SortIndexModeHeaderColor;
        public static Color SortIndexStrokeColor;
        public static Color SortIndexBackgroundColor;
        public static Color SortIndexForegroundColor;
        public static int MaxColumnNumber;
        public static int MinColumnNumber;
        public static double LowBoundFceObjectiveOriValue;
        public static double MinFceObjectiveOriValue;
        public static int MaxDpiofExportImage;
        public static int NoProDpiofExportImage;
        public static int OutlineShapeTextMaxLength;
        public static int OutlineConnectionTextMaxLength;
        public static int StatusTextDispearSecond;
        public static int UpdateDelayAfterOpenDocumentDispearSecond;
        public static int UpdateCriteriaGridViewSecond;
        public static int PdfChangePageTimer;
        public static int OpenCmdParaFileTimer;
        public static int ShapeBaseZindex;
        public static int ConnectionBaseZindex;
        public static double DiagramTooboxItemWidth;
        public static double DiagramTooboxItemHeight;
        public static double OriginPointLeftForItemMove;
        public static double OriginPointTopForItemMove;
        public static int ItemCountToDisablePasteSelection;
        public static int ItemCountToDisableAutoRefresh;
        public static int ThresholdOfMoreConnectionPoints;
        public static double RibbonStyleGalleryWidthDecrement;
        public static double StdRowHeightOfRowWorksheet;
        public static double StdColumnWidthOfRowWorksheet;
        public static string AppName;
        public static string GalleryFileExtName;
        public static string FileExtName;
        public static string AhpFileExtName;
        public static string WjxMetaDataExtName;
        public static string FileHeaderString;
        public static string XmlRootElementName;
        public static char NodeIndexPrefixChar;
        /// <summary>
        /// Runs once, before the first use of any static member. The inline initializer of
        /// SupermatrixSpreadsheetProtectedPwd runs before this body, and the const members do not
        /// depend on it.
        /// </summary>
        static Const()
        {
            // The save-data root name and the survey-model root name below are the same literal,
            // so code that tells the two formats apart cannot rely on the root element name alone.
            FceSaveDataRootElementName = "yaanp";
            // The header strings are literal text that opens a JSON object and its first key; each
            // of the three header strings has a different key.
            FceSaveDataHeaderString = "{\"FceObjectivename\":";
            ThresholdOfMoreConnectionPoints = 20;
            FceSurveyAhpModelRootElementName = "yaanp";
            FceSurveyAhpModelFileHeaderString = "{\"CtrlCriteriaGroups\":[{\"Id\":";
            XmlRootElementName = "";
            SuffixStringOfElementAndCluster = "_w";
            // Offsets in the same units as the other double layout values; the shown code gives no
            // unit.
            MultiConnPointerXBias = 11.0;
            MultiConnPointerYBias = 21.0;
            RangeSlider4FuzzyNamePrefix = "FuzzyWeight";
            // Char prefixes compare case-sensitively, so the uppercase control-criterion prefix
            // and the lowercase alternative prefix never match each other.
            PrefixCharOfCtrlCriterionVar = 'W';
            PrefixCharOfAlternativeVar = 'v';
            PrefixStringOfElementAndCluster = "W";
            PairwiseTitleColor = Colors.LightGray;
            PairwiseNormalColor = Colors.Gray;
            // Color.FromRgb produces a fully opaque color, the same as FromArgb with alpha 0xff
            // used below; this value has the same RGB bytes as AccentColorGreen.
            PairwiseEqualsColor = Color.FromRgb(0x21, 0x73, 0x46);
            PairwiseRightColor = Color.FromRgb(0x33, 0x66, 0xff);
            PairwiseLeftColor = Color.FromRgb(0xff, 0x99, 0x00);
            // Each accent family has four entries: base, mouse-over, pressed and focused. All of
            // them are fully opaque.
            AccentColorBlue = Color.FromRgb(0x2a, 0x57, 0x9a);
            AccentMouseOverColorBlue = Color.FromArgb(0xff, 0x5d, 0x8a, 0xcd);
            AccentPressedColorBlue = Color.FromArgb(0xff, 0x35, 0x4e, 0x73);
            AccentFocusedColorBlue = Color.FromArgb(0xff, 0x7b, 0x9c, 0xcd);

            AccentColorOcean = Color.FromArgb(0xff, 0x3e, 0x79, 0x8f);
            AccentMouseOverColorOcean = Color.FromArgb(0xff, 0x72, 0xb0, 0xc7);
            AccentPressedColorOcean = Color.FromArgb(0xff, 0x14, 0x49, 0x5d);
            AccentFocusedColorOcean = Color.FromArgb(0xff, 0x89, 0xb6, 0xc7);

            AccentColorGreen = Color.FromArgb(0xff, 0x21, 0x73, 0x46);
            AccentMouseOverColorGreen = Color.FromArgb(0xff, 0x56, 0xb9, 0x84);
            AccentPressedColorGreen = Color.FromArgb(0xff, 0x28, 0x56, 0x3e);
            AccentFocusedColorGreen = Color.FromArgb(0xff, 0x70, 0xb9, 0x92);

            AccentColorPurple = Color.FromArgb(0xff, 0x80, 0x39, 0x7a);
            AccentMouseOverColorPurple = Color.FromArgb(0xff, 0xc0, 0x70, 0xb9);
            AccentPressedColorPurple = Color.FromArgb(0xff, 0x53, 0x13, 0x4e);
            AccentFocusedColorPurple = Color.FromArgb(0xff, 0xc0, 0x85, 0xbb);

            AccentColorRed = Color.FromArgb(0xff, 0xb7, 0x47, 0x2a);
            AccentMouseOverColorRed = Color.FromArgb(0xff, 0xdb, 0x77, 0x5c);
            AccentPressedColorRed = Color.FromArgb(0xff, 0x77, 0x24, 0x0e);
            AccentFocusedColorRed = Color.FromArgb(0xff, 0xdb, 0x92, 0x7e);
            NetworkReviewModeHeaderColor = Colors.DimGray;
            NetworkReviewModeButtonCheckedColor = Color.FromArgb(0xff, 0x49, 0x49, 0x49);
            NetworkReviewRadioboxMouseOverColor = Colors.Gray;

            // Alpha 0x38 out of 0xff makes these two border colors partly transparent, so whatever
            // lies beneath stays visible through them; the fields themselves are declared further
            // down.
            ReviewConnectionSourceNodeBorderColor = Color.FromArgb(0x38, 0xff, 0x00, 0x00);
            ReviewConnectionTargetNodeBorderColor = Color.FromArgb(0x38, 0x00, 0xff, 0x00);
            ReviewBidirectConnectionColor = Colors.DodgerBlue;
            // SortIndexModeHeaderColor and SortIndexBackgroundColor below are built from identical
            // ARGB bytes.
            SortIndexModeButtonCheckedColor = Color.FromArgb(0xff, 0x26, 0x32, 0x38);
            SortIndexModeHeaderColor = Color.FromArgb(0xff, 0x42, 0x5B, 0x67);
            SortIndexStrokeColor = Colors.LawnGreen;
            SortIndexBackgroundColor = Color.FromArgb(0xff, 0x42, 0x5B, 0x67);
            SortIndexForegroundColor = Colors.White;
            // The column bounds are symmetric around zero: -99999 to 99999.
            MaxColumnNumber = 99999;
            MinColumnNumber = -99999;
            // The minimum lies 0.9 below the low bound: -99999999.9 versus -99999999.0.
            LowBoundFceObjectiveOriValue = -99999999.0;
            MinFceObjectiveOriValue = -99999999.9;
            MaxDpiofExportImage = 1000;
            NoProDpiofExportImage = 96;
            OutlineShapeTextMaxLength = 17;
            OutlineConnectionTextMaxLength = 12;
            StatusTextDispearSecond = 6;
            UpdateDelayAfterOpenDocumentDispearSecond = 1;
            UpdateCriteriaGridViewSecond = 1;
            PdfChangePageTimer = 1;
            OpenCmdParaFileTimer = 1;
            // Shapes get a base z-index one above connections: 2 versus 1.
            ShapeBaseZindex = 2;
            ConnectionBaseZindex = 1;
            // Toolbox item width and height are equal, and so are the two move-origin offsets that
            // follow.
            DiagramTooboxItemWidth = 93;
            DiagramTooboxItemHeight = 93;
            OriginPointLeftForItemMove = 19.0;
            OriginPointTopForItemMove = 19.0;
            // Both item-count thresholds share the value 200.
            ItemCountToDisablePasteSelection = 200;
            ItemCountToDisableAutoRefresh = 200;
            RibbonStyleGalleryWidthDecrement = 750;
            StdRowHeightOfRowWorksheet = 19.75;
            StdColumnWidthOfRowWorksheet = 65.0;
            // AppName is part of most per-user paths below; because those properties read it on
            // each access, a later assignment changes every path built afterwards.
            AppName = "";
            GalleryFileExtName = ".galf";
            FileExtName = ".fce";
            AhpFileExtName = ".ahp";
            WjxMetaDataExtName = ".wjx";
            // Another JSON-prefix header; unlike the two above, it ends just after the opening
            // quote of a string value.
            FileHeaderString = "{\"ObjectiveKey\":\"";
            NodeIndexPrefixChar = 'Z';
        }
        /// <summary>
        /// Each property calls Assembly.GetExecutingAssembly on every read, so it reports the
        /// version of the assembly that contains this class, not of the calling assembly.
        /// </summary>
        public class VersionInfo
        {
            /// <summary>
            /// Returns the full version number in the format 
            /// Major.Minor.Build.Revision 
            /// </summary>
            public static string Full
            {
                get
                {
                    // Version.ToString prints only the components that were defined, so the result
                    // may have fewer than four parts.
                    return (Assembly.GetExecutingAssembly().GetName().Version).ToString();
                }
            }
            /// <summary>
            /// Returns the major version number 
            /// </summary>
            public static string Major
            {
                get
                {
                    return (Assembly.GetExecutingAssembly().GetName().Version.Major).ToString();
                }
            }
            /// <summary>
            /// Returns the overall minor version number
            /// </summary>
            public static string Minor
            {
                get
                {
                    return (Assembly.GetExecutingAssembly().GetName().Version.Minor).ToString();
                }
            }
            /// <summary>
            /// Returns the build number for this particular release 
            /// </summary>
            public static string Build
            {
                get
                {
                    // System.Version reports -1 for an undefined build number, so this can return
                    // "-1".
                    return (Assembly.GetExecutingAssembly().GetName().Version.Build).ToString();
                }
            }
            /// <summary>
            /// Gets the specific revision number for this particular release. 
            /// </summary>
            public static string Revision
            {
                get
                {
                    // As with Build, an undefined revision yields "-1".
                    return (Assembly.GetExecutingAssembly().GetName().Version.Revision).ToString();
                }
            }
        }
        public const string UpdateFlagUrl = "http://www.vendor.example/mironor_udcheck.xml";
        public const string ProfessionalInformationUrl = "http://www.vendor.example/yaanp_vc/";
        public static string SupermatrixSpreadsheetProtectedPwd = "<SHEET_PROTECTION_PASSWORD>";
        /// <summary>
        /// Layout constants in device-independent units; being const, they can feed the derived
        /// constants below at compile time.
        /// </summary>
        public const double HeaderHeightOfCluster = 30;
        public const double VerticalIntervalBetweenNodesInClusterAutoAlignment = 20;
        public const double HorizontalIntervalBetweenNodesInClusterAutoAlignment = 20;
        /// <summary>
        /// Half the spacing: 20 / 2 = 10, so the first node sits half an interval from the top
        /// edge; the left offset below is computed the same way.
        /// </summary>
        public const double TopOfNodeInClusterAutoAlignment = VerticalIntervalBetweenNodesInClusterAutoAlignment / 2;
        public const double LeftOfNodeInClusterAutoAlignment = HorizontalIntervalBetweenNodesInClusterAutoAlignment / 2;
        /// <summary>
        /// Declared here but assigned in the static constructor, which runs before any reader can
        /// see them.
        /// </summary>
        public static Color ReviewConnectionSourceNodeBorderColor;
        public static Color ReviewConnectionTargetNodeBorderColor;
        /// <summary>
        /// A fixed thickness, so unlike the border colors above it cannot be changed at run time.
        /// </summary>
        public const double ReviewConnectionNodeBorderThickness = 3.9;
        public static Color ReviewBidirectConnectionColor;
        /// <summary>
        /// Expression-bodied properties return the same string literal on each read and cannot be
        /// assigned.
        /// </summary>
        public static string NaString => "N/A";
        public static string SurveyExampleLineUpperElementId => "IdString";
        /// <summary>
        /// GetFolderPath is called again on every access and its result is trimmed before the fixed
        /// relative part is appended with a backslash.
        /// </summary>
        public static string ExamplesFolder =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\yaanp_example";
        public static string XlsTemplateFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\xls_template\xls_template.fce";
        /// <summary>
        /// This config path depends on AppName, while the next one always points at the fixed yaanp
        /// folder regardless of AppName.
        /// </summary>
        public static string FceLvlsConfigFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName + @"\config";
        public static string FceLvlsConfigFilePathnameWithYaanp =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\yaanp\config";
        /// <summary>
        /// These header literals use full-width colon characters, not ASCII ':', so only text with
        /// those exact characters compares equal.
        /// </summary>
        public static string FceSurveyHeaderV1 => "2018-05-23 00：49：04";
        public static string FceSurveyHeaderV2 => "2019-05-23 00：49：04";
        public static string AnpSurveyHeader => "2018-05-23 00：49：03";
        public static string NormalTypeName => "Normal";
        /// <summary>
        /// A literal separator; code splitting on it must use exactly this string.
        /// </summary>
        public static string DiagramSeperateString => "@Zp@DiagramContent@wz@";
        public static string SystemGalleriesPath
        {
            get
            {
                // BaseDirectory may or may not end in a backslash. The check adds one only when it
                // is missing: "C:\App\" and "C:\App" both become "C:\App\Galleries\".
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                if (dir[dir.Length - 1] == '\\')
                    return dir + @"Galleries\";
                else
                    return dir + @"\Galleries\";
            }
        }
        /// <summary>
        /// Unlike SystemGalleriesPath, this is built under the per-user application-data folder,
        /// and it always ends with a trailing backslash.
        /// </summary>
        public static string UserGalleriesPath =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName + @"\Galleries\";
        /// <summary>
        /// The next several paths share one prefix (application data, fixed subfolder, AppName) and
        /// differ only in the relative file name appended.
        /// </summary>
        public static string ConfigFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName + @"\config.ini";
        public static string LayoutDataFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName + @"\lsoft\lods.lsf";
        public static string LayoutResultFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName + @"\lsoft\ltrs.lsf";
        public static string RecentFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName + @"\recent.wtf";
        public static string RiConfigFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName + @"\ri.conf";
        /// <summary>
        /// The per-user folder itself, with no trailing separator; the file paths above are built
        /// with the same prefix.
        /// </summary>
        public static string DocumentsFolderPath =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName;
        /// <summary>
        /// The three bocr paths differ only in their file names, all in the bocr subfolder under
        /// AppName.
        /// </summary>
        public static string BocrEnFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName +
                @"\bocr\bocr_en.dcf.dfe";
        public static string BocrZhcnFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName +
                @"\bocr\bocr_zhcn.dcf.dfe";
        public static string BocrZhhkFilePathname =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\" + AppName +
                @"\bocr\bocr_zhhk.dcf.dfe";
    }
}
