using System.Collections.Generic;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// The texts and number formats the vertical sensitivity analysis (WindowSensitiveAnalysis.cs) builds its
    /// axis labels, weight-change and rank-change descriptions from, by key.
    /// </summary>
    internal static class DataGridUsage
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "vCalcInterrupted", "The vertical sensitivity analysis was interrupted." },
            { "xAxisFormat", "F2" },
            { "xAxisFormat1000", "F3" },
            { "xAxisFormat10000", "F4" },
            { "wCOfsRounding", "F4" },
            { "wCOfsPrefix", "the weight of" },
            { "wCOfsIncrease", "increases" },
            { "wCOfsDecrease", "decreases" },
            { "wCOfsSeperator1", " " },
            { "wCOfsSeperator2", " " },
            { "wCOfsSeperator3", " " },
            { "sCOfsPrefix1", "" },
            { "sCOfsSeperator", " > " },
            { "sCOfsLastName", "" },
        };

        public static object GetResource(string key)
        {
            return Texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}
