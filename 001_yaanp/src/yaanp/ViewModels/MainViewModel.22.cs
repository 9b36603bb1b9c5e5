/*
 * Reads legacy binary Excel (.xls) workbooks through NPOI's HSSF reader, for two purposes:
 * rebuilding a model description from a survey sheet, and loading one expert's pairwise
 * judgements. GetModelFromAnpSurveyXls joins the text of row 2's cells into one string and, for
 * ANP surveys, splits it into tag/text pairs returned as DiagramStringInfo entries.
 * ReadExpertDataFromAhpXls reads the expert's header row, scans down for the totals row that
 * bounds the data, then fills judgement matrices generated by _modelParser, so a model must
 * already be parsed before it is called. ImportAnpJudgementMatrixDataFromXls only resets
 * _importedExportNumber and hands the files to StartSurveyImport. Both readers report problems by
 * returning null, and both close their stream in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Jace;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using yaanp.DataStructures;
using yaanp.Exceptions;
using yaanp.Properties;

namespace yaanp.ViewModels
{
    /// <summary>
    /// Provides all the data for the main view.
    /// </summary>
    public partial class MainViewModel : Screen
    {
        #region xls document

        /// <summary>
        ///     Gets the model from anp survey XLS.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="modelType">Type of the model.</param>
        /// <returns>List&lt;DiagramStringInfo&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<DiagramStringInfo> GetModelFromAnpSurveyXls(string filename, ProjectType modelType)
        {
            // Entries are appended in the order they occur in the joined string, so for ANP
            // surveys the goal entry is always first.
            var diagramStringInfos = new List<DiagramStringInfo>();
            string modelString;
            // Despite its name, row is used as a column offset: the cells are read from column 3
            // onward.
            var row = 3;
            DiagramStringInfo diagramInfo;

            FileStream stream = null;
            try
            {
                stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                HSSFWorkbook wk = new HSSFWorkbook(stream);
                var surveySheet = wk.GetSheetAt(0);
                var stringBuilder = new StringBuilder();

                // The model text sits in zero-based row 2, the sheet's third row.
                var rowXml = 2;
                var dataRow = surveySheet.GetRow(rowXml);
                // A missing row returns null with no message, just as the error paths below do,
                // rather than an empty list.
                if (dataRow == null) return null;
                var colIndex = 0;
                // Appends cells 3, 4, 5 and so on until a cell is empty or reading it throws, as
                // ToString does on a null cell; for example D3 "ab", E3 "cd", F3 empty gives
                // "abcd".
                while (true)
                {
                    var cell = dataRow.GetCell(row + colIndex);
                    string tmpString;
                    try
                    {
                        tmpString = cell.ToString();
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    if (tmpString.Length <= 0)
                    {
                        break;
                    }
                    stringBuilder.Append(tmpString);
                    colIndex++;
                }
                modelString = stringBuilder.ToString();

                // An AHP survey keeps the whole string under the goal tag, with no splitting.
                if (modelType == ProjectType.AhpSurvey)
                {
                    diagramInfo = new DiagramStringInfo(Const.GoalTag, modelString);
                    diagramStringInfos.Add(diagramInfo);
                    return diagramStringInfos;
                }
                if (modelType == ProjectType.ApSurvey)
                {
                    // An AP survey stores the whole string under one tag made of the risk and
                    // opportunity tags joined by a tab.
                    diagramInfo = new DiagramStringInfo(Const.RiskTag + "\t" + Const.OpportunityTag, modelString);
                    diagramStringInfos.Add(diagramInfo);
                    return diagramStringInfos;
                }
                // For ANP the expected shape is goal, separator, then repeated tag, equal sign,
                // text, separator; with separator S, "gSt1=xS" yields (GoalTag, "g") and ("t1",
                // "x").
                var parseIndex = 0;
                var index = modelString.IndexOf(Const.DiagramSeperateString);

                // Without even one separator the text cannot hold a goal, so the user is warned
                // and null is returned.
                if (index < 0)
                {
                    MessageBox.Show("调查表格式不规范，请检查。", "请检查", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return null;
                }
                var containerFirstName = modelString.Substring(parseIndex, index - parseIndex);
                diagramInfo = new DiagramStringInfo(Const.GoalTag, containerFirstName);
                diagramStringInfos.Add(diagramInfo);
                parseIndex = index + Const.DiagramSeperateString.Length;
                // Each pass consumes one tag up to the equal sign and its text up to the next
                // separator; trailing text with no equal sign ends the loop quietly, but a tag
                // whose text lacks a closing separator rejects the whole sheet.
                while (parseIndex < modelString.Length)
                {
                    index = modelString.IndexOf(Const.EqualSign, parseIndex);
                    if (index < 0)
                    {
                        break;
                    }
                    var tag = modelString.Substring(parseIndex, index - parseIndex);
                    // Skipping a single character after the index assumes Const.EqualSign is one
                    // character long.
                    parseIndex = index + 1;
                    index = modelString.IndexOf(Const.DiagramSeperateString, parseIndex);
                    if (index < 0)
                    {
                        MessageBox.Show("调查表格式不规范，请检查。", "请检查", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return null;
                    }
                    var text = modelString.Substring(parseIndex, index - parseIndex);
                    diagramInfo = new DiagramStringInfo(tag, text);
                    diagramStringInfos.Add(diagramInfo);
                    parseIndex = index + Const.DiagramSeperateString.Length;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("建模时发生错误。\n\n错误信息：" + ex.Message, "错误", MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return null;
            }
            finally
            {
                // Close errors are swallowed so they cannot replace the result already being
                // returned.
                if (stream != null)
                {
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Only the ANP path reaches this line; the AHP and AP cases returned their single
            // entry earlier.
            return diagramStringInfos;
        }

        /// <summary>
        /// Imports the anp judgement matrix data from XLS.
        /// </summary>
        /// <param name="filenames">The filenames.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImportAnpJudgementMatrixDataFromXls(string[] filenames)
        {
            // The value is reset to zero before each batch is handed to StartSurveyImport, so
            // nothing carries over from an earlier import.
            _importedExportNumber = 0;
            StartSurveyImport(filenames);
        }


        /// <summary>
        /// Reads the data from AHP XLS.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="errors">The errors.</param>
        /// <returns>AnpLib.Expert.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Expert ReadExpertDataFromAhpXls(string filename, out List<string> errors)
        {
            List<string> errorList;
            int nameIndex, stageIndex, dataBeginIndex, relativeRowIndex, relativeColIndex;
            FileStream stream = null;
            // The fill loop below starts again at the header row 6 and uses this bound.
            var titleRowIndex = 6;
            {
                // Every return below assigns this list to errors, so callers get a list even on
                // success.
                errorList = new List<string>();

                // As the survey export lays the sheet out: column 0 holds the row markers and matrix keys,
                // columns 1 and 2 a pair's ids; in row 6 column 4 the expert's information, column 6 the name.
                nameIndex = 0;
                dataBeginIndex = 1;
                stageIndex = 6;
                relativeRowIndex = 4;
                relativeColIndex = 4;

                try
                {
                    stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    var wk = new HSSFWorkbook(stream);
                    var rowIndex = 6;
                    var plSheet = wk.GetSheetAt(0);

                    var titleRow = plSheet.GetRow(rowIndex);
                    // Without row 6 the sheet holds no survey at all, reported as NoSurvey.
                    if (titleRow == null)
                    {
                        var errorString = ((int)ErrorCode.NoSurvey).ToString();
                        errorList.Add(String.Format(Resources.ImportErrorMessageString, filename,
                            Resources.ErrorCodeString, errorString));
                        errors = errorList;
                        return null;
                    }

                    var tmpCell = titleRow.GetCell(nameIndex);
                    if (tmpCell == null)
                    {
                        var errorString = ((int)ErrorCode.BadDataFormat).ToString();
                        errorList.Add(String.Format(Resources.ImportErrorMessageString, filename,
                            Resources.ErrorCodeString, errorString));
                        errors = errorList;
                        return null;
                    }

                    //check the name of the expert
                    if (tmpCell.ToString().Trim() == string.Empty)
                    {
                        var errorString = ((int)ErrorCode.LackNameSurvey).ToString();
                        errorList.Add(errorString);
                        errors = errorList;
                        return null;
                    }

                    tmpCell = titleRow.GetCell(stageIndex);
                    if (tmpCell == null)
                    {
                        var errorString = ((int)ErrorCode.BadDataFormat).ToString();
                        errorList.Add(String.Format(Resources.ImportErrorStageMessageString, filename,
                            Resources.ErrorCodeString, errorString));
                        errors = errorList;
                        return null;
                    }
                    // The expert's name comes from column 6 (stageIndex), not from column 0
                    // checked above.
                    var expertName = tmpCell.ToString();

                    tmpCell = titleRow.GetCell(relativeRowIndex);
                    if (tmpCell == null)
                    {
                        var errorString = ((int)ErrorCode.BadDataFormat).ToString();
                        errorList.Add(String.Format(Resources.ImportErrorStageMessageString, filename,
                            Resources.ErrorCodeString, errorString, "L7"));
                        errors = errorList;
                        return null;
                    }
                    var stageString = tmpCell.ToString();

                    tmpCell = titleRow.GetCell(relativeColIndex);
                    if (tmpCell == null)
                    {
                        var errorString = ((int)ErrorCode.BadDataFormat).ToString();
                        errorList.Add(String.Format(Resources.ImportErrorStageMessageString, filename,
                            Resources.ErrorCodeString, errorString, "M7"));
                        errors = errorList;
                        return null;
                    }
                    // relativeColIndex equals relativeRowIndex, so this reads the same column 4
                    // cell as stageString.
                    var relativeColString = tmpCell.ToString();

                    // The search for the totals row starts just below the header, at row 7.
                    rowIndex++;
                    int temp, pos;
                    // An empty name falls back to the file name between the last backslash and the
                    // last dot, so "C:\data\expert1.xls" gives "expert1"; a name without a dot
                    // makes Substring throw, which the outer catch reports.
                    if (expertName.Length <= 0)
                    {
                        temp = filename.LastIndexOf('\\');
                        pos = filename.LastIndexOf('.');
                        expertName = filename.Substring(temp + 1, pos - temp - 1);
                    }

                    Expert expert;
                    // A non-empty value from column 4 is appended to the name after
                    // Resources.RelativeToCol.
                    if (relativeColString.Length > 0)
                    {
                        expert = new Expert(expertName + Resources.RelativeToCol + relativeColString, true, 0);
                    }
                    else
                    {
                        expert = new Expert(expertName, true, 0);
                    }

                    // repeatCount becomes one past the totals row, e.g. totals at row 40 gives 41;
                    // zero means no totals row was found.
                    int repeatCount = 0;
                    // Missing rows or column 0 cells are skipped, but past row 5000 they end the
                    // import with NoMatrix; a present row that is not the totals row just breaks
                    // out past 5000, leaving repeatCount zero.
                    while (true)
                    {
                        titleRow = plSheet.GetRow(rowIndex);
                        if (titleRow == null)
                        {
                            rowIndex++;
                            if (rowIndex > 5000)
                            {
                                var errorString = ((int)ErrorCode.NoMatrix).ToString();
                                errorList.Add(String.Format(Resources.ErrorRowMessageString, errorString, filename));
                                errors = errorList;
                                return null;
                            }
                            continue;
                        }
                        tmpCell = titleRow.GetCell(nameIndex);
                        if (tmpCell == null)
                        {
                            rowIndex++;
                            if (rowIndex > 5000)
                            {
                                var errorString = ((int)ErrorCode.NoMatrix).ToString();
                                errorList.Add(String.Format(Resources.ErrorRowMessageString, errorString, filename));
                                errors = errorList;
                                return null;
                            }
                            continue;
                        }
                        if (tmpCell.ToString().Equals(Resources.TotalNumberString))
                        {
                            repeatCount = rowIndex + 1;
                            break;
                        }
                        rowIndex++;
                        if (rowIndex > 5000)
                        {
                            break;
                        }
                    }

                    // With no totals row the data has no lower bound, so the file is rejected.
                    if (repeatCount <= 0)
                    {
                        var errorString = ((int)ErrorCode.NoMatrix).ToString();
                        errorList.Add(String.Format(Resources.ErrorCountRowMessageString, errorString, filename));
                        errors = errorList;
                        return null;
                    }

                    var containerNames = new List<string>();
                    JudgementMatrices judgementMatrices = null;
                    // Matrices are generated fresh from the currently parsed model, so the sheet's
                    // keys must match that model's containers.
                    if (_modelParser != null)
                    {
                        judgementMatrices = _modelParser.GenMatrices(MinimumChangeAdjustPrecise);
                    }
                    else
                    {
                        errorList.Add(Resources.ParseUnknownError);
                        errors = errorList;
                        return null;
                    }

                    // The range is exclusive of repeatCount, so the totals row itself is visited
                    // and then skipped by the check below.
                    for (rowIndex = titleRowIndex; rowIndex < repeatCount; rowIndex++)
                    {
                        //get the container name and get the begin data index
                        //if this container is the root container, just let its parent be a empty string
                        var row = plSheet.GetRow(rowIndex);
                        if (row == null)
                        {
                            continue;
                        }
                        var dataString = row.GetCell(nameIndex);
                        if (dataString == null)
                        {
                            continue;
                        }
                        var parent = dataString.ToString();

                        // Rows that the survey export marks in column 0 ([ExpertInfo], [ExtraInfo], ...) hold no
                        // matrix; every other key names a container, whatever its length.
                        if (parent.StartsWith("[") && parent.EndsWith("]"))
                            continue;
                        if (parent.Equals(Resources.TotalNumberString))
                        {
                            continue;
                        }
                        if (parent == null)
                            continue;
                        if (parent.Length <= 0)
                            continue;
                        // Each container is filled once: the first row carrying its key passes
                        // rowIndex and the totals bound to FillMatrixDataFromAhpXls, along with
                        // the key column 0 and the id columns 1 and 2, and later rows with the
                        // same key are skipped.
                        if (containerNames.IndexOf(parent) >= 0)
                        {
                            continue;
                        }

                        try
                        {
                            FillMatrixDataFromAhpXls(parent, judgementMatrices, plSheet, rowIndex, repeatCount, nameIndex, dataBeginIndex,
                                dataBeginIndex + 1);
                            // The name is recorded only after filling succeeds; a failure returns
                            // at once anyway.
                            containerNames.Add(parent);
                        }
                        catch (ImportGetPairwiseDataException)
                        {
                            // A pairwise-data failure in any one container aborts the whole file,
                            // with that container's key in the message; any other exception does
                            // the same under UnknownError.
                            var errorString = ((int)ErrorCode.ImportGetPaiWDataError).ToString();
                            var exc = String.Format(Resources.ImportErrorDataMessageString, filename,
                                Resources.ErrorCodeString, errorString, parent);
                            errorList.Add(exc);
                            errors = errorList;
                            return null;
                        }
                        catch (Exception)
                        {
                            var errorString = ((int)ErrorCode.UnknownError).ToString();
                            var exc = String.Format(Resources.ImportErrorDataMessageString, filename,
                                Resources.ErrorCodeString, errorString, parent);
                            errorList.Add(exc);
                            errors = errorList;
                            return null;
                        }
                    }

                    // The expert is built only after every container's matrices are filled; each matrix's state follows
                    // from them, as the calculation's readiness check reads it.
                    expert.Matrices = judgementMatrices;
                    // CheckMatrix runs on the filled set after it is attached to the expert.
                    judgementMatrices.CheckMatrix();
                    errors = errorList;
                    return expert;
                }
                catch (Exception ex)
                {
                    // Unexpected errors are both shown to the user and added to errors, so callers
                    // that only read the list still see them.
                    MessageBox.Show("错误信息" + "：" + ex.Message,
                        "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                    {
                        var exc = Resources.ImportErrorMessageHeadString + "：" + ex.Message;
                        errorList.Add(exc);
                    }
                    errors = errorList;
                    return null;
                }
                finally
                {
                    // The stream is closed on every path, with close failures ignored so they do
                    // not mask the returned result.
                    if (stream != null)
                    {
                        try
                        {
                            stream.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
        #endregion

    }

}
