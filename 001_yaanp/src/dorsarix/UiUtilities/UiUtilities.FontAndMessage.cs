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

        /// <summary>
        /// The program's message box (MainViewModel.11: the calculation's error).
        /// </summary>
        public static System.Windows.MessageBoxResult ShowMyMessageBox(string messageBoxText, string caption,
            System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon) {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon);
        }

        /// <summary>
        /// The program's output language that the result tab's title tests for, by the name the language setting stores.
        /// </summary>
        public enum OUTPUT_LANGUAGE {
            EN
        }
    }
}
