/*
 * Shows desktop alerts with an icon, an optional click-through link and a notification sound, and
 * lists or checks installed font families. ShowDesktopAlert builds each alert from the message
 * level and its other parameters. It hands the alert to one shared alert manager and attaches
 * Alert_Click only when a non-blank link is given. Alert_Click reads the link back from the
 * alert's Tag. GetSystemFontFamilies filters the system fonts and, for one culture, sorts them
 * with FontFamilyCompare, which ranks names using IsZhcn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows;
using Fce.Locale;

namespace dorsarix.UiUtilities {
    public class UiUtilities {
        private static string _url;
        private static RadDesktopAlertManager manager;

        public static void ShowDesktopAlert(string header, string content, int duration, string url = null,
            MessageLevel msgLevel = MessageLevel.Information,
            bool canMove = true, bool canAutoClose = true, Window wnd = null,
            AlertScreenPosition pos = AlertScreenPosition.TopLeft, double height = -1) {
            _url = url;
            // The manager is created on the first call and reused afterwards, so the position and
            // owner window passed to later calls have no effect.
            if (manager == null) {
                manager = new RadDesktopAlertManager(pos, 6);
                manager.AppWindow = wnd;
            }

            ImageSource source;
            RadDesktopAlert alert;
            // Warning and Information get their own icons; any other level falls through to the
            // error icon.
            switch (msgLevel) {
                case MessageLevel.Warning:
                    source = (new BitmapImage(new Uri(Strings.Player_Warning)));
                    break;
                case MessageLevel.Information:
                    source = (new BitmapImage(new Uri(Strings.Player_Information)));
                    break;
                default:
                    source = (new BitmapImage(new Uri(Strings.Player_Error)));
                    break;
            }

            // A height of zero or below, such as the default -1, leaves Height unset so the alert
            // keeps its own default.
            if (height > 0) {
                alert = new RadDesktopAlert {
                    Header = header, Icon = new Image {Source = source, Width = 48, Height = 48}, Content = content,
                    ShowDuration = duration, CanMove = canMove, Height = height, CanAutoClose = canAutoClose
                };
            }
            else {
                alert = new RadDesktopAlert {
                    Header = header, Icon = new Image {Source = source, Width = 48, Height = 48}, Content = content,
                    ShowDuration = duration, CanMove = canMove, CanAutoClose = canAutoClose
                };
            }

            // Each alert carries its own link, so the one that was clicked is opened.
            alert.Tag = url;
            // A null, empty or whitespace-only link such as "  " gets no click handler, so
            // clicking that alert does nothing.
            if (url != null && url.Trim().Length > 0) {
                alert.Click += Alert_Click;
            }

            manager.ShowAlert(alert, true);
            // The sound plays after the alert is shown, and any failure while loading or playing
            // it is caught and ignored.
            try {
                Uri uri = new Uri(Strings.NotifySound);
                using (Stream s = System.Windows.Application.GetResourceStream(uri).Stream) {
                    SoundPlayer simpleSound = new SoundPlayer(s);
                    simpleSound.Load();
                    simpleSound.Play();
                }
            }
            catch (Exception) {
            }
        }

        private static void Alert_Click(object sender, object e) {
            FrameworkElement alert = sender as FrameworkElement;
            // A sender that is not a FrameworkElement, or whose Tag is not a non-empty string, is
            // ignored.
            string url = alert != null ? alert.Tag as string : null;
            if (string.IsNullOrEmpty(url)) {
                return;
            }

            // The link is handed to Process.Start as it is, and a failed launch is caught and
            // ignored.
            ProcessStartInfo pro = new ProcessStartInfo(url);
            try {
                Process.Start(pro);
            }
            catch (Exception) {
            }
        }

        public static List<FontFamily> GetSystemFontFamilies() {
            List<FontFamily> fontFamilies = new List<FontFamily>();
            foreach (FontFamily fontFamily in Fonts.SystemFontFamilies) {
                Typeface typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal,
                    FontStretches.Normal);

                GlyphTypeface glyphTypeface;
                // Only families that resolve to a glyph typeface in normal style, weight and
                // stretch are kept.
                if (typeface.TryGetGlyphTypeface(out glyphTypeface) == true && glyphTypeface != null) {
                    fontFamilies.Add(fontFamily);
                }
            }

            // Sorting happens only when the upper-cased culture name equals Strings.zh_CN;
            // otherwise the system order is kept.
            if (Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals(Strings.zh_CN)) {
                fontFamilies.Sort(FontFamilyCompare);
            }

            return fontFamilies;
        }

        /// <summary>
        /// Nulls sort first. Names for which IsZhcn is true come before all other names and are
        /// ordered descending among themselves ("b" before "a"). The remaining names are ordered
        /// ascending with CompareTo.
        /// </summary>
        private static int FontFamilyCompare(FontFamily ff1, FontFamily ff2) {
            if (ff1 == null) {
                if (ff2 == null) {
                    return 0;
                }

                return -1;
            }

            if (ff2 == null) {
                return 1;
            }

            string str1 = ff1.FontNameZhcn();
            string str2 = ff2.FontNameZhcn();
            if (IsZhcn(str1)) {
                if (!IsZhcn(str2)) {
                    return -1;
                }

                int flag = str1.CompareTo(str2);
                if (flag < 0) {
                    return 1;
                }
                else if (flag == 0) {
                    return 0;
                }

                return -1;
            }

            if (IsZhcn(str2)) {
                return 1;
            }

            return str1.CompareTo(str2);
        }

        public static bool CheckSystemFontExisting(string fontName) {
            foreach (FontFamily fontFamily in Fonts.SystemFontFamilies) {
                string s;
                // The family's name in the Strings.zh_CN language is compared exactly and
                // case-sensitively; families with no name in that language are skipped.
                fontFamily.FamilyNames.TryGetValue(XmlLanguage.GetLanguage(Strings.zh_CN), out s);
                if (s == null) {
                    continue;
                }

                if (s.Equals(fontName)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when the Strings.ChineseCharacters pattern finds no match in the string,
        /// and false when it does.
        /// </summary>
        private static bool IsZhcn(object str) {
            Regex rx = new Regex(Strings.ChineseCharacters);
            if (rx.IsMatch((string) str)) {
                return false;
            }

            return true;
        }
    }
}
