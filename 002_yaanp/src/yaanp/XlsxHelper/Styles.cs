/*
 * Builds a set of named cell styles inside a Telerik spreadsheet Workbook, each one copied from a
 * style the workbook already holds and then given its own borders, alignment, font and wrapping.
 * Public static strings hold both the names of the base styles to copy from and the names the new
 * styles are registered under. InitCellStyles builds each missing style through NewCellStyle and
 * caches the returned CellStyle in a private static field, so a later call skips every style
 * already built. ResetCustomCellStyles clears those caches. Because the caches are static and not
 * tied to any workbook, the reset must run before InitCellStyles is called for another workbook,
 * or that workbook gets none of the styles.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
using Telerik.Windows.Documents.Fixed.Model.Fonts;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Telerik.Windows.Controls;

namespace yaanp.XlsxHelper
{
    /// <summary>
    /// Has only static members and no instance state, so every caller shares the same cached styles
    /// and the same name strings.
    /// </summary>
    public class Styles
    {
        /// <summary>
        /// These are plain static fields rather than constants, so any caller can change the widths
        /// at run time and the change is seen everywhere.
        /// </summary>
        public static int WeightIntegrationFormulaWidthColumns = 10;//权重计算公式的宽度（单位是列）
        public static int ReportTitleWidthColumns = 11;//Cell标题的宽度（单位是列）
        public static int ReportSeperatorWidthColumns = 11;//分隔线的宽度（单位是列）
        public static int ReportJudgeMatrixTitleWidthColumns = 16;//判断矩阵标题的行数（单位是列）

        /// <summary>
        /// Names of base styles that must already exist in workbook.Styles before InitCellStyles
        /// runs, because NewCellStyle looks each one up by this exact string and copies its
        /// properties. Several fields hold the same value: RowHeaderStdStyle, MaxMembershipStyle
        /// and WeightRowHeaderStyle all hold "1,6,WeightRowHeaderStyle". Reassigning one of them
        /// does not change the others.
        /// </summary>
        public static string RowHeaderStyle = "1,6,RowHeaderStyle";
        public static string ColumnHeaderStyle = "1,6,ColumnHeaderStyle";
        public static string SeperatorLineStyle = "1,6,SeperatorLine";
        public static string SeperatorSencondLineStyle = "1,6,SeperatorSencondLineStyle";
        public static string RowHeaderStdStyle = "1,6,WeightRowHeaderStyle";
        /// <summary>
        /// Holds the same string as ColumnHeaderStyle, so both fields point at one base style.
        /// </summary>
        public static string ColumnHeaderStdStyle = "1,6,ColumnHeaderStyle";
        public static string ColumnHeaderStdRightStyle = "1,6,ScoreColumnHeaderStyle";
        public static string MaxMembershipStyle = "1,6,WeightRowHeaderStyle";
        public static string WeightRowHeaderStyle = "1,6,WeightRowHeaderStyle";
        public static string ScoreColumnHeaderStyle = "1,6,ScoreColumnHeaderStyle";
        /// <summary>
        /// Holds the same string as ScoreColumnStyle.
        /// </summary>
        public static string WeightRowStyle = "1,6,ScoreColumnStyle";
        public static string ScoreColumnStyle = "1,6,ScoreColumnStyle";
        public static string TitleStyle = "1,6,TitleStyle";
        public static string SeperatorStyle = "1,6,SeperatorStyle";
        /// <summary>
        /// This base name differs from TableTitleCellStyle below ("TableTitleCellStyle" without the
        /// prefix), so the two fields name different styles.
        /// </summary>
        public static string TableHeaderStdStyle = "1,6,TableTitleCellStyle";
        public static string NormalStyle = "1,6,BaseNormalData";
        public static string AdjustedStyle = "1,6,BaseAdjustedData";
        public static string FilledStyle = "1,6,BaseFilledData";
        /// <summary>
        /// Holds the same string as ScoreColumnHeaderStyle and ColumnHeaderStdRightStyle.
        /// </summary>
        public static string StdMethodSettingStyle = "1,6,ScoreColumnHeaderStyle";

        //增加部分样式Cell，用于制定数据边框
        private static CellStyle _maxMembershipCellStyle = null;
        /// <summary>
        /// Each private field caches the style built for the public name next to it; null means it
        /// has not been created since the last reset. The public string is the key the new style is
        /// added under in workbook.Styles. Here that key differs from the field's name.
        /// </summary>
        public static string MaxMembershipCellStyle = "MIRONOR MaxMembershipCellStyle";//当采用0-1标准法计算时，隶属度的样式
        private static CellStyle _titleHeaderCellStyle = null;
        public static string TitleHeaderCellStyle = "TitleHeaderCellStyle";
        private static CellStyle _clusterRowHeaderCellStyle = null;
        public static string ClusterRowHeaderCellStyle = "ClusterRowHeaderCellStyle";
        private static CellStyle _clusterColumnHeaderCellStyle = null;
        public static string ClusterColumnHeaderCellStyle = "ClusterColumnHeaderCellStyle";
        private static CellStyle _nodeRowHeaderCellStyle = null;
        public static string NodeRowHeaderCellStyle = "NodeRowHeaderCellStyle";
        private static CellStyle _nodeColumnHeaderCellStyle = null;
        public static string NodeColumnHeaderCellStyle = "NodeColumnHeaderCellStyle";
        private static CellStyle _clusterRowHeaderLeftCellStyle = null;
        public static string ClusterRowHeaderLeftCellStyle = "ClusterRowHeaderLeftCellStyle";
        private static CellStyle _clusterColumnHeaderLeftCellStyle = null;
        public static string ClusterColumnHeaderLeftCellStyle = "ClusterColumnHeaderLeftCellStyle";
        private static CellStyle _nodeRowHeaderLeftCellStyle = null;
        public static string NodeRowHeaderLeftCellStyle = "NodeRowHeaderLeftCellStyle";
        private static CellStyle _nodeColumnHeaderLeftCellStyle = null;
        public static string NodeColumnHeaderLeftCellStyle = "NodeColumnHeaderLeftCellStyle";
        private static CellStyle _nodeRowHeaderWrapCellStyle = null;
        public static string NodeRowHeaderWrapCellStyle = "NodeRowHeaderWrapCellStyle";
        private static CellStyle _nodeRowHeaderWrapTimesNewRomanCellStyle = null;
        public static string NodeRowHeaderWrapTimesNewRomanCellStyle = "NodeRowHeaderWrapTimesNewRomanCellStyle";
        private static CellStyle _nodeColumnHeaderWrapCellStyle = null;
        public static string NodeColumnHeaderWrapCellStyle = "NodeColumnHeaderWrapCellStyle";
        private static CellStyle _mainTitleStyle = null;
        public static string MainTitleStyle = "MainTitleStyle";
        private static CellStyle _tableTitleCellStyle = null;
        public static string TableTitleCellStyle = "TableTitleCellStyle";
        private static CellStyle _formulaHeaderCellStyle = null;
        public static string FormulaHeaderCellStyle = "FormulaHeaderCellStyle";
        private static CellStyle _formulaContentCellStyle = null;
        public static string FormulaContentCellStyle = "FormulaContentCellStyle";
        private static CellStyle _normalCellCenterText = null;
        public static string NormalCellCenterText = "NormalCellCenterText";
        private static CellStyle _normalCellCenterAdjustedText = null;
        /// <summary>
        /// Registered as "CenterAdjustedText", not under the field's own name.
        /// </summary>
        public static string NormalCellCenterAdjustedText = "CenterAdjustedText";
        private static CellStyle _normalCellCenterFilledText = null;
        /// <summary>
        /// Registered as "CenterFilledText", not under the field's own name.
        /// </summary>
        public static string NormalCellCenterFilledText = "CenterFilledText";
        private static CellStyle _normalCellCenterTimesNewRomanGreenText = null;
        public static string NormalCellCenterTimesNewRomanGreenText = "NormalCellCenterTimesNewRomanGreenText";
        private static CellStyle _normalCellLeftBlueText = null;
        public static string NormalCellLeftBlueText = "NormalCellLeftBlueText";
        private static CellStyle _normalCellRightBlueText = null;
        public static string NormalCellRightBlueText = "NormalCellRightBlueText";
        private static CellStyle _normalCellLeftBlackText = null;
        public static string NormalCellLeftBlackText = "NormalCellLeftBlackText";
        private static CellStyle _seperatorLineCenterStyle = null;
        public static string SeperatorLineCenterStyle = "SeperatorLineCenterStyle";
        private static CellStyle _seperatorSencondLineCenterStyle = null;
        /// <summary>
        /// Paired with the cache field _seperatorSencondLineCenterStyle, whose spelling differs
        /// from this public name.
        /// </summary>
        public static string SeperatorSecondLineCenterStyle = "SeperatorSecondLineCenterStyle";
        private static CellStyle _normalCellRightTimesNewRomanGreenText = null;
        public static string NormalCellRightTimesNewRomanGreenText = "NormalCellRightTimesNewRomanGreenText";
        private static CellStyle _normalCellTimesNewRomanGreenText = null;
        public static string NormalCellTimesNewRomanGreenText = "NormalCellTimesNewRomanGreenText";

        /// <summary>
        /// Clears all 28 cached styles so the next InitCellStyles call builds every one again.
        /// Styles already added to a workbook stay there, because only these fields are touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResetCustomCellStyles()
        {
            // Each assignment here matches one null check in InitCellStyles. A field left off this
            // list would keep its old style, and that style would then never be created in the
            // next workbook.
            _maxMembershipCellStyle = null;
            _titleHeaderCellStyle = null;
            _clusterRowHeaderCellStyle = null;
            _clusterColumnHeaderCellStyle = null;
            _nodeRowHeaderCellStyle = null;
            _nodeColumnHeaderCellStyle = null;
            _clusterRowHeaderLeftCellStyle = null;
            _clusterColumnHeaderLeftCellStyle = null;
            _nodeRowHeaderLeftCellStyle = null;
            _nodeColumnHeaderLeftCellStyle = null;
            _nodeRowHeaderWrapCellStyle = null;
            _nodeRowHeaderWrapTimesNewRomanCellStyle = null;
            _nodeColumnHeaderWrapCellStyle = null;
            _mainTitleStyle = null;
            _tableTitleCellStyle = null;
            _formulaHeaderCellStyle = null;
            _formulaContentCellStyle = null;
            _normalCellCenterText = null;
            _normalCellCenterAdjustedText = null;
            _normalCellCenterFilledText = null;
            _normalCellCenterTimesNewRomanGreenText = null;
            _normalCellLeftBlueText = null;
            _normalCellRightBlueText = null;
            _normalCellRightTimesNewRomanGreenText = null;
            _normalCellTimesNewRomanGreenText = null;
            _normalCellLeftBlackText = null;
            _seperatorLineCenterStyle = null;
            _seperatorSencondLineCenterStyle = null;
        }

        /// <summary>
        /// Goes through the 28 cache fields in a fixed order and, for each one still null, adds a
        /// derived style to workbook and stores it. Every base style name used here must already be
        /// present in workbook.Styles. A second call for the same workbook adds nothing. A call for
        /// a different workbook also adds nothing unless ResetCustomCellStyles ran first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitCellStyles(Workbook workbook)
        {
            #region 前提，创建自定义样式

            //增加部分样式，用于制定数据边框
            if (_maxMembershipCellStyle == null)
            {
                // All four border flags are false, so DarkGray and CellBorderStyle.None are never
                // applied and the base borders stay. The only changes are centered text, a red
                // foreground, bold cleared and wrapping off.
                _maxMembershipCellStyle = NewCellStyle(
                    workbook,
                    MaxMembershipStyle,
                    MaxMembershipCellStyle,
                    false,
                    false,
                    false,
                    false,
                    Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Center,
                    RadVerticalAlignment.Center, null, -1, false, Colors.Red, false);
            }
            // No borders change. Transparent as the font color means the base style's color is
            // kept, and a -1 size keeps the base size.
            if (_titleHeaderCellStyle == null)
            {
                _titleHeaderCellStyle = NewCellStyle(
                    workbook,
                    TitleStyle,
                    TitleHeaderCellStyle,
                    false, false, false, false,
                     Colors.DarkGray,
                     CellBorderStyle.None,
                     RadHorizontalAlignment.Center,
                     RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false);
            }


            // Thin dark-gray borders go on the left, right and bottom sides. The top side keeps
            // whatever the base row-header style had.
            if (_clusterRowHeaderCellStyle == null)
            {
                _clusterRowHeaderCellStyle = NewCellStyle(
                    workbook,
                    RowHeaderStyle,
                    ClusterRowHeaderCellStyle,
                    true,
                    true,
                    false,
                    true,
                    Colors.DarkGray,
                    CellBorderStyle.Thin,
                    RadHorizontalAlignment.Center,
                    RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false);
            }
            // Borders go on the right, top and bottom, and the left side keeps the base border.
            // Unlike the row-header version, text wraps.
            if (_clusterColumnHeaderCellStyle == null)
            {
                //需要继承自 ColumnHeaderStyle

                _clusterColumnHeaderCellStyle = NewCellStyle(
                     workbook,
                     ColumnHeaderStyle,
                     ClusterColumnHeaderCellStyle,
                     false,
                     true,
                     true,
                      true,
                      Colors.DarkGray,
                      CellBorderStyle.Thin,
                      RadHorizontalAlignment.Center,
                      RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, true);
            }
            // Node row headers get thin borders on all four sides, unlike the cluster version,
            // which leaves the top side alone.
            if (_nodeRowHeaderCellStyle == null)
            {
                _nodeRowHeaderCellStyle = NewCellStyle(
                 workbook,
                 RowHeaderStyle,
                 NodeRowHeaderCellStyle,
                 true,
                 true,
                 true,
                 true,
                 Colors.DarkGray,
                 CellBorderStyle.Thin,
                 RadHorizontalAlignment.Center,
                 RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false);
            }
            // Same four-sided thin border and centering as the node row header, but copied from
            // the column-header base.
            if (_nodeColumnHeaderCellStyle == null)
            {
                //需要继承自 ColumnHeaderStyle

                _nodeColumnHeaderCellStyle = NewCellStyle(
                     workbook,
                     ColumnHeaderStyle,
                     NodeColumnHeaderCellStyle,
                     true,
                     true,
                     true,
                      true,
                      Colors.DarkGray,
                      CellBorderStyle.Thin,
                      RadHorizontalAlignment.Center,
                      RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false);
            }

            //显示左侧文字的
            if (_clusterRowHeaderLeftCellStyle == null)
            {
                // Left-aligned twin of the cluster row header: same base and the same left, right
                // and bottom borders.
                _clusterRowHeaderLeftCellStyle = NewCellStyle(
                    workbook,
                    RowHeaderStyle,
                    ClusterRowHeaderLeftCellStyle,
                    true,
                    true,
                    false,
                    true,
                    Colors.DarkGray,
                    CellBorderStyle.Thin,
                    RadHorizontalAlignment.Left,
                    RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false);
            }
            // Left-aligned twin of the cluster column header. It keeps the left side unbordered
            // and still wraps text.
            if (_clusterColumnHeaderLeftCellStyle == null)
            {
                //需要继承自 ColumnHeaderStyle

                _clusterColumnHeaderLeftCellStyle = NewCellStyle(
                     workbook,
                     ColumnHeaderStyle,
                     ClusterColumnHeaderLeftCellStyle,
                     false,
                     true,
                     true,
                      true,
                      Colors.DarkGray,
                      CellBorderStyle.Thin,
                      RadHorizontalAlignment.Left,
                      RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, true);
            }
            // Left-aligned twin of the node row header, with all four sides bordered.
            if (_nodeRowHeaderLeftCellStyle == null)
            {
                _nodeRowHeaderLeftCellStyle = NewCellStyle(
                 workbook,
                 RowHeaderStyle,
                 NodeRowHeaderLeftCellStyle,
                 true,
                 true,
                 true,
                 true,
                 Colors.DarkGray,
                 CellBorderStyle.Thin,
                 RadHorizontalAlignment.Left,
                 RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false);
            }
            // Left-aligned twin of the node column header, with all four sides bordered and no
            // wrapping.
            if (_nodeColumnHeaderLeftCellStyle == null)
            {
                //需要继承自 ColumnHeaderStyle

                _nodeColumnHeaderLeftCellStyle = NewCellStyle(
                     workbook,
                     ColumnHeaderStyle,
                     NodeColumnHeaderLeftCellStyle,
                     true,
                     true,
                     true,
                      true,
                      Colors.DarkGray,
                      CellBorderStyle.Thin,
                      RadHorizontalAlignment.Left,
                      RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false);
            }

            //////分隔符
            if (_seperatorLineCenterStyle == null)
            {
                // No border flags and no font overrides, so the style mostly mirrors
                // SeperatorLineStyle. Only centering, bold cleared and wrapping off replace the
                // base values.
                _seperatorLineCenterStyle = NewCellStyle(
                workbook,
                SeperatorLineStyle,
                SeperatorLineCenterStyle,
                false, false, false, false,
                 Colors.DarkGray,
                 CellBorderStyle.None,
                  RadHorizontalAlignment.Center,
                                      RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false);
            }
            if (_seperatorSencondLineCenterStyle == null)
            {
                // Built the same way as the first separator, but copied from the second-line base
                // style.
                _seperatorSencondLineCenterStyle = NewCellStyle(
                workbook,
                SeperatorSencondLineStyle,
                SeperatorSecondLineCenterStyle,
                false, false, false, false,
                 Colors.DarkGray,
                 CellBorderStyle.None,
                  RadHorizontalAlignment.Center,
                                      RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false);
            }
            // Same as the node row header but with wrapping on, for labels too long for one line.
            if (_nodeRowHeaderWrapCellStyle == null)
            {
                _nodeRowHeaderWrapCellStyle = NewCellStyle(
                 workbook,
                 RowHeaderStyle,
                 NodeRowHeaderWrapCellStyle,
                 true,
                 true,
                 true,
                 true,
                 Colors.DarkGray,
                 CellBorderStyle.Thin,
                 RadHorizontalAlignment.Center,
                                     RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, true);
            }
            // Wrapping counterpart of the node column header.
            if (_nodeColumnHeaderWrapCellStyle == null)
            {
                //需要继承自 ColumnHeaderStyle

                _nodeColumnHeaderWrapCellStyle = NewCellStyle(
                     workbook,
                     ColumnHeaderStyle,
                     NodeColumnHeaderWrapCellStyle,
                     true,
                     true,
                     true,
                     true,
                      Colors.DarkGray,
                      CellBorderStyle.Thin,
                      RadHorizontalAlignment.Center,
                      RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, true);
            }

            // The only header style that overrides the font: Times New Roman, bold, green,
            // wrapped, with thin borders on all sides.
            if (_nodeRowHeaderWrapTimesNewRomanCellStyle == null)
            {
                _nodeRowHeaderWrapTimesNewRomanCellStyle = NewCellStyle(
                 workbook,
                 RowHeaderStyle,
                NodeRowHeaderWrapTimesNewRomanCellStyle,
                 true,
                 true,
                 true,
                 true,
                 Colors.DarkGray,
                 CellBorderStyle.Thin,
                 RadHorizontalAlignment.Center,
                                     RadVerticalAlignment.Center, "Times New Roman", -1, true, Colors.Green, true);
            }

            #endregion
            #region 主标题等
            // Main title: the one header-group style with a font size. 26 is above zero, so it
            // replaces the base size, while null family and Transparent color keep the base font
            // and color.
            if (_mainTitleStyle == null)
            {
                _mainTitleStyle = NewCellStyle(
                    workbook,
                    TitleStyle,
                    MainTitleStyle,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Center,
                    RadVerticalAlignment.Center,
                    null, 26,
                    false, Colors.Transparent, false);
            }

            // Derived from NormalStyle rather than a header base, left-aligned with blue text and
            // no borders.
            if (_tableTitleCellStyle == null)
            {
                _tableTitleCellStyle = NewCellStyle(
                    workbook,
                    NormalStyle,
                    TableTitleCellStyle,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Left,
                    RadVerticalAlignment.Center,
                    null, -1, false, Colors.Blue, false);
            }
            // Right-aligned text that keeps the base color and size.
            if (_formulaHeaderCellStyle == null)
            {
                _formulaHeaderCellStyle = NewCellStyle(
                    workbook,
                    NormalStyle,
                    FormulaHeaderCellStyle,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Right,
                    RadVerticalAlignment.Center,
                    null, -1, false, Colors.Transparent, false
                    );
            }
            // Copied from TitleStyle, then given Times New Roman at size 26, bold and green,
            // centered.
            if (_formulaContentCellStyle == null)
            {
                _formulaContentCellStyle = NewCellStyle(
                    workbook,
                    TitleStyle,
                    FormulaContentCellStyle,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Center,
                    RadVerticalAlignment.Center,
                    "Times New Roman", 26, true, Colors.Green, false);
            }

            // Plain centered text on NormalStyle. Besides alignment, only bold and wrapping are
            // reset.
            if (_normalCellCenterText == null)
            {
                _normalCellCenterText = NewCellStyle(
                 workbook,
                    NormalStyle,
                    NormalCellCenterText,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Center,
                                         RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false
                 );
            }
            // Same settings as the plain centered style but copied from AdjustedStyle, so its base
            // font, color and fill carry through.
            if (_normalCellCenterAdjustedText == null)
            {
                _normalCellCenterAdjustedText = NewCellStyle(
                 workbook,
                    AdjustedStyle,
                    NormalCellCenterAdjustedText,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Center,
                                         RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false
                 );
            }
            // Same as the previous one but copied from FilledStyle.
            if (_normalCellCenterFilledText == null)
            {
                _normalCellCenterFilledText = NewCellStyle(
                 workbook,
                    FilledStyle,
                    NormalCellCenterFilledText,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Center,
                                         RadVerticalAlignment.Center, null, -1, false, Colors.Transparent, false
                 );
            }
            // Centered Times New Roman, bold, green, with no borders or wrapping.
            if (_normalCellCenterTimesNewRomanGreenText == null)
            {
                _normalCellCenterTimesNewRomanGreenText = NewCellStyle(
                workbook,
                NormalStyle,
                NormalCellCenterTimesNewRomanGreenText,
                false, false, false, false, Colors.DarkGray,
                CellBorderStyle.None,
                RadHorizontalAlignment.Center,
                                     RadVerticalAlignment.Center, "Times New Roman", -1, true, Colors.Green, false
                );
            }

            // Left-aligned blue text. The blue replaces the base color because it is not
            // Transparent.
            if (_normalCellLeftBlueText == null)
            {
                _normalCellLeftBlueText = NewCellStyle(
                 workbook,
                 NormalStyle,
                 NormalCellLeftBlueText,
                 false, false, false, false, Colors.DarkGray,
                 CellBorderStyle.None,
                 RadHorizontalAlignment.Left,
                                     RadVerticalAlignment.Center, null, -1, false, Colors.Blue, false
                 );
            }
            // Right-aligned counterpart of the left blue text style.
            if (_normalCellRightBlueText == null)
            {
                _normalCellRightBlueText = NewCellStyle(
                    workbook,
                    NormalStyle,
                    NormalCellRightBlueText,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Right,
                                        RadVerticalAlignment.Center, null, -1, false, Colors.Blue, false
                );
            }
            // Sets the color to black explicitly instead of passing Transparent, so black replaces
            // whatever color NormalStyle carries.
            if (_normalCellLeftBlackText == null)
            {
                _normalCellLeftBlackText = NewCellStyle(
                 workbook,
                 NormalStyle,
                 NormalCellLeftBlackText,
                 false, false, false, false, Colors.DarkGray,
                 CellBorderStyle.None,
                 RadHorizontalAlignment.Left,
                                     RadVerticalAlignment.Center, null, -1, false, Colors.Black, false
                 );
            }

            // Left-aligned Times New Roman, bold, green, with no borders.
            if (_normalCellTimesNewRomanGreenText == null)
            {
                _normalCellTimesNewRomanGreenText = NewCellStyle(
                    workbook,
                    NormalStyle,
                    NormalCellTimesNewRomanGreenText,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Left,
                    RadVerticalAlignment.Center,
                    "Times New Roman", -1, true, Colors.Green, false
                    );
            }
            // Right-aligned counterpart of the previous style. It is the last of the 28 cached
            // styles.
            if (_normalCellRightTimesNewRomanGreenText == null)
            {
                _normalCellRightTimesNewRomanGreenText = NewCellStyle(
                    workbook,
                    NormalStyle,
                    NormalCellRightTimesNewRomanGreenText,
                    false, false, false, false, Colors.DarkGray,
                    CellBorderStyle.None,
                    RadHorizontalAlignment.Right,
                    RadVerticalAlignment.Center,
                    "Times New Roman", -1, true, Colors.Green, false
                    );
            }
            #endregion

        }
        /// <summary>
        /// Adds newStyleName to workbook as a copy of baseStyleName, then overrides selected
        /// properties. The names and font family arrive as object and are cast to string, so
        /// passing any non-string value throws InvalidCastException. fontSize of zero or less, a
        /// null fontFamilly and Colors.Transparent as fontColor all mean "keep the base value",
        /// while bold and wrapping are always set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CellStyle NewCellStyle(
            Workbook workbook,
            object baseStyleName,
            object newStyleName,
            bool withLeftBorder,
            bool withRightBorder,
            bool withTopBorder,
            bool withBottomBorder,
            Color borderColor,
            CellBorderStyle cellBorderStyle,
            RadHorizontalAlignment horizontalAlignment,
            RadVerticalAlignment verticalAlignment,
            object fontFamilly,
            double fontSize,
            bool isFontBold,
            Color fontColor,
            bool isWraped
            )
        {
            // One CellBorder object is built and given to every side whose flag is true.
            // borderColor and cellBorderStyle only take effect when at least one side flag is set.
            CellBorder cellBorder = new CellBorder(cellBorderStyle, new ThemableColor(borderColor));



            // The base style is found by name. Its properties are copied next, so it has to be
            // registered in this workbook beforehand.
            CellStyle baseStyle = (CellStyle)workbook.Styles[(string)baseStyleName];
            // The new style is added to the same workbook's Styles collection under newStyleName.
            // That name is what the public string fields expose.
            CellStyle Cellstyle = (CellStyle)workbook.Styles.Add((string)newStyleName, CellStyleCategory.None, true);
            // Opens a batch that EndUpdate closes below, so all property changes between them are
            // applied as one update.
            Cellstyle.BeginUpdate();
            // Copying must happen before any assignment below. Otherwise the base values would
            // overwrite the borders, alignment and font just set.
            Cellstyle.CopyPropertiesFrom(baseStyle);

            // A side whose flag is false keeps the border copied from the base style rather than
            // being cleared.
            if (withLeftBorder)
            {
                Cellstyle.LeftBorder = cellBorder;
            }
            if (withRightBorder)
            {
                Cellstyle.RightBorder = cellBorder;
            }
            if (withTopBorder)
            {
                Cellstyle.TopBorder = cellBorder;
            }
            if (withBottomBorder)
            {
                Cellstyle.BottomBorder = cellBorder;
            }

            // Alignment is always replaced, whatever the base style had.
            Cellstyle.HorizontalAlignment = horizontalAlignment;
            Cellstyle.VerticalAlignment = verticalAlignment;

            // Null leaves the copied font family unchanged. For example, "Times New Roman" is
            // wrapped in a ThemableFontFamily and replaces it.
            if (fontFamilly != null)
                Cellstyle.FontFamily = new ThemableFontFamily((string)fontFamilly);
            // Callers pass -1 to keep the base size. A value such as 26 passes this check and
            // becomes the new size.
            if (fontSize > 0)
                Cellstyle.FontSize = fontSize;
            // Bold is assigned unconditionally, so passing false clears bold even when the base
            // style was bold.
            Cellstyle.IsBold = isFontBold;
            // Transparent means "keep the base text color". As a result, a transparent foreground
            // itself can never be requested through this method.
            if (fontColor != Colors.Transparent)
                Cellstyle.ForeColor = new ThemableColor(fontColor);

            // Wrapping is also assigned unconditionally, so false turns off wrapping inherited
            // from the base.
            Cellstyle.IsWrapped = isWraped;

            // Ends the batch opened by BeginUpdate. The styling is only complete once this line
            // runs.
            Cellstyle.EndUpdate();

            // The returned style is the object InitCellStyles stores in its cache field. A
            // non-null field tells that method not to build the style again.
            return Cellstyle;
        }
    }
}
