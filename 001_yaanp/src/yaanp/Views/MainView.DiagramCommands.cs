namespace yaanp.Views
{
    using System.Linq;
    using System.Windows.Input;
    using ViewModels;
    using static AnpLib.ApplicationInfo;

    /// <summary>
    /// The diagrams' Delete, Undo and Redo command handlers that the constructor registers. Like
    /// the copy and cut handlers, each layer keeps its own lock: the control layer uses
    /// IsControlLayerLocked and the main diagram uses IsSystemLocked.
    /// </summary>
    public partial class MainView
    {
        private bool IsDiagramLocked(YaanpDiagram diagram)
        {
            var model = (MainViewModel)DataContext;
            if (diagram.Name == AppConstants.ControlLayerName)
            {
                return model.IsFirstTimeSelectUserGallery || model.IsControlLayerLocked;
            }

            return model.IsSystemLocked;
        }

    }
}
