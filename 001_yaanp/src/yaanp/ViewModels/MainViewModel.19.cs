/*
 * Writes one judgement matrix of an expert survey into an NPOI HSSF worksheet and estimates row
 * heights for wrapped text. AddXlsContentOfShapeID looks up the first expert's matrix and writes a
 * merged title row. It then writes one row per lower element, holding the element's name and a
 * comment area. It also collects a RelativeInfo for each relative value and passes the rest of the
 * layout to InsertXlsTable. It returns the total rows written so the caller can move its row
 * cursor on. GetExcelCellAutoHeight turns text into a height in points using the per-character
 * widths from GetRegex.
 */
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Common;
using FensaZa;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using yaanp.Models;
using Panel = System.Windows.Controls.Panel;
using System.Windows.Controls;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {

        /// <summary>
        /// Gives the display width of one character in half-width units. Ideographs in
        /// U+4E00–U+9FA5 and full-width forms count 1, and other characters count 0.5. A line feed
        /// or carriage return returns the negative sentinel -999, which the caller treats as a line
        /// break.
        /// </summary>
        static float GetRegex(object charStr)
        {
            // The argument is compared as an object, so only a string holding exactly this
            // character matches; the caller passes one-character substrings.
            if (charStr.Equals("\n"))
                return -999f;
            if (charStr.Equals("\r"))
                return -999f;
            if (charStr.Equals(" "))
                return 0.5f;
            if (Regex.IsMatch(charStr.ToString(), @"[0-9|a-z]"))
                return 0.5f;
            if (Regex.IsMatch(charStr.ToString(), @"[\u4e00-\u9fa5]"))
                return 1f;
            if (Regex.IsMatch(charStr.ToString(), @"[\uff00-\uffef]"))//全角,中文符号
                return 1f;
            return 0.5f;
        }

        /// <summary>
        /// NPOI's CellRangeAddress takes first row, last row, first column, last column; this
        /// wrapper takes top, left, bottom, right and reorders them, with both bounds inclusive.
        /// </summary>
        private void MergeCells(ISheet workSheet, int top, int left, int bottom, int right)
        {
            workSheet.AddMergedRegion(new CellRangeAddress(top, bottom, left, right));
        }

        /// <summary>
        /// Estimates a row height in points: character widths are summed, fontCountInline is the
        /// number of width units per line, and each line is 15 points. With fontCountInline 8,
        /// "ab\r\ncd" gives 1 unit, the break rounds this up to 8, and c and d bring it to 9, so
        /// (int)(9/8 + 1) = 2 lines, or 30 points.
        /// </summary>
        private float GetExcelCellAutoHeight(string str, float fontCountInline)
        {
            var cellLength = 15f;
            var contentLength = 0f;
            var i = 0;
            while (i < str.Length)
            {
                var cur = GetRegex(str.Substring(i, 1));
                // A negative width marks a line break.
                if (cur >= 0)
                {
                    contentLength += cur;
                }
                else
                {
                    // Skips the character after the break as well, so a carriage return followed
                    // by a line feed counts as one break.
                    i++;
                    // Rounds the running length up to the start of the next line: 3 units at 8 per
                    // line becomes ((int)(3/8)+1)*8 = 8, and a length already at 8 moves on to 16.
                    contentLength = ((int)(contentLength / fontCountInline) + 1) * fontCountInline;
                }
                i++;
            }
            // Adds one line for the partly filled last line after truncating, so 20 units at 8 per
            // line gives (int)(3.5) = 3 lines, 45 points; empty text still gives one line, 15
            // points.
            float height = ((int)((contentLength / fontCountInline) + 1)) * cellLength;
            return height;
        }


        /// <summary>
        /// Writes the matrix described by matrixInfo from (curRowPara, curColPara) and returns the
        /// rows added, including those from InsertXlsTable. The title and comment areas end
        /// mergeCols columns to the right of the start. rowWidthForHeightCalc is the row width in
        /// width units used to size comment rows. Rows written here get height 0 when
        /// hideThisMatrix is set, and isCommentReadonly chooses the comment cell style.
        /// </summary>
        private int AddXlsContentOfShapeID(MatrixInfo4Survey matrixInfo, bool hideThisMatrix, HSSFWorkbook workBook
            , ISheet workSheet, int curRowPara, int curColPara, int mergeCols, int rowWidthForHeightCalc
            , bool isCommentReadonly = true, bool autoHeightOfRelativeRow = false)
        {
            var curRow = curRowPara;
            var curCol = curColPara;
            var addedRows = 0;
            IRow row = null;
            ICell cell = null;
            var hierarchyName = "";
            JudgementMatrix matrix = null;
            List<string> commonIds = null;
            var elementJudgeMatrix = new StringBuilder();

            // Makes Excel recalculate formulas when the file is opened; this is set before the
            // expert check, so it applies even when nothing is written.
            workSheet.ForceFormulaRecalculation = true;

            // With no experts nothing is written and 0 rows are reported.
            if (_model.Experts == null)
            { return 0; }
            if (_model.Experts.Count < 1)
            {
                return 0;
            }

            // Only the first expert's matrix drives the layout, names and relations.
            var firstExpert = _model.Experts[0];
            matrix = _model.GetMatrixByExpertAndMatrixId(firstExpert.Id, matrixInfo.MatrixId, matrixInfo.ConditionForMatrix, matrixInfo.LowerItemIds);
            if (matrix == null)
            {
                // Thrown before any row is created, so the sheet is not changed for this matrix.
                throw new Exception("Matrix not found.");
            }

            #region 矩阵标题行
            try
            {
                string dimensionTitle;
                // A failed dimension lookup becomes null, which selects the branches below that
                // leave the dimension out of the name.
                try
                {
                    dimensionTitle = _model.ControlSheet[matrix.DimensionTitle].ToString();
                }
                catch (Exception)
                {
                    dimensionTitle = null;
                }

                // A non-empty ElementsCopyRow gives the fullest name: dimension, module and matrix
                // title joined by underscores. An OutsourceUpperElementMatrix without one uses the
                // dimension and matrix title, and other matrices use the matrix title alone.
                if (matrix.ElementsCopyRow != null && matrix.ElementsCopyRow.Length > 0)
                {
                    if (dimensionTitle != null)
                    {
                        if (matrixInfo.ModuleTitle != null)
                        {
                            hierarchyName = string.Concat(new string[] { dimensionTitle, "_", _model.ControlSheet[matrixInfo.ModuleTitle].ToString(), "_", _model.ControlSheet[matrix.MatrixTitle].ToString() });
                        }
                        else
                        {
                            hierarchyName = dimensionTitle + "_" + _model.ControlSheet[matrix.MatrixTitle].ToString();
                        }
                    }
                    else if (matrixInfo.ModuleTitle != null)
                    {
                        hierarchyName = _model.ControlSheet[matrixInfo.ModuleTitle].ToString() + "_" + _model.ControlSheet[matrix.MatrixTitle].ToString();
                    }
                    else
                    {
                        hierarchyName = _model.ControlSheet[matrix.MatrixTitle].ToString();
                    }
                }
                else if (matrix.MatrixType == MatrixType.OutsourceUpperElementMatrix)
                {
                    if (dimensionTitle != null)
                    {
                        hierarchyName = dimensionTitle + "_" + _model.ControlSheet[matrix.MatrixTitle].ToString();
                    }
                    else
                    {
                        hierarchyName = _model.ControlSheet[matrix.MatrixTitle].ToString();
                    }
                }
                else
                {
                    hierarchyName = _model.ControlSheet[matrix.MatrixTitle].ToString();
                }
            }
            catch (Exception)
            {
                // Any failed lookup while building the name leaves it empty, so the title shows
                // only the prefix and suffix.
                hierarchyName = "";
            }

            // The title spans mergeCols + 1 columns, from curCol to curCol + mergeCols.
            MergeCells(workSheet, curRow, curCol, curRow, curCol + mergeCols);
            row = workSheet.CreateRow(curRow);
            if (hideThisMatrix)
            {
                // Hidden matrices still get their rows, at zero height, so the returned row count
                // matches a visible matrix.
                row.HeightInPoints = 0f;
            }
            cell = row.CreateCell(curCol);
            cell.CellStyle = _subSubSubTitleStyle;
            var titlePrefix = Application.Current.Resources["MatrixTitlePrefix"].ToString();
            var titleSuffix = Application.Current.Resources["MatrixTitleSuffix"].ToString();
            cell.SetCellValue(titlePrefix + hierarchyName.Trim() + titleSuffix);
            curRow++;
            addedRows++;
            #endregion

            #region 每个元素一行
            // Each lower element gets one row: its name in two merged columns, then a comment area
            // across the remaining columns.
            commonIds = matrix.LowerElementsId;
            for (var j = 0; j < commonIds.Count; j++)
            {
                var elementComment = "";
                try
                {
                    // The comment and the name below are read from the same ControlSheet entry; a
                    // failed lookup leaves either one empty.
                    elementComment = (string)_model.ControlSheet[commonIds[j]];
                }
                catch (Exception)
                {
                }
                // Cleared on each pass so the builder holds only this element's comment.
                elementJudgeMatrix.Remove(0, elementJudgeMatrix.Length);
                elementJudgeMatrix.Append(elementComment);

                MergeCells(workSheet, curRow, curCol, curRow, curCol + 1);
                row = workSheet.CreateRow(curRow);
                if (hideThisMatrix)
                {
                    row.HeightInPoints = 0f;
                }
                cell = row.CreateCell(curCol);
                cell.CellStyle = _includeTableTitleStyle;
                var elementName = "";
                try
                {
                    elementName = _model.ControlSheet[commonIds[j]].ToString();
                }
                catch (Exception)
                {
                }
                cell.SetCellValue(elementName);
                // The name area is sized at 8 width units per line.
                var nameHeight = GetExcelCellAutoHeight(cell.ToString(), 8f);

                curCol++;
                // Styles the second column of the merged name area so the whole merged area
                // carries the style.
                cell = row.CreateCell(curCol);
                cell.CellStyle = _includeTableTitleStyle;

                curCol++;
                // The comment area runs from start + 2 to start + mergeCols, ending in the same
                // column as the title row.
                MergeCells(workSheet, curRow, curCol, curRow, curCol + mergeCols - 2);
                cell = row.CreateCell(curCol);
                if (isCommentReadonly)
                {
                    cell.CellStyle = _includeTableTitleStyle;
                }
                else
                {
                    cell.CellStyle = _includeTableCommentStyle;
                }
                cell.SetCellValue(elementJudgeMatrix.ToString());
                // Comment text is sized at rowWidthForHeightCalc - 9 units per line, and the row
                // takes the taller of the two estimates.
                var commentHeight = GetExcelCellAutoHeight(cell.ToString(), rowWidthForHeightCalc - 9);
                if (!hideThisMatrix)
                {
                    row.HeightInPoints = nameHeight >= commentHeight ? nameHeight : commentHeight;
                }

                curCol++;
                // Styles the remaining cells of the merged comment area, columns start + 3 through
                // start + mergeCols, to match its first cell.
                for (var k = curCol; k < curCol + mergeCols - 2; k++)
                {
                    cell = row.CreateCell(k);
                    if (isCommentReadonly)
                    {
                        cell.CellStyle = _includeTableTitleStyle;
                    }
                    else
                    {
                        cell.CellStyle = _includeTableCommentStyle;
                    }
                }

                // Resets the column for the next row, so after the loop curCol is back at the
                // start column that InsertXlsTable receives.
                curCol = curColPara;
                curRow++;
                addedRows++;
            }
            #endregion

            #region 为每个元素添加关系
            // Builds one RelativeInfo per relative value, pairing its Name and NameId with their
            // display texts.
            var moduleInfoList = new List<RelativeInfo>();
            for (var i = 0; i < matrix.RelativeValues.Count; i++)
            {
                string elementsIdsToNames = null;
                // Only for OutsourceLowerElementMatrix are the display texts prefixed with the
                // ElementsCopyRow text and an underscore; if that lookup fails the prefix is
                // dropped.
                if (matrix.MatrixType == MatrixType.OutsourceLowerElementMatrix)
                {
                    try
                    {
                        elementsIdsToNames = _model.ControlSheet[matrix.ElementsCopyRow].ToString();
                    }
                    catch (Exception)
                    {
                        elementsIdsToNames = null;
                    }
                }

                string upperElementsName;
                try
                {
                    if (elementsIdsToNames != null)
                    {
                        upperElementsName = elementsIdsToNames + "_" + _model.ControlSheet[matrix.RelativeValues[i].Name].ToString();
                    }
                    else
                    {
                        upperElementsName = _model.ControlSheet[matrix.RelativeValues[i].Name].ToString();
                    }
                }
                catch (Exception)
                {
                    // A failed name lookup gives an empty display text instead of stopping the
                    // export.
                    upperElementsName = "";
                }

                string upperElementsNamePart2;
                try
                {
                    if (elementsIdsToNames != null)
                    {
                        upperElementsNamePart2 = elementsIdsToNames + "_" + _model.ControlSheet[matrix.RelativeValues[i].NameId].ToString();
                    }
                    else
                    {
                        upperElementsNamePart2 = _model.ControlSheet[matrix.RelativeValues[i].NameId].ToString();
                    }
                }
                catch (Exception)
                {
                    upperElementsNamePart2 = "";
                }

                var moduleInfo = new RelativeInfo(matrix.RelativeValues[i].Name, matrix.RelativeValues[i].NameId, upperElementsName, upperElementsNamePart2);
                moduleInfoList.Add(moduleInfo);
            }
            #endregion

            #region 添加判断矩阵表格
            var upperElementsPrefix = Application.Current.Resources["UpperElementsPrefix"].ToString();
            var upperElementsSuffix = Application.Current.Resources["UpperElementsSuffix"].ToString();
            // The upper-element caption reuses hierarchyName, so it is empty in the same cases as
            // the title row.
            var upperElementsString = upperElementsPrefix + hierarchyName.Trim() + upperElementsSuffix;
            var upperElementsId = Application.Current.Resources["UpperElementsIdText"].ToString();
            var dimensionAndCriteriaTitle = Application.Current.Resources["DimensionAndCriteriaTitleText"].ToString();
            var relativeTitle = Application.Current.Resources["RelativeTitleText"].ToString();

            // The table starts on the row after the last element row, at the start column.
            var result = InsertXlsTable(
                hideThisMatrix, workBook, workSheet
                , curRow, curCol, mergeCols, upperElementsString, upperElementsId, dimensionAndCriteriaTitle, relativeTitle
                , matrixInfo.MatrixId, matrixInfo.ModuleTitle, matrixInfo.ConditionForMatrix, moduleInfoList
                , rowWidthForHeightCalc, autoHeightOfRelativeRow);
            // Adds the rows the table wrote to the rows written here.
            addedRows += result;
            #endregion

            return addedRows;
        }
    }
}
