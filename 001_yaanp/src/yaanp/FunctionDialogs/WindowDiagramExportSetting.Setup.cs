namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// What MainViewModel.55 tells the export dialog before it shows it (DiaToolControlExportImage,
    /// DiaToolNetworkExportImage): the edition, which decides whether a high resolution may be exported (HighDpi),
    /// and the network's status text, its name (NetworkName).
    /// </summary>
    public partial class WindowDiagramExportSetting
    {
        public void SetIsProVersion(bool isProVersion)
        {
            HighDpi = isProVersion;
        }

        public void SetStatusText(string text)
        {
            NetworkName = text;
        }
    }
}
