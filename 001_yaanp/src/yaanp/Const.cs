/*
 * Holds application-wide settings: compile-time constants plus mutable static fields for survey
 * limits, spreadsheet scale indices, comparison and accent-theme colours, timers, z-order, file
 * extensions and headers, and paths under the roaming application-data folder. Most values are
 * static fields rather than const, so any code can reassign them at runtime and every later reader
 * sees the new value. The path properties are expression-bodied and rebuild their string from
 * Environment on every read. The nested VersionInfo class queries the executing assembly's version
 * on every access.
 */
using System;
using System.Windows.Media;

namespace yaanp
{
    public partial class Const
    {
        //fixed Survey diagram size in gallery windows
        public const int MaxWidthOfSurveyDiagram = 1920;
        /// <summary>
        /// Being const, these two sizes are copied into referencing assemblies at compile time, so
        /// changing them requires rebuilding those assemblies too.
        /// </summary>
        public const int MaxHeightOfSurveyDiagram = 1080;
        // max index of survey
        public const int SurveyMaxRowNumber = 5000;

        /// <summary>
        /// Each row gives a start index, end index, middle index and minimum scale. In every row
        /// the middle is the midpoint, and the minimum equals start minus middle minus one: for the
        /// first row, (5+21)/2 = 13 and 5-13-1 = -9; for the second, (5+13)/2 = 9 and 5-9-1 = -5.
        /// Keep these relations when editing a row.
        /// </summary>
        public static int XlsScaleStartIndex19 = 5, XlsScaleEndIndex19 = 21, XlsScaleMiddleIndex19 = 13, XlsScaleMinScale19 = -9;
        public static int XlsScaleStartIndex15 = 5, XlsScaleEndIndex15 = 13, XlsScaleMiddleIndex15 = 9, XlsScaleMinScale15 = -5;
        public static int XlsScaleStartIndex13 = 5, XlsScaleEndIndex13 = 9, XlsScaleMiddleIndex13 = 7, XlsScaleMinScale13 = -3;
        public static int XlsScaleStartIndex12 = 5, XlsScaleEndIndex12 = 7, XlsScaleMiddleIndex12 = 6, XlsScaleMinScale12 = -2;

        /// <summary>
        /// Both connection-pointer biases are plain mutable doubles, so callers read whatever value
        /// was last assigned.
        /// </summary>
        public static double MultiConnPointerXBias = 11;

        public static double MultiConnPointerYBias = 21;

        public static string LinkString = "Link";
        public static string UnlinkString = "";
        public static string WeightsDataFileSeparator = "|";

        /// <summary>
        /// The path ends in a backslash, so a file name can be appended directly; Trim strips any
        /// whitespace from the folder path before the subfolders are added.
        /// </summary>
        public static string ExamplesFolder => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\examples\\";

        // for show content of Edit item in Survey Tab in diagram designer
        public static string SurveyExampleLineUpperElementId => "a";

        public static string FceSurveyHeader => "";

        public static string AnpSurveyHeader => "2018-05-23 00：49：03";

        public static string DiagramSeperateString => "@Zp@DiagramContent@wz@";

        /// <summary>
        /// These are chars while the element and cluster markers are strings; char comparison is
        /// ordinal and case-sensitive, so 'v' does not match 'V'.
        /// </summary>
        public static char PrefixCharOfCtrlCriterionVar = 'W';
        public static char PrefixCharOfAlternativeVar = 'v';
        public static string PrefixStringOfElementAndCluster = "E_";
        public static string SuffixStringOfElementAndCluster = "U_";

        // can be extended to object
        public static Color PairwiseTitleColor = Colors.LightGray;

        /// <summary>
        /// FromRgb yields fully opaque colours (alpha 255); the equals colour has the same RGB as
        /// AccentColorGreen, but the two are separate fields and can diverge.
        /// </summary>
        public static Color PairwiseNormalColor = Colors.Gray;
        public static Color PairwiseEqualsColor = Color.FromRgb(33, 115, 70);
        public static Color PairwiseRightColor = Color.FromRgb(51, 102, 255);
        public static Color PairwiseLeftColor = Color.FromRgb(255, 153, 0);
        //http://visualstudiogallery.msdn.microsoft.com/d75dfffa-41ce-48c9-ac72-618cf9979f0b#ViewPanel_Anchor
        // blue
        public static Color AccentColorBlue = Color.FromRgb(42, 87, 154);

        /// <summary>
        /// Each theme defines base, mouse-over, pressed and focused shades; for blue, the
        /// mouse-over shade is the base shade with 51 added to every channel (42→93, 87→138,
        /// 154→205).
        /// </summary>
        public static Color AccentMouseOverColorBlue = Color.FromArgb(255, 93, 138, 205);
        public static Color AccentPressedColorBlue = Color.FromArgb(255, 53, 78, 115);
        public static Color AccentFocusedColorBlue = Color.FromArgb(255, 123, 156, 205);
        // ocean
        public static Color AccentColorOcean = Color.FromArgb(255, 62, 121, 143);

        public static Color AccentMouseOverColorOcean = Color.FromArgb(255, 114, 176, 199);
        public static Color AccentPressedColorOcean = Color.FromArgb(255, 20, 73, 93);
        public static Color AccentFocusedColorOcean = Color.FromArgb(255, 137, 182, 199);
        // green
        public static Color AccentColorGreen = Color.FromArgb(255, 33, 115, 70);

        public static Color AccentMouseOverColorGreen = Color.FromArgb(255, 86, 185, 132);
        public static Color AccentPressedColorGreen = Color.FromArgb(255, 40, 86, 62);
        public static Color AccentFocusedColorGreen = Color.FromArgb(255, 112, 185, 146);

        // purple
        public static Color AccentColorPurple = Color.FromArgb(255, 128, 57, 122);

        public static Color AccentMouseOverColorPurple = Color.FromArgb(255, 192, 112, 185);
        public static Color AccentPressedColorPurple = Color.FromArgb(255, 83, 19, 78);
        public static Color AccentFocusedColorPurple = Color.FromArgb(255, 192, 133, 187);
        // red
        public static Color AccentColorRed = Color.FromArgb(255, 183, 71, 42);

        public static Color AccentMouseOverColorRed = Color.FromArgb(255, 219, 119, 92);
        public static Color AccentPressedColorRed = Color.FromArgb(255, 119, 36, 14);
        public static Color AccentFocusedColorRed = Color.FromArgb(255, 219, 146, 126);

        public static Color NetworkReviewModeHeaderColor = Colors.DimGray;
        /// <summary>
        /// Alpha 255 here makes this equivalent to FromRgb(73, 73, 73).
        /// </summary>
        public static Color NetworkReviewModeButtonCheckedColor = Color.FromArgb(255, 73, 73, 73);
        public static Color NetworkReviewRadioboxMouseOverColor = Colors.Gray;

        public static Color SortIndexModeButtonCheckedColor = Color.FromArgb(255, 38, 50, 56);

        /// <summary>
        /// Header and background share the same ARGB value but are independent fields, so
        /// reassigning one leaves the other unchanged.
        /// </summary>
        public static Color SortIndexModeHeaderColor = Color.FromArgb(255, 66, 91, 103);
        public static Color SortIndexStrokeColor = Colors.LawnGreen;
        public static Color SortIndexBackgroundColor = Color.FromArgb(255, 66, 91, 103);
        public static Color SortIndexForegroundColor = Colors.White;

        /// <summary>
        /// The two bounds are symmetric, spanning -99999 to 99999 inclusive.
        /// </summary>
        public static int MaxColumnNumber = 99999;

        public static int MinColumnNumber = -99999;

        public static int MaxDpiofExportImage = 1000;
        /// <summary>
        /// 96 DPI is the WPF device-independent baseline, where one unit equals one pixel; 1000 is
        /// the upper DPI bound.
        /// </summary>
        public static int NoProDpiofExportImage = 96;

        public static int OutlineShapeTextMaxLength = 17;

        public static int OutlineConnectionTextMaxLength = 12;

        /// <summary>
        /// Both durations are in whole seconds, unlike the save-prompt interval below, which is in
        /// milliseconds.
        /// </summary>
        public static int StatusTextDispearSecond = 6;
        public static int UpdateDelayAfterOpenDocumentDispearSecond = 1;

        public static int PdfChangePageTimer = 1;
        public static int OpenCmdParaFileTimer = 1;

        /// <summary>
        /// The interval is 1000 ms; the yellow and red stages sit at 180 s and 360 s (3 and 6
        /// minutes), and the font size steps 12 → 14 → 18 across the three stages.
        /// </summary>
        public static int SavePromptTimerMilliSeconds = 1000;
        public static int SecondOfSavePromptTimerStageYellow = 180;
        public static int SecondOfSavePromptTimerStageRed = 360;
        public static int SavePromptTimerStageWhiteFontsize = 12;
        public static int SavePromptTimerStageYellowFontsize = 14;
        public static int SavePromptTimerStageRedFontsize = 18;

        /// <summary>
        /// Shapes get a higher base z-index than connections; in WPF a higher ZIndex draws on top,
        /// so shapes placed with these values cover connection lines.
        /// </summary>
        public static int ShapeBaseZindex = 2;        // 2
        public static int ConnectionBaseZindex = 1; // 1

        public static double DiagramTooboxItemWidth = 93;
        public static double DiagramTooboxItemHeight = 93;
        public static double OriginPointLeftForItemMove = 19;
        public static double OriginPointTopForItemMove = 19;
        /// <summary>
        /// Both thresholds are 200 items and are separate fields, so they can be tuned
        /// independently.
        /// </summary>
        public static int ItemCountToDisablePasteSelection = 200;
        public static int ItemCountToDisableAutoRefresh = 200;

        // at last a red dot shape at left top margin of diagram, for issue fix "Telerik.Windows.Diagrams.Core.Element.GetHighlightPoints"
        public static int ThresholdOfMoreConnectionPoints = 20;

        public static double RibbonStyleGalleryWidthDecrement = 750;

        // for row mode worksheet style,not high enough under font size is 12.
        public static double StdRowHeightOfRowWorksheet = 19.75;

        /// <summary>
        /// Works together with the 19.75 row height above for the row-mode worksheet layout.
        /// </summary>
        public static double StdColumnWidthOfRowWorksheet = 65;

        public static string AppName = "yaanp";

        /// <summary>
        /// Every extension includes its leading dot, matching the form that Path.GetExtension
        /// returns.
        /// </summary>
        public static string GalleryFileExtName = ".anpgallery";

        public static string FileExtName = ".ahpdoc";
        public static string BocrFileExtName = ".bocr";
        public static string AhpFileExtName = ".ahp";
        public static string WjxMetaDataExtName = ".wjxmetadata";

        /// <summary>
        /// The embedded '\0' characters are part of the string, so its Length counts them along
        /// with the visible characters.
        /// </summary>
        public static string FileHeaderString = "*HPDAT*\0\0\0"; // need 8 bytes with following "YaanpProcVersion":true\0

        public static string XmlRootElementName = "YaanpLayout";
        public static string FceSurveyAhpModelRootElementName = "FceSurveyAhpModelLayout";
        /// <summary>
        /// As with FileHeaderString, the trailing '\0' characters count toward the string's Length.
        /// </summary>
        public static string FceSurveyAhpModelFileHeaderString = "*FCE-SURVEY-AHP_MODEL*\0\0\0"; // "FceSurveyAhpModel":true\0

        // for overwrite wjx2010; nearly inpossible to have one filename separate a supporting folder named with the s ame name + ".files"
        public static char NodeIndexPrefixChar = 'Z';

        #region product updating

        public const string UpdateFlagUrl = "http://www.product-updates.example/udcheck.xml";
        public const string ProfessionalInformationUrl = "http://www.vendor-info.example/vc/";

        #endregion product updating

        public static string SupermatrixSpreadsheetProtectedPwd = "8531110408980909";

        #region Clusters

        /// <summary>
        /// Cluster layout values are const doubles, so as with the diagram size, referencing
        /// assemblies need a rebuild after a change.
        /// </summary>
        public const double HeaderHeightOfCluster = 30;
        public const double VerticalIntervalBetweenNodesInClusterAutoAlignment = 20;
        public const double HorizontalIntervalBetweenNodesInClusterAutoAlignment = 20;
        public const double TopOfNodeInClusterAutoAlignment = 10;
        public const double LeftOfNodeInClusterAutoAlignment = 10;

        #endregion Clusters

        #region Network review

        /// <summary>
        /// An alpha of 56 out of 255 is about 22% opacity, so these border colours stay translucent
        /// over the node.
        /// </summary>
        public static Color ReviewConnectionSourceNodeBorderColor = Color.FromArgb(56, 255, 0, 0); // difused red

        public static Color ReviewConnectionTargetNodeBorderColor = Color.FromArgb(56, 0, 255, 0); // difused green

        /// <summary>
        /// A const thickness shared by the source and target highlight borders.
        /// </summary>
        public const double ReviewConnectionNodeBorderThickness = 3.9;

        public static Color ReviewBidirectConnectionColor = Colors.DodgerBlue;

        /// <summary>
        /// Every property calls Assembly.GetExecutingAssembly, which returns the assembly
        /// containing this code, so the values describe this assembly's version rather than the
        /// entry executable's, and they are recomputed on each read.
        /// </summary>
        public class VersionInfo
        {
            /// <summary>
            /// Information about application version.
            /// </summary>
            public static string Full => "" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            /// <summary>
            /// Helper function to retreive major version information.
            /// Major versions are used to identify applications that are not comptatible.
            /// </summary>
            public static string Major => "" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;

            /// <summary>
            /// Helper function to retreive minor version information.
            /// Minor version are used to identify applications that are compatible but not same.
            /// </summary>
            public static string Minor => "" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor;

            /// <summary>
            /// Prefixing with "" turns the int into a string through concatenation, the same
            /// pattern as the other properties.
            /// </summary>
            public static string Build => "" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build;
            public static string Revision => "" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision;
        }

        #endregion Network review

        /// <summary>
        /// Unlike the paths below, this one sits directly under the "yaanp" folder, without the
        /// extra AppName level.
        /// </summary>
        public static string XlsTemplateFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\ANP matrix.xlsx";

        //==========================for App.config=======================

        public static string SystemGalleriesPath
        {
            get
            {
                // BaseDirectory usually ends with a separator; checking the last character avoids
                // a doubled backslash, e.g. "C:\App\" becomes "C:\App\galleries\" and "C:\App"
                // also becomes "C:\App\galleries\".
                string str = AppDomain.CurrentDomain.BaseDirectory;
                if (str[str.Length - 1] == '\\')
                {
                    return str + "galleries\\";
                }
                return str + "\\galleries\\";
            }
        }
        /// <summary>
        /// With AppName set to "yaanp", the result is ...\yaanp\yaanp\galleries\; because AppName
        /// is a mutable field, reassigning it relocates this and every later AppName-based path.
        /// </summary>
        public static string UserGalleriesPath => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\galleries\\";

        /// <summary>
        /// Each of these paths repeats the prefix inline instead of reusing DocumentsFolderPath, so
        /// a change to the prefix must be made in every property.
        /// </summary>
        public static string ConfigFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\YazzFile5wasfw.xml";
        public static string LayoutModelFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\HPlayoutSSe3cwsf.hpdat";
        public static string LayoutMatrixFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\YazzFilefwsf.hploy";
        public static string RecentFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\1IBHvvx8z8j7Bb8TOxe5zq.dat";
        public static string RiConfigFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\38901980.dat";
        public static string FceLvlsConfigFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\0FJKSIOIJNU.dat";
        /// <summary>
        /// Ends with a backslash, like the other folder paths, so file names can be appended
        /// directly.
        /// </summary>
        public static string DocumentsFolderPath => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\";

        /// <summary>
        /// The three .bocr paths differ only in file name; their extension is a literal in each
        /// string and is not built from BocrFileExtName.
        /// </summary>
        public static string BocrEnFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\YazzFileqerqwefwer.bocr";
        public static string BocrZhcnFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\YazzFileqerqwef45wer.bocr";
        public static string BocrZhhkFilePathname => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).Trim() + "\\yaanp\\" + AppName + "\\YazzFileqerfdgdfqwefwer.bocr";
        //==========================  END===============================
    }
}
