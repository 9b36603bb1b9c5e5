using System;
using System.Globalization;

namespace AnpLib.Utilities
{
    /// <summary>
    /// 将标度文本（"3"、"0.25"、"1/9"）转换为数值
    /// </summary>
    public static class NumberConvertor
    {
        /// <summary>
        /// Reads a decimal number or a fraction "a/b"; text that is neither throws FormatException.
        /// </summary>
        public static double ToDouble(string text)
        {
            if (text == null)
                throw new FormatException("The number text is null.");
            string trimmed = text.Trim();
            int slash = trimmed.IndexOf('/');
            if (slash < 0)
                return double.Parse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture);
            double numerator = double.Parse(trimmed.Substring(0, slash), NumberStyles.Float, CultureInfo.InvariantCulture);
            double denominator = double.Parse(trimmed.Substring(slash + 1), NumberStyles.Float, CultureInfo.InvariantCulture);
            return numerator / denominator;
        }
    }
}
