/*
 * Builds a help PDF path from the given base name, a suffix chosen by the current thread's culture
 * and a fixed extension. It then opens that path in a non-modal viewer window, optionally owned by
 * another window and moved to a page.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;

namespace yaanp.FunctionDialogs
{
    public class PdfHelpWndHelper
    {
        /// <summary>
        /// 弹出帮助窗口
        /// </summary>
        /// <param name="ownerWnd">窗口的父窗口</param>
        /// <param name="title">帮助窗口的标题</param>
        /// <param name="filename">PDF文件名（将根据当前系统语言补充后缀）</param>
        /// <param name="page">打开后所定位的页码</param>
        public static void ShowHelpWnd(Window ownerWnd, string title, string filename, int page = -1)
        {
            StringBuilder sb;
            // 根据当前系统语言，为filename补充一个合理的后缀
            sb = new StringBuilder();
            sb.Append(filename);
            // Both sides are upper-cased, so the culture match ignores case: "zh-CN" and "ZH-cn"
            // both take the simplified Chinese suffix. Cultures other than the three listed get no
            // suffix, only the extension.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("zh-cn".ToUpper()))
            {
                // 如果当前系统语言设置为简体中文，则执行简体中文模式
                sb.Append(Urls.ZhcnFilenameSuffix);
            }
            else if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("zh-hk".ToUpper()))
            {
                sb.Append(Urls.ZhhkFilenameSuffix);
            }
            else if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("en-US".ToUpper()))
            {
                sb.Append(Urls.EnusFilenameSuffix);
            }
            else
            {
                sb.Append("");
            }

            // 完成帮助文件路径
            sb.Append(Urls.HelpExtFilename);

            // 弹出窗口
            var wndPdfViewer = new WindowPdfViewer(title, sb.ToString());
            if (ownerWnd != null)
            {
                wndPdfViewer.Owner = ownerWnd;
            }
            wndPdfViewer.Show();
            // The page is set after Show and only when it is above zero, so the default of -1
            // leaves the viewer on whatever page it opens at.
            if (page > 0)
            {
                // 定位到指定的的页码
                wndPdfViewer.CurrentPage = page;
            }
        }
    }
}
