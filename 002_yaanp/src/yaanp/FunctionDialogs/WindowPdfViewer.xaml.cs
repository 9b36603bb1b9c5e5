/*
 * Displays a PDF file in a Telerik viewer window and keeps the viewer on the page stored in
 * CurrentPage. The constructor sets whole-document reading, loads the file and then asks for page
 * 1. Setting CurrentPage goes to that page and fits it to the width. If that throws, a
 * DispatcherTimer repeats the same navigation on each tick until it succeeds, then stops and
 * discards itself. Pressing Enter in the page text box pushes the typed text to its binding source
 * at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.FormatProviders;

namespace yaanp.FunctionDialogs
{
    public partial class WindowPdfViewer
    {
        /// <summary>
        ///   pdf 文档文件名
        /// </summary>
        private readonly string _pdfFilePathname;

        /// <summary>
        ///   当前页
        /// </summary>
        private int _currentPage = 1;

        /// <summary>
        ///   当前页
        /// </summary>
        public int CurrentPage
        {
            get => _currentPage;
            set
            {
                // Because _currentPage starts at 1, the constructor's CurrentPage = 1 returns here
                // and does not navigate.
                if (_currentPage == value) return;
                // The value is stored before navigating, so a later timer retry goes to the newest
                // requested page.
                _currentPage = value;
                try
                {
                    PdfViewer.GoToPage(_currentPage);
                    PdfViewer.FitToWidth();
                }
                catch (Exception)
                {
                    // Any running timer is stopped before it is replaced, so only one timer keeps
                    // retrying.
                    _delayChangePageTimer?.Stop();
                    _delayChangePageTimer = new DispatcherTimer();
                    _delayChangePageTimer.Tick += ChangePageDelayChangePageTimerOnTick;
                    // Const.PdfChangePageTimer is used as a whole number of seconds.
                    _delayChangePageTimer.Interval = new TimeSpan(0, 0, Const.PdfChangePageTimer);
                    _delayChangePageTimer.Start();
                }
            }
        }

        /// <summary>
        ///   改变页的计时器
        /// </summary>
        private DispatcherTimer _delayChangePageTimer;

        /// <summary>
        ///   延时改变页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangePageDelayChangePageTimerOnTick(
            object sender,
            EventArgs e)
        {
            // Failures are ignored and the timer keeps running, so the retry repeats each interval
            // until both calls succeed.
            try
            {
                // 改变页
                PdfViewer.GoToPage(_currentPage);
                PdfViewer.FitToWidth();
                // The timer stops only after a successful page change.
                _delayChangePageTimer?.Stop();
                _delayChangePageTimer = null;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        ///   View pdf
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="filename">pdf 文档文件名</param>
        public WindowPdfViewer(
            string title,
            string filename)
        {
            InitializeComponent();
            // This is set before LoadPdf assigns DocumentSource, so the document is opened with
            // these settings.
            PdfViewer.DefaultFormatProviderSettings = FormatProviderSettings.ReadAllAtOnce;
            _pdfFilePathname = filename;
            Title = title;
            LoadPdf();
            CurrentPage = 1;
        }

        /// <summary>
        ///   加载 pdf
        /// </summary>
        private void LoadPdf()
        {
            try
            {
                // A relative path makes new Uri throw, and the exception is swallowed, which
                // leaves the viewer empty.
                PdfViewer.DocumentSource = new PdfDocumentSource(new Uri(_pdfFilePathname));
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        ///   显示整页宽
        /// </summary>
        public void FitToWidth()
        {
            PdfViewer.FitToWidth();
        }

        /// <summary>
        ///   显示整页高
        /// </summary>
        public void FitToPage()
        {
            PdfViewer.FitToPage();
        }

        /// <summary>
        ///   当输入回车的时候显示输入页的内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbCurrentPage_KeyDown(
            object sender,
            KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null || e.Key != Key.Return) return;
            var binding = textBox.GetBindingExpression(TextBox.TextProperty);
            // This commits the typed page immediately instead of waiting for the binding's normal
            // update trigger. A text box with no binding does nothing here.
            binding?.UpdateSource();
        }
    }
}
