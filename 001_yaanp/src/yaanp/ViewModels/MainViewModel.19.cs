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
        /// Returns a width weight for one character: half for ASCII letters, digits and spaces, one
        /// for CJK or full-width characters. Line breaks give a negative value to mark a forced new
        /// line. Upper-case letters match neither range and fall through to 0.5.
        /// </summary>
        static float GetRegex(object charStr)
        {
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

        private void MergeCells(ISheet workSheet, int top, int left, int bottom, int right)
        {
            workSheet.AddMergedRegion(new CellRangeAddress(top, bottom, left, right));
        }

        private float GetExcelCellAutoHeight(string str, float fontCountInline)
        {
            // Each line is assumed to be 15 points tall.
            var cellLength = 15f;
            var contentLength = 0f;
            var i = 0;
            while (i < str.Length)
            {
                var cur = GetRegex(str.Substring(i, 1));
                if (cur >= 0)
                {
                    contentLength += cur;
                }
                else
                {
                    // A line break skips one extra character, so a "\r\n" pair counts as a single
                    // break. Any single break also skips the character after it. The length is
                    // then rounded up to the next full line. For example, with 8 per line, a
                    // length of 3 becomes 8.
                    i++;
                    contentLength = ((int)(contentLength / fontCountInline) + 1) * fontCountInline;
                }
                i++;
            }
            // The result is always at least one line. For example, a length of 20 at 8 per line
            // gives (int)(2.5 + 1) = 3 lines, which is 45 points. An exact multiple also gets one
            // extra line: a length of 16 gives 3 lines.
            float height = ((int)((contentLength / fontCountInline) + 1)) * cellLength;
            return height;
        }

    }
}
