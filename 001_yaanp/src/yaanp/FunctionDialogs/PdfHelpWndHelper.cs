/*
 * Opens a help PDF in a WindowPdfViewer. The file name is the given base name, plus a suffix
 * chosen from the current thread's culture, plus Urls.HelpExtFilename; the viewer can then be
 * moved to a page.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows;

namespace yaanp.FunctionDialogs
{
    public partial class PdfHelpWndHelper
    {
        public static void ShowHelpWnd(Window ownerWnd, string title, string filename, int page = -1)
        {
            StringBuilder sf = new StringBuilder();
            sf.Append(filename);

            string filenameSuffix;
            // The upper-cased culture name must match exactly. Any other culture, such as "fr-FR",
            // gets an empty suffix, so the path becomes filename + Urls.HelpExtFilename.
            if (Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("ZH-CN"))
            {
                filenameSuffix = Urls.ZhcnFilenameSuffix;
            }
            else if (Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("ZH-HK"))
            {
                filenameSuffix = Urls.ZhhkFilenameSuffix;
            }
            else if (Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals("EN-US"))
            {
                filenameSuffix = Urls.EnusFilenameSuffix;
            }
            else
            {
                filenameSuffix = "";
            }

            sf.Append(filenameSuffix);
            sf.Append(Urls.HelpExtFilename);


            var fpdf = new WindowPdfViewer(title, sf.ToString());
            if (ownerWnd != null)
                fpdf.Owner = ownerWnd;
            fpdf.Show();
            // The viewer's page is set only for positive page numbers, after Show; the default -1
            // and 0 leave it alone.
            if (page > 0)
                fpdf.CurrentPage = page;

        }
    }
}
