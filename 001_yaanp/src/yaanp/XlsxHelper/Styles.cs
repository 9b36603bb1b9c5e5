/*
 * Builds a family of named custom cell styles inside a Telerik spreadsheet Workbook, each one
 * copied from a base style that the workbook must already contain and then adjusted for borders,
 * alignment, font and wrapping. Every built style is cached in a private static field, and
 * InitCellStyles creates only the styles whose field is still null, so calling it again adds
 * nothing new. ResetCustomCellStyles nulls those fields so that the next InitCellStyles call
 * builds and registers every style again. Because the cache is static rather than per workbook, a
 * second workbook gets none of these styles unless ResetCustomCellStyles runs before
 * InitCellStyles is called with it. Other code applies the styles by the public string names, not
 * by the cached objects.
 */
using System.Windows.Media;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace yaanp.XlsxHelper
{
    public partial class Styles
    {
        /// <summary>
        /// Public, mutable static counts: any assignment changes the value seen by every later
        /// reader in the process.
        /// </summary>
        public static int WeightIntegrationFormulaWidthColumns = 10;
        public static int ReportTitleWidthColumns = 10;
        public static int ReportSeperatorWidthColumns = 12;
        public static int ReportJudgeMatrixTitleWidthColumns = 16;
        
        #region styles
        /// <summary>
        /// Names of base styles that NewCellStyle looks up in workbook.Styles; each must already be
        /// registered in the workbook before InitCellStyles runs, because every new style starts as
        /// a copy of whatever that lookup returns.
        /// </summary>
        public static string RowHeaderStyle = "RowHeaderStyle";
        public static string ColumnHeaderStyle = "ColumnHeaderStyle";
        public static string SeperatorLineStyle = "SeperatorLineStyle";
        /// <summary>
        /// The lookup uses the string value, so the field name's spelling has no effect on which
        /// workbook style is found.
        /// </summary>
        public static string SeperatorSencondLineStyle = "SeperatorSecondLineStyle";
        public static string RowHeaderStdStyle = "RowHeaderStdStyle";
        public static string ColumnHeaderStdStyle = "ColumnHeaderStdStyle";
        public static string ColumnHeaderStdRightStyle = "ColumnHeaderStdRightStyle";
        public static string WeightRowHeaderStyle = "WeightRowHeaderStyle";
        public static string ScoreColumnHeaderStyle = "ScoreColumnHeaderStyle";
        public static string WeightRowStyle = "WeightRowStyle";
        public static string ScoreColumnStyle = "ScoreColumnStyle";
        public static string TitleStyle = "TitleStyle";
        public static string SeperatorStyle = "SeperatorStyle";
        public static string TableHeaderStdStyle = "TableHeaderStdStyle";
        public static string NormalStyle = "NormalStyle";
        public static string AdjustedStyle = "AdjustedStyle";
        public static string FilledStyle = "FilledStyle";
        /// <summary>
        /// Holds the same value as WeightRowStyle, so both names resolve to one and the same
        /// workbook style.
        /// </summary>
        public static string StdMethodSettingStyle = "WeightRowStyle";

        #endregion

        /// <summary>
        /// Each private CellStyle field below caches a style built by InitCellStyles, and the
        /// public string after it is the name that style is registered under in the workbook; a
        /// null field means the style has not yet been created since the last reset.
        /// </summary>
        private static CellStyle _titleHeaderCellStyle;
        public static string TitleHeaderCellStyle = "TitleHeaderCellStyle";

        private static CellStyle _clusterRowHeaderCellStyle;
        public static string ClusterRowHeaderCellStyle = "ClusterRowHeaderCellStyle";

        private static CellStyle _clusterColumnHeaderCellStyle;
        public static string ClusterColumnHeaderCellStyle = "ClusterColumnHeaderCellStyle";
        
        private static CellStyle _nodeRowHeaderCellStyle;
        public static string NodeRowHeaderCellStyle = "NodeRowHeaderCellStyle";

        private static CellStyle _nodeColumnHeaderCellStyle;
        public static string NodeColumnHeaderCellStyle = "NodeColumnHeaderCellStyle";

        private static CellStyle _clusterRowHeaderLeftCellStyle;
        public static string ClusterRowHeaderLeftCellStyle = "ClusterRowHeaderLeftCellStyle";

        private static CellStyle _clusterColumnHeaderLeftCellStyle;
        public static string ClusterColumnHeaderLeftCellStyle = "ClusterColumnHeaderLeftCellStyle";

        private static CellStyle _nodeRowHeaderLeftCellStyle;
        public static string NodeRowHeaderLeftCellStyle = "NodeRowHeaderLeftCellStyle";

        private static CellStyle _nodeColumnHeaderLeftCellStyle;
        public static string NodeColumnHeaderLeftCellStyle = "NodeColumnHeaderLeftCellStyle";

        private static CellStyle _nodeRowHeaderWrapCellStyle;
        public static string NodeRowHeaderWrapCellStyle = "NodeRowHeaderWrapCellStyle";

        private static CellStyle _nodeRowHeaderWrapTimesNewRomanCellStyle;
        public static string NodeRowHeaderWrapTimesNewRomanCellStyle = "NodeRowHeaderWrapTimesNewRomanCellStyle";

        private static CellStyle _nodeColumnHeaderWrapCellStyle;
        public static string NodeColumnHeaderWrapCellStyle = "NodeColumnHeaderWrapCellStyle";

        private static CellStyle _mainTitleStyle;
        public static string MainTitleStyle = "MainTitleStyle";

        private static CellStyle _tableTitleCellStyle;
        public static string TableTitleCellStyle = "TableTitleCellStyle";

        private static CellStyle _formulaHeaderCellStyle;
        public static string FormulaHeaderCellStyle = "FormulaHeaderCellStyle";

        private static CellStyle _formulaContentCellStyle;
        public static string FormulaContentCellStyle = "FormulaContentCellStyle";

        private static CellStyle _normalCellCenterText;
        public static string NormalCellCenterText = "NormalCellCenterText"; 

        private static CellStyle _normalCellCenterAdjustedText;
        public static string NormalCellCenterAdjustedText = "NormalCellCenterAdjustedText";

        private static CellStyle _normalCellCenterFilledText;
        public static string NormalCellCenterFilledText= "NormalCellCenterFilledText";

        private static CellStyle _normalCellCenterTimesNewRomanGreenText;
        public static string NormalCellCenterTimesNewRomanGreenText = "NormalCellCenterTimesNewRomanGreenText";

        private static CellStyle _normalCellLeftBlueText;
        public static string NormalCellLeftBlueText = "NormalCellLeftBlueText";

        private static CellStyle _normalCellCenterBlueText;
        public static string NormalCellCenterBlueText = "NormalCellCenterBlueText";

        private static CellStyle _normalCellRightBlueText;
        public static string NormalCellRightBlueText = "NormalCellRightBlueText";
         
        private static CellStyle _normalCellLeftRedText;
        public static string NormalCellLeftRedText = "NormalCellLeftRedText";

        private static CellStyle _normalCellLeftGrayWrapText;
        public static string NormalCellLeftGrayWrapText = "NormalCellLeftGrayWrapText";

        private static CellStyle _seperatorLineCenterStyle;
        public static string SeperatorLineCenterStyle = "SeperatorLineCenterStyle";

        private static CellStyle _seperatorSencondLineCenterStyle;
        /// <summary>
        /// Paired with _seperatorSencondLineCenterStyle; its value, not the field spelling, is the
        /// registered style name.
        /// </summary>
        public static string SeperatorSecondLineCenterStyle = "SeperatorSecondLineCenterStyle";

        private static CellStyle _normalCellRightTimesNewRomanGreenText;
        public static string NormalCellRightTimesNewRomanGreenText = "NormalCellRightTimesNewRomanGreenText";

        private static CellStyle _normalCellTimesNewRomanGreenText;
        public static string NormalCellTimesNewRomanGreenText = "NormalCellTimesNewRomanGreenText";

        /// <summary>
        /// Clears every cached style so that the next InitCellStyles call creates and registers
        /// each one again; it removes nothing from any workbook it was already applied to.
        /// </summary>
        public static void ResetCustomCellStyles()
        {
            _formulaHeaderCellStyle = null;
            _formulaContentCellStyle = null;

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
            _normalCellCenterText = null;
            _normalCellCenterAdjustedText = null;
            _normalCellCenterFilledText = null;
            _normalCellCenterTimesNewRomanGreenText = null;
            _normalCellLeftBlueText = null;
            _normalCellCenterBlueText = null;
            _normalCellRightBlueText = null;
            _normalCellLeftRedText = null;
            _normalCellLeftGrayWrapText = null;
            _seperatorLineCenterStyle = null;
            _seperatorSencondLineCenterStyle = null;
            _normalCellRightTimesNewRomanGreenText = null;
            _normalCellTimesNewRomanGreenText = null;
            // The partial counterpart clears its own cached styles, so one reset covers both sets.
            ResetFceCellStyles();
			return;
        }

        /// <summary>
        /// Each block builds one style only if its cache field is null. NewCellStyle's positional
        /// arguments are: base name, new name, left/right/top/bottom border flags, border color,
        /// border line style, horizontal and vertical alignment, font family (null keeps the base
        /// family), font size (-1 keeps the base size), bold, font color (Transparent keeps the
        /// base color) and wrap.
        /// </summary>
        public static void InitCellStyles(Workbook workbook)
        {
            // Right-aligned, borderless and not bold, built on NormalStyle.
            if (_formulaHeaderCellStyle == null)
                _formulaHeaderCellStyle = (CellStyle)NewCellStyle(workbook, NormalStyle, FormulaHeaderCellStyle, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Right, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            // Built on TitleStyle with the font family set to CommonSharp.FontSourceHanSansSC at
            // size 26, bold and green; these are the only non-sentinel font values in this group.
            if (_formulaContentCellStyle == null)
                _formulaContentCellStyle = (CellStyle)NewCellStyle(workbook, TitleStyle, FormulaContentCellStyle, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, CommonSharp.FontSourceHanSansSC,  26,
                    true, Colors.Green, false);

            // Centered with no borders; passing false for bold turns bold off even if TitleStyle
            // had it on.
            if (_titleHeaderCellStyle == null)
                _titleHeaderCellStyle = (CellStyle)NewCellStyle(workbook, TitleStyle, TitleHeaderCellStyle, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);


            // Flags (true, true, false, true) give thin dark gray left, right and bottom borders;
            // the top side is not flagged, so it keeps whatever border NormalStyle's row header
            // base had.
            if (_clusterRowHeaderCellStyle == null)
                _clusterRowHeaderCellStyle = (CellStyle)NewCellStyle(workbook, RowHeaderStyle, ClusterRowHeaderCellStyle, true, true, false, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);


            // Flags (false, true, true, true) leave the left side to the base style and draw
            // right, top and bottom; wrapping is on for this column header.
            if (_clusterColumnHeaderCellStyle == null)
                _clusterColumnHeaderCellStyle = (CellStyle)NewCellStyle(workbook, ColumnHeaderStyle, ClusterColumnHeaderCellStyle, false, true, true, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, true);

            // Node headers get all four thin borders, unlike the cluster headers above that leave
            // one side open.
            if (_nodeRowHeaderCellStyle == null)
                _nodeRowHeaderCellStyle = (CellStyle)NewCellStyle(workbook, RowHeaderStyle, NodeRowHeaderCellStyle, true, true, true, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            if (_nodeColumnHeaderCellStyle == null)
                _nodeColumnHeaderCellStyle = (CellStyle)NewCellStyle(workbook, ColumnHeaderStyle, NodeColumnHeaderCellStyle, true, true, true, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            // Same borders as the cluster row header but with left alignment.
            if (_clusterRowHeaderLeftCellStyle == null)
                _clusterRowHeaderLeftCellStyle = (CellStyle)NewCellStyle(workbook, RowHeaderStyle, ClusterRowHeaderLeftCellStyle, true, true, false, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Left, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            // Left-aligned counterpart of the cluster column header, still wrapped.
            if (_clusterColumnHeaderLeftCellStyle == null)
                _clusterColumnHeaderLeftCellStyle = (CellStyle)NewCellStyle(workbook, ColumnHeaderStyle, ClusterColumnHeaderLeftCellStyle, false, true, true, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Left, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, true);


            if (_nodeRowHeaderLeftCellStyle == null)
                _nodeRowHeaderLeftCellStyle = (CellStyle)NewCellStyle(workbook, RowHeaderStyle, NodeRowHeaderLeftCellStyle, true, true, true, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Left, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            if (_nodeColumnHeaderLeftCellStyle == null)
                _nodeColumnHeaderLeftCellStyle = (CellStyle)NewCellStyle(workbook, ColumnHeaderStyle, NodeColumnHeaderLeftCellStyle, true, true, true, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Left, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            // Centered node row header with all four borders and wrapping on.
            if (_nodeRowHeaderWrapCellStyle == null)
                _nodeRowHeaderWrapCellStyle = (CellStyle)NewCellStyle(workbook, RowHeaderStyle, NodeRowHeaderWrapCellStyle, true, true, true, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, true);

            // Despite the name, the family passed is CommonSharp.FontSourceHanSansSC; the text is
            // bold and green, wrapped, and keeps the base font size because -1 is passed.
            if (_nodeRowHeaderWrapTimesNewRomanCellStyle == null)
                _nodeRowHeaderWrapTimesNewRomanCellStyle = (CellStyle)NewCellStyle(workbook, RowHeaderStyle, NodeRowHeaderWrapTimesNewRomanCellStyle, true, true, true, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, CommonSharp.FontSourceHanSansSC, -1,
                    true, Colors.Green, true);

            if (_nodeColumnHeaderWrapCellStyle == null)
                _nodeColumnHeaderWrapCellStyle = (CellStyle)NewCellStyle(workbook, ColumnHeaderStyle, NodeColumnHeaderWrapCellStyle, true, true, true, true,
                    Colors.DarkGray, CellBorderStyle.Thin, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, true);


            // Size 26 on a TitleStyle base with bold forced off and the base text color kept.
            if (_mainTitleStyle == null)
                _mainTitleStyle = (CellStyle)NewCellStyle(workbook, TitleStyle, MainTitleStyle, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, 26, false,
                    Colors.Transparent, false);

            // Left-aligned blue text without borders, built on NormalStyle.
            if (_tableTitleCellStyle == null)
                _tableTitleCellStyle = (CellStyle)NewCellStyle(workbook, NormalStyle, TableTitleCellStyle, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None,  RadHorizontalAlignment.Left, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Blue, false);




            // Plain centered text on NormalStyle, with bold forced off.
            if (_normalCellCenterText == null)
                _normalCellCenterText = (CellStyle)NewCellStyle(workbook, NormalStyle, NormalCellCenterText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            // Takes its look from AdjustedStyle, then centers it and turns bold off.
            if (_normalCellCenterAdjustedText == null)
                _normalCellCenterAdjustedText = (CellStyle)NewCellStyle(workbook, AdjustedStyle, NormalCellCenterAdjustedText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            // Takes its look from FilledStyle, then centers it and turns bold off.
            if (_normalCellCenterFilledText == null)
                _normalCellCenterFilledText = (CellStyle)NewCellStyle(workbook, FilledStyle, NormalCellCenterFilledText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            // Centered, bold, green text in CommonSharp.FontSourceHanSansSC at the base size.
            if (_normalCellCenterTimesNewRomanGreenText == null)
                _normalCellCenterTimesNewRomanGreenText = (CellStyle)NewCellStyle(workbook, NormalStyle, NormalCellCenterTimesNewRomanGreenText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, CommonSharp.FontSourceHanSansSC, -1,
                    true, Colors.Green, false);

            // Three blue-text styles follow that differ only in horizontal alignment: left, center
            // and right.
            if (_normalCellLeftBlueText == null)
                _normalCellLeftBlueText = (CellStyle)NewCellStyle(workbook, NormalStyle, NormalCellLeftBlueText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Left, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Blue, false);


            if (_normalCellCenterBlueText == null)
                _normalCellCenterBlueText = (CellStyle)NewCellStyle(workbook, NormalStyle, NormalCellCenterBlueText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Blue, false);

            if (_normalCellRightBlueText == null)
                _normalCellRightBlueText = (CellStyle)NewCellStyle(workbook, NormalStyle, NormalCellRightBlueText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Right, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Blue, false);

            // OrangeRed text aligned left.
            if (_normalCellLeftRedText == null)
                _normalCellLeftRedText = (CellStyle)NewCellStyle(workbook, NormalStyle, NormalCellLeftRedText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Left, RadVerticalAlignment.Center, null, -1, false,
                    Colors.OrangeRed, false);

            // DimGray text aligned left with wrapping on, so long text grows the row instead of
            // spilling into neighbouring cells.
            if (_normalCellLeftGrayWrapText == null)
                _normalCellLeftGrayWrapText = (CellStyle)NewCellStyle(workbook, NormalStyle, NormalCellLeftGrayWrapText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Left, RadVerticalAlignment.Center, null, -1, false,
                    Colors.DimGray, true);

            // Centers the first separator base style; no borders or font changes are added.
            if (_seperatorLineCenterStyle == null)
                _seperatorLineCenterStyle = (CellStyle)NewCellStyle(workbook, SeperatorLineStyle, SeperatorLineCenterStyle, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None,  RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            // Centers the second separator base style in the same way.
            if (_seperatorSencondLineCenterStyle == null)
                _seperatorSencondLineCenterStyle = (CellStyle)NewCellStyle(workbook, SeperatorSencondLineStyle, SeperatorSecondLineCenterStyle, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None,  RadHorizontalAlignment.Center, RadVerticalAlignment.Center, null, -1, false,
                    Colors.Transparent, false);

            // Right-aligned counterpart of the bold green CommonSharp.FontSourceHanSansSC text
            // style.
            if (_normalCellRightTimesNewRomanGreenText == null)
                _normalCellRightTimesNewRomanGreenText = (CellStyle)NewCellStyle(workbook, NormalStyle, NormalCellRightTimesNewRomanGreenText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Right, RadVerticalAlignment.Center, CommonSharp.FontSourceHanSansSC, -1,
                    true, Colors.Green, false);

            // Left-aligned counterpart of the same bold green style.
            if (_normalCellTimesNewRomanGreenText == null)
                _normalCellTimesNewRomanGreenText = (CellStyle)NewCellStyle(workbook, NormalStyle, NormalCellTimesNewRomanGreenText, false, false, false, false,
                    Colors.DarkGray, CellBorderStyle.None, RadHorizontalAlignment.Left, RadVerticalAlignment.Center, CommonSharp.FontSourceHanSansSC, -1,
                    true, Colors.Green, false);
            // The partial counterpart builds its own styles in the same workbook after these, so
            // its styles can rely on every name above already being registered.
            InitFceCellStyles(workbook);
			return;
        }

        /// <summary>
        /// Creates one custom style in the workbook and returns it. The style names and font family
        /// arrive as object and are cast to string, so passing anything other than a string throws
        /// InvalidCastException.
        /// </summary>
        private static CellStyle NewCellStyle(Workbook workbook, object baseStyleName, object newStyleName, bool withLeftBorder, bool withRightBorder, bool withTopBorder, bool withBottomBorder, Color borderColor, CellBorderStyle cellBorderStyle, RadHorizontalAlignment horizontalAlignment, RadVerticalAlignment verticalAlignment, object fontFamilly , double fontSize, bool isFontBold, Color fontColor, bool isWraped)
        {
            // The base style is read before the new one is added, so its properties can be copied
            // in the next steps.
            CellStyle baseCelllStyle = workbook.Styles[(string)baseStyleName];
            CellStyle cellStyle = (CellStyle)workbook.Styles.Add((string)newStyleName, CellStyleCategory.Custom, true);
            // BeginUpdate and EndUpdate bracket every change so they are applied to the style as
            // one batch.
            cellStyle.BeginUpdate();
            // The copy must come before the assignments below; done afterwards, it would overwrite
            // the explicit borders, alignment and font settings with the base style's values.
            cellStyle.CopyPropertiesFrom(baseCelllStyle);

            // Each flagged side gets its own CellBorder with the same line style and color; a side
            // left unflagged keeps the border copied from the base style instead of being cleared.
            if (withLeftBorder)
            {
                CellBorder border = new CellBorder(cellBorderStyle, new ThemableColor(borderColor));
                cellStyle.LeftBorder = border;
            }

            if (withRightBorder)
            {
                CellBorder border = new CellBorder(cellBorderStyle, new ThemableColor(borderColor));
                cellStyle.RightBorder = border;
            }

            if (withTopBorder)
            {
                CellBorder border = new CellBorder(cellBorderStyle, new ThemableColor(borderColor));
                cellStyle.TopBorder = border;
            }

            if (withBottomBorder)
            {
                CellBorder border = new CellBorder(cellBorderStyle, new ThemableColor(borderColor));
                cellStyle.BottomBorder = border;
            }

            // Alignment and wrapping are assigned on every call, so the base style's values for
            // these never survive.
            cellStyle.HorizontalAlignment = horizontalAlignment;
            cellStyle.VerticalAlignment = verticalAlignment;
            cellStyle.IsWrapped = isWraped;

            // A null family is the sentinel for keeping the base style's font family.
            if (fontFamilly != null)
                cellStyle.FontFamily = new ThemableFontFamily((string)fontFamilly);

            // Any size of zero or less keeps the base size; for example -1 leaves it as copied,
            // while 26 sets 26.
            if (fontSize > 0)
                cellStyle.FontSize = fontSize;

            // Bold is assigned on every call, so false actively removes bold inherited from the
            // base style rather than leaving it alone.
            cellStyle.IsBold = isFontBold;

            // Transparent is the sentinel for keeping the base text color, which means this method
            // cannot give a style transparent text.
            if (fontColor != Colors.Transparent)
                cellStyle.ForeColor = new ThemableColor(fontColor);

            // Closes the batch opened by BeginUpdate so the changes take effect.
            cellStyle.EndUpdate();
            return cellStyle;
        }
	}
}
