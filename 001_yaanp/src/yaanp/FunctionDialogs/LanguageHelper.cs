using System.Collections.Generic;
using System.Threading;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// The language checks and the texts the sensitivity analysis (MainViewModel.15, WindowSensitiveAnalysis)
    /// reads by key.
    /// </summary>
    internal static class LanguageHelper
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "A14", "No model is open." },
            { "A15", "The model has no network." },
            { "A16", "The model has no control layer." },
            { "A18", "The hierarchy has too few levels for a sensitivity analysis." },
            { "A21", "There is no element to analyse." },
            { "E3", "Network" },
            { "E5", " - " },
            { "E6", "Alternative: " },
        };

        public static object GetString(string key)
        {
            return Texts.TryGetValue(key, out var text) ? text : key;
        }

        public static bool IsEnglish()
        {
            return Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "en";
        }

        public static bool IsZhLanguage()
        {
            return Common.Utilities.LanguageHelper.IsZhLanguage();
        }
    }
}
