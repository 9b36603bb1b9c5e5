/*
 * Shows a PDF in a dialog with a title label, a detail text box and an OK button that closes it
 * with a true dialog result. The constructor stores the path and loads the whole document at once.
 * If loading fails, the error is swallowed and the dialog still opens. Setting CurrentPage moves
 * the viewer to that page and fits it to width. If that throws, a DispatcherTimer retries every
 * Const.PdfChangePageTimer seconds until navigation succeeds.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.FormatProviders;
using yaanp.Properties;

namespace yaanp.FunctionDialogs
{
    public partial class WindowUpdatePdfNotify
    {
        #region 變數

        private string _pdfFilePathname;
        private int _currentPage;
        private DispatcherTimer _delayChangePageTimer;

        #endregion

        #region 屬性

        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                // Assigning the page already stored does nothing. Because the constructor sets 1,
                // assigning 1 right after construction does not navigate.
                if (_currentPage == value) return;

                _currentPage = value;

                try
                {
                    PdfViewer.GoToPage(_currentPage);
                    PdfViewer.FitToWidth();
                }
                catch
                {
                    // Each failed assignment starts a new timer. The tick handler always retries
                    // with the latest _currentPage value.
                    _delayChangePageTimer = new DispatcherTimer();
                    _delayChangePageTimer.Tick += ChangePageDelayChangePageTimerOnTick;
                    _delayChangePageTimer.Interval = new TimeSpan(0, 0, Const.PdfChangePageTimer);
                    _delayChangePageTimer.Start();
                }
            }
        }

        private void ChangePageDelayChangePageTimerOnTick(object sender, EventArgs eventArgs)
        {
            try
            {
                PdfViewer.GoToPage(_currentPage);
                PdfViewer.FitToWidth();
                // The timer is stopped only after a successful GoToPage and FitToWidth. While
                // navigation keeps throwing, the timer keeps ticking and retrying.
                if (_delayChangePageTimer != null)
                {
                    _delayChangePageTimer.Stop();
                    _delayChangePageTimer = null;
                }
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        public WindowUpdatePdfNotify(string title, string filename, string infoText)
        {
            InitializeComponent();
            _currentPage = 1;
            LabelInfo.Content = title;
            _pdfFilePathname = filename;
            // Set before LoadPdf so the document source assigned there reads the whole file at
            // once.
            PdfViewer.DefaultFormatProviderSettings = FormatProviderSettings.ReadAllAtOnce;
            LoadPdf();
            TextBoxDetailInfo.Text = infoText;
        }

        private void LoadPdf()
        {
            try
            {
                // A relative or malformed path makes new Uri throw. The catch then leaves the
                // viewer without a document.
                PdfViewer.DocumentSource = new PdfDocumentSource(new Uri(_pdfFilePathname));
                PdfViewer.FitToWidth();
            }
            catch
            {
                // ignored
            }
        }

        public void FitToWidth()
        {
            PdfViewer.FitToWidth();
        }

        #region UI EVENT

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        #endregion
    }
}
