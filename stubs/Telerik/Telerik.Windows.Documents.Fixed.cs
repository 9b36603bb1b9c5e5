// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Fixed (the source a PDF
// viewer shows): only the members the program calls; it reads no PDF.
using System;

namespace Telerik.Windows.Documents.Fixed
{
    public class PdfDocumentSource
    {
        public PdfDocumentSource(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }
    }
}
