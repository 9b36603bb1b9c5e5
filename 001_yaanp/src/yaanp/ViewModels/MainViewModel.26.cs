/*
 * Captures the two Telerik grid views when they raise load or selection events, and supplies the
 * spreadsheet logic that maps answers to pairwise comparison values, groups worksheet columns into
 * typed questions and checks a sheet's minimum size. The grid fields are shared by the public
 * properties and the event handlers. Load replaces the stored grid, while selection only fills an
 * empty slot. The worksheet methods report problems as lists of localized messages taken from
 * application resources, with row and column indexes added. Column grouping stops at the first
 * error and returns null.
 */
using System;
using Caliburn.Micro;
using Common.WjxSurvey;
using Microsoft.WindowsAPICodePack.Taskbar;
using Common;
using yaanp.Models;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using AnpLib.JudgementMatrix;
using AnpLib;
using System.Windows;
using System.Linq;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Controls.Spreadsheet;
using yaanp.Views;
using FensaZa;
using System.Runtime.CompilerServices;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 控件处理

        /// <summary>
        /// Wraps the same backing field that WjxJmSelectGridViewLoaded and
        /// WjxJmSelectGridViewSelectionChanged write directly, so a value set here can be replaced
        /// by a later load event.
        /// </summary>
        public RadGridView GridViewJmSelect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _gridViewJmSelect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _gridViewJmSelect = value;
            }
        }

        /// <summary>
        /// Shares its backing field with WjxJmQuesTypeSelectionChanged, which only fills it while
        /// it is still null.
        /// </summary>
        public RadGridView GridViewQuesType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _gridViewQuesType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _gridViewQuesType = value;
            }
        }

        /// <summary>
        /// Always overwrites the stored grid when the sender is a RadGridView, so the most recently
        /// loaded grid wins; senders of any other type are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WjxJmSelectGridViewLoaded(object sender)
        {
            if (sender is RadGridView)
            {
                _gridViewJmSelect = (RadGridView)sender;
            }
        }

        /// <summary>
        /// Stores the sender only while no grid is held yet, so the first grid seen, or the one set
        /// by the load handler, is kept across later selection changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WjxJmSelectGridViewSelectionChanged(object sender)
        {
            if (sender is RadGridView)
            {
                if (_gridViewJmSelect == null)
                    _gridViewJmSelect = (RadGridView)sender;
            }
        }


        /// <summary>
        /// Same first-one-wins capture as the selection handler above, but for the question-type
        /// grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WjxJmQuesTypeSelectionChanged(object sender)
        {
            if (sender is RadGridView)
            {
                if (_gridViewQuesType == null)
                    _gridViewQuesType = (RadGridView)sender;
            }
        }
        #endregion

        /// <summary>
        /// Maps a 1-based answer position to a comparison value for the given scale. Under the
        /// default nine-point scale, answers 1 to 9 run 9, 7, 5, 3, 1, 1/3, 1/5, 1/7, 1/9, so
        /// answer 2 gives 7 and answer 8 gives 1/7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetValueByAnswerIndexOfSingle(int answerIndex, PairwiseScale pairwiseScale)
        {
            double res;
            // Each outer case picks the answer position, and the inner switch picks the value for
            // the scale type. Any position outside 1 to 9 falls to the outer default and gives 1.
            switch (answerIndex)
            {
                case 1:
                    // Scale12 has three meaningful answers: 1 gives 2, 2 gives 1, 3 gives 0.5.
                    // Every later position also gives 1.
                    switch (pairwiseScale.TypeOfScale)
                    {
                        case ScaleType.Scale12:
                            {
                                res = 2;
                                break;
                            }
                        // For Scale13, answers 1 to 5 give 3, 2, 1, 0.5 and 1/3, and positions 6
                        // to 9 give 1.
                        case ScaleType.Scale13:
                            {
                                res = 3;
                                break;
                            }
                        // For Scale15, answers 1 to 9 give 5, 4, 3, 2, 1, 1/2, 1/3, 1/4, 1/5, with
                        // 1 at the middle position.
                        case ScaleType.Scale15:
                            {
                                res = 5;
                                break;
                            }
                        // Any scale type other than Scale12, Scale13 and Scale15 uses the
                        // nine-point values.
                        default:
                            {
                                res = 9;
                                break;
                            }
                    }
                    break;
                case 2:
                    switch (pairwiseScale.TypeOfScale)
                    {
                        case ScaleType.Scale12:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale13:
                            {
                                res = 2;
                                break;
                            }
                        case ScaleType.Scale15:
                            {
                                res = 4;
                                break;
                            }
                        default:
                            {
                                res = 7;
                                break;
                            }
                    }
                    break;
                case 3:
                    switch (pairwiseScale.TypeOfScale)
                    {
                        case ScaleType.Scale12:
                            {
                                res = 0.5;
                                break;
                            }
                        case ScaleType.Scale13:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale15:
                            {
                                res = 3;
                                break;
                            }
                        default:
                            {
                                res = 5;
                                break;
                            }
                    }
                    break;
                case 4:
                    switch (pairwiseScale.TypeOfScale)
                    {
                        case ScaleType.Scale12:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale13:
                            {
                                res = 0.5;
                                break;
                            }
                        case ScaleType.Scale15:
                            {
                                res = 2;
                                break;
                            }
                        default:
                            {
                                res = 3;
                                break;
                            }
                    }
                    break;
                // Position 5 is the neutral middle of the five- and nine-valued scales, so it
                // gives 1 everywhere except Scale13, where it is the last answer, 1/3.
                case 5:
                    switch (pairwiseScale.TypeOfScale)
                    {
                        case ScaleType.Scale12:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale13:
                            {
                                res = 0.3333333333333333;
                                break;
                            }
                        case ScaleType.Scale15:
                            {
                                res = 1;
                                break;
                            }
                        default:
                            {
                                res = 1;
                                break;
                            }
                    }
                    break;
                case 6:
                    switch (pairwiseScale.TypeOfScale)
                    {
                        case ScaleType.Scale12:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale13:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale15:
                            {
                                res = 0.5;
                                break;
                            }
                        default:
                            {
                                res = 0.3333333333333333;
                                break;
                            }
                    }
                    break;
                case 7:
                    switch (pairwiseScale.TypeOfScale)
                    {
                        case ScaleType.Scale12:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale13:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale15:
                            {
                                res = 0.3333333333333333;
                                break;
                            }
                        default:
                            {
                                res = 0.2;
                                break;
                            }
                    }
                    break;
                case 8:
                    switch (pairwiseScale.TypeOfScale)
                    {
                        case ScaleType.Scale12:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale13:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale15:
                            {
                                res = 0.25;
                                break;
                            }
                        default:
                            {
                                res = 0.14285714285714285;
                                break;
                            }
                    }
                    break;
                case 9:
                    switch (pairwiseScale.TypeOfScale)
                    {
                        case ScaleType.Scale12:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale13:
                            {
                                res = 1;
                                break;
                            }
                        case ScaleType.Scale15:
                            {
                                res = 0.2;
                                break;
                            }
                        default:
                            {
                                res = 0.1111111111111111;
                                break;
                            }
                    }
                    break;
                // An unknown position gives the neutral value 1 rather than throwing, so a bad
                // index still produces a usable number.
                default:
                    {
                        res = 1;
                        break;
                    }
            }
            return res;
        }

        /// <summary>
        /// Walks the header row from left to right and records, for each question, its first column
        /// and a QuestionType. A numbered header followed by an unnumbered one forms a two-column
        /// group typed from the row-1 numbers; a header that stands alone is MutasiPairwise.
        /// Returns null with the errors on the first problem. Otherwise it returns the list with an
        /// empty error list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<IndexQuesTypePairwise> GetQuestionsType(Worksheet sheet, out List<string> errors)
        {
            var res = new List<IndexQuesTypePairwise>();
            var errs = new List<string>();

            // Row 0 holds headers such as "12.text", and row 1 holds the numbers used to type a
            // two-column group.
            int rowExpertIdIndex = 0;
            int rowQuesTypeTitleIndex = 1;
            // Columns up to and including the expert column are skipped, so scanning starts just
            // after it.
            int colStart = WjxConsts.ExpertColumnIndex + 1;
            CellRange range = sheet.UsedCellRange;

            // ColumnCount of the used range serves as the exclusive upper column index, and the
            // loop also advances colIndex inside the body when it consumes a group's second
            // column.
            for (int colIndex = colStart; colIndex < range.ColumnCount; colIndex++)
            {
                string question;
                int questionNumberOfCurQues = -1;
                int questionNumberOfNextQues = -1;

                bool checkRes = true;
                try
                {
                    // A header is valid only if a '.' appears after at least one character and the
                    // text before it parses as an integer. For example, "12.abc" passes with "12",
                    // while ".abc" or "x.abc" fail.
                    question = sheet.Cells[rowExpertIdIndex, colIndex, rowExpertIdIndex, colIndex].GetValue().Value.RawValue;
                    int indexOfPoint = question.IndexOf('.');
                    if (indexOfPoint <= 0)
                    {
                        var surveyItemNumberS = Application.Current.Resources["SurveyItemNumberS"].ToString();
                        // Messages are the resource text followed by the row index and the
                        // bracketed column index. The failed check leaves checkRes false, so the
                        // loop returns null below.
                        errs.Add(surveyItemNumberS + " " + rowExpertIdIndex + " [ " + colIndex + " ] ");
                        checkRes = false;
                    }
                    else
                    {
                        string rightNumbet = question.Substring(0, indexOfPoint);
                        try
                        {
                            // The parsed number is discarded, because only its parseability
                            // matters here.
                            Convert.ToInt32(rightNumbet);
                        }
                        catch (Exception)
                        {
                            var surveyItemNumberS = Application.Current.Resources["SurveyItemNumberSOfCurrentQuestion"].ToString();
                            errs.Add(surveyItemNumberS + " " + rowExpertIdIndex + " [ " + colIndex + " ] ");
                            checkRes = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception while reading the cell, such as a value with no raw text, is
                    // reported with its message and also ends the scan.
                    var surveyItemNumberS = Application.Current.Resources["SurveyItemNumberSRead"].ToString();
                    errs.Add(surveyItemNumberS + " " + rowExpertIdIndex + " [ " + colIndex + " ] " + e.Message);
                    checkRes = false;
                }

                if (checkRes)
                {
                    bool isMutasiPairwise = true;
                    // Looks one column ahead to decide whether the current header starts a
                    // two-column group.
                    if (colIndex + 1 < range.ColumnCount)
                    {
                        try
                        {
                            question = sheet.Cells[rowExpertIdIndex, colIndex + 1, rowExpertIdIndex, colIndex + 1].GetValue().Value.RawValue;
                            int indexOfPoint = question.IndexOf('.');
                            // A next header without a numeric prefix is treated as the second
                            // column of the current question.
                            if (indexOfPoint <= 0)
                            {
                                isMutasiPairwise = true;
                            }
                            else
                            {
                                string rightNumbet = question.Substring(0, indexOfPoint);
                                try
                                {
                                    Convert.ToInt32(rightNumbet);
                                    // A next header with its own number starts a new question, so
                                    // the current column stands alone.
                                    isMutasiPairwise = false;
                                }
                                catch (Exception)
                                {
                                    isMutasiPairwise = true;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure reading the look-ahead cell aborts at once and reports the
                            // next column's index.
                            var surveyItemNumberS = Application.Current.Resources["SurveyItemNumberSRead"].ToString();
                            errs.Add(surveyItemNumberS + " " + rowExpertIdIndex + " [ " + (colIndex + 1) + " ] " + e.Message);
                            errors = errs;
                            return null;
                        }
                    }
                    else
                    {
                        // The last column has nothing after it, so it always stands alone.
                        isMutasiPairwise = false;
                    }

                    checkRes = true;
                    if (isMutasiPairwise)
                    {
                        try
                        {
                            // Unreadable or non-numeric row-1 values become 999999, which pushes
                            // the sum above 50 and so types the group as WjxSingle.
                            questionNumberOfCurQues = Convert.ToInt32(sheet.Cells[rowQuesTypeTitleIndex, colIndex, rowQuesTypeTitleIndex, colIndex].GetValue().Value.RawValue);
                        }
                        catch (Exception)
                        {
                            questionNumberOfCurQues = 999999;
                        }
                        try
                        {
                            questionNumberOfNextQues = Convert.ToInt32(sheet.Cells[rowQuesTypeTitleIndex, colIndex + 1, rowQuesTypeTitleIndex, colIndex + 1].GetValue().Value.RawValue);
                        }
                        catch (Exception)
                        {
                            questionNumberOfNextQues = 999999;
                        }

                        if (checkRes)
                        {
                            // A negative number in either column of the group aborts the whole
                            // scan with an error naming both columns.
                            if (questionNumberOfCurQues < 0 || questionNumberOfNextQues < 0)
                            {
                                var surveyItemNumberS = Application.Current.Resources["SurveyItemQNumberMutasiIsWrong"].ToString();
                                errs.Add(surveyItemNumberS + " " + rowQuesTypeTitleIndex + " [ " + colIndex + " ] , [ " + (colIndex + 1) + " ] ");
                                errors = errs;
                                return null;
                            }
                            else if ((questionNumberOfCurQues + questionNumberOfNextQues) > 50)
                            {
                                // For example, row-1 values 30 and 25 sum to 55, which is above
                                // 50, so the group is WjxSingle.
                                IndexQuesTypePairwise a = new IndexQuesTypePairwise(colIndex, QuestionType.WjxSingle);
                                res.Add(a);
                            }
                            else
                            {
                                // For example, values 3 and 4 sum to 7, which is 50 or less, so
                                // the group is WjxMultiple. The entry records only the first
                                // column of the pair.
                                IndexQuesTypePairwise a = new IndexQuesTypePairwise(colIndex, QuestionType.WjxMultiple);
                                res.Add(a);
                            }
                        }
                        else
                        {
                            errors = errs;
                            return null;
                        }
                    }
                    else
                    {
                        // A single-column question records its own column index with type
                        // MutasiPairwise.
                        IndexQuesTypePairwise a = new IndexQuesTypePairwise(colIndex, QuestionType.MutasiPairwise);
                        res.Add(a);
                    }

                    if (isMutasiPairwise)
                    {
                        // Skips the group's second column. With the loop's own increment, the next
                        // iteration starts two columns further on.
                        colIndex ++;
                    }
                }
                else
                {
                    // A failed header check on the current column returns null with the collected
                    // message instead of skipping the column.
                    errors = errs;
                    return null;
                }
            }

            // Reaching here means no error was added, so callers get an empty error list with a
            // non-null result.
            errors = errs;
            return res;
        }


        /// <summary>
        /// Checks only the size of the used range: at least 2 columns and at least 8 rows. Both
        /// checks run, so a sheet that is too small in both ways yields two messages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckSurvey(Worksheet sheet, out List<string> errors)
        {
            errors = new List<string>();
            string severErr;

            var range = sheet.UsedCellRange;
            if (range.ColumnCount < 2)
            {
                string checkColCount = Application.Current.Resources["SurveyStatisticalConfictOrAdviceAtLeastErr"].ToString();
                errors.Add(checkColCount);
            }

            if (range.RowCount < 8)
            {
                severErr = Application.Current.Resources["SurveyFirstLineNotTitleErr"].ToString();
                errors.Add(severErr);
            }

            // Returns true only when neither size check added a message.
            return errors.Count <= 0;
        }
    }
}
