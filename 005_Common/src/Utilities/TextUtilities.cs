/*
 * Text helpers for WPF: one measures how large a string renders in a TextBlock's font, the other
 * parses a '#'- and ';'-delimited level definition into EvalLevelTypes objects. The two methods
 * are independent and share no state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FuzzyComprehensiveEvaluation;

namespace Common.Utilities
{
    /// <summary>
    /// 文本计算帮助类
    /// </summary>
    public class TextUtilities
    {
        /// <summary>
        /// 获取在指定显示控件上指定文本的实际宽度和高度
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Size MeasureString(string text, TextBlock ctrlText)
        {
            // Only font family, style, weight, stretch and size come from the control; wrapping,
            // padding and width limits are ignored. The size is therefore that of unconstrained
            // text, and the black brush has no effect on it.
            var ft = new FormattedText(text, System.Globalization.CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(ctrlText.FontFamily, ctrlText.FontStyle, ctrlText.FontWeight, ctrlText.FontStretch), ctrlText.FontSize, Brushes.Black);
            return new Size(ft.Width, ft.Height);
        }

        /// <summary>
        /// 通过 HTML简单格式文本生成等级列表
        /// </summary>
        /// <param name="levelTexts"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<EvalLevelTypes> GetLevelsFromTextV2(string levelTexts)
        {
            /// 由于存在编辑错误：
            /// 故：
            /// 仅执行Split('#')，即可得到正确的Items数组；
            string[] itemTypes = levelTexts.Split('#');
            // A string with no '#' gives one element, and since the last element is always
            // discarded, at least one '#' is required.
            if (itemTypes.Length <= 1)
            {
                throw new Exception("没有配置要素等级");
            }

            /// 得到的Items数组，应进行特别处理
            var vel = new List<EvalLevelTypes>(itemTypes.Length - 1);
            // The segment after the final '#' is skipped, so the input is expected to end with
            // '#', e.g. "High;A;B#Low;C#" splits into "High;A;B", "Low;C" and "" and yields two
            // levels.
            for (int i = 0; i < itemTypes.Length - 1; i++)
            {
                var indexSemicolon = itemTypes[i].IndexOf(';');
                if (indexSemicolon < 0)
                {
                    throw new Exception("要素等级说明应位于其等级文字描述前[；]处");
                }

                // Text before the first ';' is the description and the rest, split on ';', are the
                // texts: "High;A;B" gives "High" and ["A","B"], with empty pieces kept.
                var desc = itemTypes[i].Substring(0, indexSemicolon);
                var texts = itemTypes[i].Substring(indexSemicolon + 1).Split(';');
                var level = new EvalLevelTypes(desc, texts);
                vel.Add(level);
            }

            return vel;
        }
    }
}
