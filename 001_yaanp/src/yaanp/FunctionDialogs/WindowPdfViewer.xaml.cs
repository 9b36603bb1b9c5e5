/*
 * Displays a PDF file in a Telerik PdfViewer and moves it to the page held in CurrentPage. Setting
 * CurrentPage jumps to that page and fits it to the width. When that jump throws, a
 * DispatcherTimer retries it on every tick and is stopped and cleared after the first tick that
 * succeeds. A page text box pushes its bound value to the source when Return is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.FormatProviders;

namespace yaanp.FunctionDialogs
{
    public partial class WindowPdfViewer
    {
        private string _pdfFilePathname;
        private int _currentPage;
        private DispatcherTimer _delayChangePageTimer;

        public int CurrentPage
        {
            get => _currentPage; 
            set
            {
                // Setting the same page again returns early, so the viewer neither navigates nor
                // refits.
                if (_currentPage == value) return;
                _currentPage = value;
                try
                {
                    PdfViewer.GoToPage(_currentPage);
                    PdfViewer.FitToWidth();
                }
                catch (Exception)
                {
                    // If GoToPage throws, the call is retried on a timer every
                    // Const.PdfChangePageTimer seconds. A second failure before a tick stops the
                    // earlier timer before it replaces the field.
                    _delayChangePageTimer?.Stop();
                    _delayChangePageTimer = new DispatcherTimer();
                    _delayChangePageTimer.Tick += ChangePageDelayChangePageTimerOnTick;
                    _delayChangePageTimer.Interval = new TimeSpan(0, 0, Const.PdfChangePageTimer);
                    _delayChangePageTimer.Start();
                }
            }
        }

        /// <summary>
        /// Reads _currentPage when the tick fires, so if the page is set again before the retry,
        /// the newest page is the one tried.
        /// </summary>
        private void ChangePageDelayChangePageTimerOnTick(object sender, EventArgs e)
        {
            try
            {
                PdfViewer.GoToPage(_currentPage);
                PdfViewer.FitToWidth();
                // After a failed attempt the timer keeps running, so it tries again every interval
                // until one attempt succeeds.
                if (_delayChangePageTimer != null)
                {
                    _delayChangePageTimer.Stop();
                    _delayChangePageTimer = null;
                }
            }
            catch (Exception)
            {
            }
        }

        public WindowPdfViewer(string title, string filename)
        {
            _currentPage = 1;
            InitializeComponent();
            // Set before LoadPdf assigns DocumentSource, so the setting applies to this document:
            // the whole file is read when it loads.
            PdfViewer.DefaultFormatProviderSettings = FormatProviderSettings.ReadAllAtOnce;
            _pdfFilePathname = filename;
            Title = title;
            LoadPdf();
            CurrentPage = 1;
        }

        private void LoadPdf()
        {
            try
            {
                // new Uri throws on a relative path. That error, or a load error, is swallowed, so
                // the window still opens but shows no document.
                PdfViewer.DocumentSource = new PdfDocumentSource(new Uri(_pdfFilePathname));
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Public wrappers that let code outside the window switch the viewer's zoom mode.
        /// </summary>
        public void FitToWidth()
        {
            PdfViewer.FitToWidth();
        }

        public void FitToPage()
        {
            PdfViewer.FitToPage();
        }

        private void tbCurrentPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox tb)
            {
                BindingExpression bindingExpression = tb.GetBindingExpression(TextBox.TextProperty);
                // Only Return pushes the typed text to the bound source. Other keys leave the
                // source as it is until the binding's own update trigger fires.
                if (e.Key == Key.Return)
                {
                    bindingExpression?.UpdateSource();
                }
            }
        }
    }
}
