using System.Xml;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// The texts the horizontal sensitivity analysis (WindowSensitiveAnalysis.8) reads by path: the program's
    /// version for the chart titles and the messages of the analysis.
    /// </summary>
    internal static class GlobalSettings
    {
        private static XmlDocument _xmlMultiLanguage;

        public static XmlDocument XmlMultiLanguage
        {
            get
            {
                if (_xmlMultiLanguage != null) return _xmlMultiLanguage;
                var doc = new XmlDocument();
                var app = doc.AppendChild(doc.CreateElement("Application"));
                app.AppendChild(doc.CreateElement("ProgramInfo")).AppendChild(doc.CreateElement("Version")).InnerText =
                    typeof(GlobalSettings).Assembly.GetName().Version.ToString();
                var analysis = app.AppendChild(doc.CreateElement("Messages")).AppendChild(doc.CreateElement("Analysis"));
                analysis.AppendChild(doc.CreateElement("Error2")).InnerText = "The sensitivity analysis failed.";
                analysis.AppendChild(doc.CreateElement("HorizalSensitiveAnalysisComplete")).InnerText =
                    ": the horizontal sensitivity analysis is complete.";
                return _xmlMultiLanguage = doc;
            }
        }
    }
}
