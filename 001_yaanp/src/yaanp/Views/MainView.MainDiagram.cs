namespace yaanp.Views
{
    /// <summary>
    /// The main view's network diagram, as MainViewModel.85 names it.
    /// </summary>
    public partial class MainView
    {
        internal YaanpDiagram mainDiagram => DiagramMain;
    }
}
