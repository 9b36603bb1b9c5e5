/*
 * Builds the display text for one cell of a grid showing a judgement matrix. Row 0 and column 0
 * hold element names, the inner cells hold comparison values, and column count+1 holds "δ" over
 * the result weights. Any lookup or cast failure leaves the cell blank rather than throwing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Spreadsheet;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.Controls.Models;
using yaanp.Controls.ViewModels;

namespace yaanp.Controls
{
    /// <summary>
    /// ResultChartCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ResultChartCtrl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("ReSharper", "ExceptionNotDocumented")]
        private string GetValueTextOfMatrix(JudgementMatrix jm, AdjustOrFill[][] adjustOrFillFlagOfMatrix, int row,
            int column)
        {
            string strText = "";
            // The grid is laid out from count: with count = 3, columns 1–3 are matrix cells and
            // column 4 is the weight column.
            var count = jm.LowerElementsId.Count;

            //最后一列
            if (row >= count + 1 || column >= count + 1)
            {
                // Outside the weight column, any cell in row count+1 or beyond, or in a column
                // past count+1, is blank.
                if (column != count + 1)
                    return strText;

                //首行
                if (row == 0)
                {
                    return strText = "δ";
                }

                var result = jm.Result;
                if (result == null || result.Weights == null)
                    return strText = "";
                // Row r in the weight column shows Weights[r-1], so with count = 3 and row 2 it
                // shows Weights[1]; rows past the array length stay blank.
                if (row > result.Weights.Length)
                    return strText = "";
                return strText = result.Weights[row - 1].ToString("#0.#####");
            }

            //首行
            if (row == 0)
            {
                if (column == 0)
                    return strText;

                strText = "";
                try
                {
                    // Header indices are shifted by one because column 0 is the corner cell. A
                    // failed name lookup leaves the header blank.
                    strText = _viewModel.MainViewModel.Anp.GetNameOfElementById(
                        jm.LowerElementsId[column - 1]);
                }
                catch (Exception)
                {
                }
                return strText;
            }

            //首列
            if (column == 0)
            {
                strText = "";
                try
                {
                    strText = _viewModel.MainViewModel.Anp.GetNameOfElementById(
                        jm.LowerElementsId[row - 1]);
                }
                catch (Exception)
                {
                }
                return strText;
            }

            //方程中
            try
            {
                if (row == column)
                {
                    strText = "1";
                }
                else
                {
                    // Matrix and OriginalMatrix are cast to jagged double arrays; a wrong shape or
                    // null result is caught below and yields a blank cell.
                    var a = ((double[])((object[])jm.Result.Matrix)[row - 1])[column - 1];
                    var b = ((double[])((object[])jm.Result.OriginalMatrix)[row - 1])[column - 1];
                    // Negative entries are shown as an empty cell.
                    if (a < 0)
                    {
                        strText = "";
                    }
                    else if (adjustOrFillFlagOfMatrix == null)
                    {
                        // With no flag array, every off-diagonal value is shown as a fraction of
                        // the current matrix entry.
                        strText = new AnpLib.Utilities.Fraction(a, "#0.#####", true).ToString();
                    }
                    else if (adjustOrFillFlagOfMatrix[row - 1][column - 1] == AdjustOrFill.Adjust)
                    {
                        // An adjusted cell shows current over original, e.g. "3/5" when a = 3 and
                        // b = 5, either as fractions or as plain numbers, depending on the display
                        // setting.
                        if (_viewModel.DisplayAsNumberOrFraction == DisplayAsNumberOrFraction.AsFraction)
                        {
                            var fractionA = new AnpLib.Utilities.Fraction(a, "#0.#####", true);
                            var fractionB = new AnpLib.Utilities.Fraction(b, "#0.#####", true);
                            strText = fractionA + @"/" + fractionB;
                        }
                        else
                        {
                            strText = a.ToString("#0.#####") + "/" + b.ToString("#0.#####");
                        }
                    }
                    else
                    {
                        strText = new AnpLib.Utilities.Fraction(a, "#0.#####", true).ToString();
                    }
                }
            }
            catch (Exception)
            {
                strText = "";
            }
            return strText;
        }
    }
}
