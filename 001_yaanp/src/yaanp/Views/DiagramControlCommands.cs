using System.Windows.Input;

namespace yaanp.Views
{
    /// <summary>
    /// The edit commands the main window binds on its diagrams (the constructor registers their
    /// handlers on YaanpDiagram): WPF's own application commands, so their usual keys apply.
    /// </summary>
    public static class DiagramControlCommands
    {
        public static RoutedUICommand Delete => ApplicationCommands.Delete;
        public static RoutedUICommand Undo => ApplicationCommands.Undo;
        public static RoutedUICommand Redo => ApplicationCommands.Redo;
    }

    /// <summary>
    /// The clipboard commands the main window binds on its diagrams.
    /// </summary>
    public static class ClipboardCommands
    {
        public static RoutedUICommand Copy => ApplicationCommands.Copy;
        public static RoutedUICommand Cut => ApplicationCommands.Cut;
        public static RoutedUICommand Paste => ApplicationCommands.Paste;
    }
}
