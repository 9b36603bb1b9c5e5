using System.Windows;

namespace yaanp
{
    /// <summary>
    /// The language texts the full-data report (ResultChartCtrl.4) reads by section and key
    /// (GlobalSetting.SaveData.CurrentLanguage.GetXObject): they stand in the application resources (the
    /// StrRes dictionaries) under "section.key"; a key that is not there gives the default.
    /// </summary>
    public static class GlobalSetting
    {
        public static class SaveData
        {
            public static class CurrentLanguage
            {
                public static object GetXObject(string section, string key, object defaultValue)
                {
                    return Application.Current.Resources[section + "." + key] ?? defaultValue;
                }
            }
        }
    }
}
