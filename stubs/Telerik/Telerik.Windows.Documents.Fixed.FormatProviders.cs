// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Fixed.FormatProviders
// (how a PDF is read): only the members the program calls.
namespace Telerik.Windows.Documents.Fixed.FormatProviders
{
    public class FormatProviderSettings
    {
        public static FormatProviderSettings ReadAllAtOnce { get; } = new FormatProviderSettings();
    }
}
