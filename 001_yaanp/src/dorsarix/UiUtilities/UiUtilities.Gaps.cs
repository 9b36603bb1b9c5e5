using System.Linq;
using System.Windows.Media;

namespace yaanp.UiUtilities {
    public partial class UiUtilities {
        /// <summary>
        /// Whether a font family of that name is installed (MainViewModel.34 picks the interface font:
        /// the preferred one if installed, else the fallback).
        /// </summary>
        public static bool IsFontInstalled(string fontName) {
            if (string.IsNullOrEmpty(fontName)) return false;
            return Fonts.SystemFontFamilies.Any(ff => ff.Source == fontName
                || ff.FamilyNames.Values.Any(name => name == fontName));
        }
    }
}
