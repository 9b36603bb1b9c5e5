/*
 * Static WPF helpers for desktop alerts and font lists. ShowDesktopAlert builds a Telerik alert
 * with an icon chosen by message level, plays a sound and hands the alert to one shared alert
 * manager. When a non-blank url is given, clicking the alert passes its Tag to Alert_Click, which
 * starts that url. GetSystemFontFamilies keeps installed families that have a usable glyph
 * typeface and, under a zh-CN culture, orders them with FontFamilyCompare, which relies on
 * FontNameZhcn and IsZhcn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Text.RegularExpressions;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace yaanp.UiUtilities {
    public partial class UiUtilities {

        //激活提醒的超链接地址; 
        private static string _url;
        /// <summary>
        /// Created on the first ShowDesktopAlert call and reused afterwards, so the pos and wnd of
        /// that first call apply to every later alert and later values are ignored.
        /// </summary>
        private static RadDesktopAlertManager manager;

        /// <summary>
        /// 显示提醒窗口.
        /// </summary>
        /// <param name="header">窗口标题.</param>
        /// <param name="content">窗口内容</param>
        /// <param name="duration">显示时间</param>
        /// <param name="url">超链接地址.</param>
        /// <param name="msgLevel">信息的类型: 重要程度从小到大如下
        /// 0.Information 
        /// 1.Question
        /// 2.Warning</param>
        /// <param name="canMove">提示窗口是否可以移动,否则在启动器的右下角显示,且不可移动</param>
        /// <param name="canAutoClose">是否可以点击关闭按钮关闭提醒窗口</param>
        /// <param name="wnd">父对象最好为窗口，长时间显示，否则为启动器，有时会看不到提醒窗口</param>
        /// <param name="pos">显示位置</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        
        public static void ShowDesktopAlert(
            string header,   // 窗口标题
            string content,  // 窗口内容
            int duration = 5000,    // 显示时间
            string url = null,// 访问地址
            MessageLevel msgLevel = MessageLevel.Information,
            bool canMove = true,  //是否可以移动
            bool canAutoClose = true,  // 是否关闭按钮
            Window wnd = null,  //显示窗口
            AlertScreenPosition pos = default(AlertScreenPosition) //显示位置
        ) {
            ImageSource Image = null;
            RadDesktopAlert edialog = null;
            // url
            _url = url;

            // 提示消息类型信区分
            switch (msgLevel) {
                // Question has no case of its own and falls to the default relative green image;
                // Information and Warning load pack URIs from a referenced component assembly.
                case MessageLevel.Information:
                    Image = new BitmapImage(new Uri("pack://application:,,,/QUADABEX.TBMGT;component/Images/Message/information.png"));
                    break;
                case MessageLevel.Warning:
                    Image = new BitmapImage(new Uri("pack://application:,,,/QUADABEX.TBMGT;component/Images/Message/warning.png"));
                    break;
                default:
                    Image = new BitmapImage(new Uri(@"Images/Message/greenlight.png", UriKind.Relative));
                    break;
            }

            // Tag holds the untrimmed url so Alert_Click can read it back from the alert that was
            // clicked.
            edialog = new RadDesktopAlert {
                Header = header,
                Icon = new Image { Source = Image, Width = 48, Height = 48 },
                Content = content,
                ShowDuration = duration,
                CanMove = canMove,
                CanAutoClose = canAutoClose,
                Tag = url,
            };

            // A null, empty or whitespace-only url leaves the alert with no click action.
            if (url != null && url.Trim().Length > 0) {
                edialog.Click += new Telerik.Windows.RadRoutedEventHandler(Alert_Click);
            }

            // Any failure finding, loading or playing ding.wav is swallowed, so a sound problem
            // never stops the alert from showing.
            try {
                var resstream = Application.GetResourceStream(new Uri(@"AudioFiles/ding.wav", UriKind.Relative));
                if (resstream != null) {
                    using (Stream stream = resstream.Stream) {
                        SoundPlayer player = new SoundPlayer(stream);
                        player.Load();
                        player.Play();
                    }
                }
            } catch (Exception) {
            }

            if (manager == null) {
                manager = new RadDesktopAlertManager(pos, 6);
                manager.AppWindow = wnd;
            }

            //用对象提醒窗口发送提醒
            manager.ShowAlert(edialog, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Alert_Click(object sender, object e) {
            // Each alert carries its own url, so the one that was clicked is opened.
            FrameworkElement alert = sender as FrameworkElement;
            string url = alert != null ? alert.Tag as string : null;
            // Guards against a missing url.
            if (string.IsNullOrEmpty(url)) {
                return;
            }

            try {
                // Any exception from starting the url is discarded, so a failed launch gives no
                // feedback.
                Process.Start(new ProcessStartInfo(url));
            } catch (Exception) {
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<FontFamily> GetSystemFontFamilies() {
            List<FontFamily> ffList = new List<System.Windows.Media.FontFamily>();
            foreach (FontFamily ff in System.Windows.Media.Fonts.SystemFontFamilies) {                
                // Each family is probed with normal style, weight and stretch; a family whose
                // typeface cannot resolve to a GlyphTypeface is left out.
                var typeface = new Typeface(ff, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                GlyphTypeface gt;
                if (typeface.TryGetGlyphTypeface(out gt) == true && gt != null){
                    ffList.Add(ff);
                }
            }
            // The culture name is upper-cased before comparing, so only zh-CN in any casing sorts;
            // every other culture keeps enumeration order.
            if (Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("ZH-CN")) {
                ffList.Sort(FontFamilyCompare);
            }

            return ffList;
        }
        #region "系统字体排序"
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private static int FontFamilyCompare(object ff1, object ff2) {
            // Nulls sort first. Names for which IsZhcn is true (any character outside
            // U+4E00–U+FA29) come before names made only of characters in that range; the first
            // group is ordered descending, e.g. Verdana before Arial, the second ascending.
            if (ff1 == null && ff2 == null)
                return 0;
            if (ff1 == null)
                return -1;
            if (ff2 == null)
                return 1;
            // FontNameZhcn falls back to Source, so a family without a zh-cn name is ranked by its
            // source string.
            string valueStr1 = ExtendFontFamily.FontNameZhcn((FontFamily)ff1).ToString();
            string valueStr2 = ExtendFontFamily.FontNameZhcn((FontFamily)ff2).ToString();

            if (!IsZhcn(valueStr1)) {
                if (!IsZhcn(valueStr2))
                    return valueStr1.CompareTo(valueStr2);

                return 1;
            } else if (!IsZhcn(valueStr2)) {
                return -1;
            } else {
                return valueStr2.CompareTo(valueStr1);
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckSystemFontExisting(string fontName) {
            bool flag = false;
            using (IEnumerator<FontFamily> enumerator = Fonts.SystemFontFamilies.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    string str;
                    // Only the zh-cn family name is compared, exactly and case-sensitively; a
                    // family with no zh-cn name is skipped even if its Source equals fontName.
                    enumerator.Current.FamilyNames.TryGetValue(XmlLanguage.GetLanguage("zh-cn"), out str);
                    if (str == null || !str.Equals(fontName))
                        continue;
                    flag = true; 
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns false when every character lies in U+4E00–U+FA29, and also for an empty string
        /// because the pattern allows zero characters; any other character makes it true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsZhcn(Object str) {
            //汉字内码范围 
            if (new Regex("^[\u4E00-\uFA29]*$").IsMatch((string)str))
                return false; //是汉字 

            return true; //不是汉字 
        }
    }
}
