using System.Configuration;

namespace yaanp.Properties
{
    /// <summary>
    /// The program's user settings (Settings.Default): MainViewModel.61 reads the Anp*
    /// entries that are not diagram options (those are in the settings file) by name and falls back to its own default
    /// when one is unset; MainViewModel.11 reads Language; the FCE view model (002 MainViewModel.6) joins and splits
    /// testee and criterion keys with the two separators.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        public string AnpShowGrid
        {
            get => (string)this["AnpShowGrid"];
            set => this["AnpShowGrid"] = value;
        }

        [UserScopedSetting]
        public string AnpSnap2Grid
        {
            get => (string)this["AnpSnap2Grid"];
            set => this["AnpSnap2Grid"] = value;
        }

        [UserScopedSetting]
        public string AnpSnap2Item
        {
            get => (string)this["AnpSnap2Item"];
            set => this["AnpSnap2Item"] = value;
        }

        [UserScopedSetting]
        public string AnpShowGallery
        {
            get => (string)this["AnpShowGallery"];
            set => this["AnpShowGallery"] = value;
        }

        [UserScopedSetting]
        public string AnpShowNavigation
        {
            get => (string)this["AnpShowNavigation"];
            set => this["AnpShowNavigation"] = value;
        }

        [UserScopedSetting]
        public string AnpCheckBaseConsistent
        {
            get => (string)this["AnpCheckBaseConsistent"];
            set => this["AnpCheckBaseConsistent"] = value;
        }

        [UserScopedSetting]
        public string AnpMatrixAdjustAlgorithm
        {
            get => (string)this["AnpMatrixAdjustAlgorithm"];
            set => this["AnpMatrixAdjustAlgorithm"] = value;
        }

        [UserScopedSetting]
        public string AnpMatrixCalcMethod
        {
            get => (string)this["AnpMatrixCalcMethod"];
            set => this["AnpMatrixCalcMethod"] = value;
        }

        [UserScopedSetting]
        public string AnpMinimumChangeAdjustPrecise
        {
            get => (string)this["AnpMinimumChangeAdjustPrecise"];
            set => this["AnpMinimumChangeAdjustPrecise"] = value;
        }

        [UserScopedSetting]
        public string AnpMaxRowsToShow
        {
            get => (string)this["AnpMaxRowsToShow"];
            set => this["AnpMaxRowsToShow"] = value;
        }

        [UserScopedSetting]
        public string Language
        {
            get => (string)this["Language"];
            set => this["Language"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue(": ")]
        public string separator
        {
            get => (string)this["separator"];
            set => this["separator"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("-")]
        public string criterionSeparator
        {
            get => (string)this["criterionSeparator"];
            set => this["criterionSeparator"] = value;
        }
    }
}
