using System.Windows.Input;

namespace yaanp.Views
{
    /// <summary>
    /// The edit commands the main window binds on its diagrams (the constructor registers their
    /// handlers on YaanpDiagram): the diagram's own commands (the dorsarix MainView's
    /// GetDeleteCommand/GetUndoCommand/GetRedoCommand), so the diagram's delete runs through them.
    /// </summary>
    public static class DiagramControlCommands
    {
        public static RoutedUICommand Delete => Telerik.Windows.Controls.Diagrams.DiagramCommands.Delete;
        public static RoutedUICommand Undo => Telerik.Windows.Controls.Diagrams.DiagramCommands.Undo;
        public static RoutedUICommand Redo => Telerik.Windows.Controls.Diagrams.DiagramCommands.Redo;
    }

    /// <summary>
    /// The clipboard commands the main window binds on its diagrams: the diagram's own commands (the dorsarix
    /// MainView's GetCopyCommand/GetCutCommand/GetPasteCommand).
    /// </summary>
    public static class ClipboardCommands
    {
        public static RoutedUICommand Copy => Telerik.Windows.Controls.Diagrams.DiagramCommands.Copy;
        public static RoutedUICommand Cut => Telerik.Windows.Controls.Diagrams.DiagramCommands.Cut;
        public static RoutedUICommand Paste => Telerik.Windows.Controls.Diagrams.DiagramCommands.Paste;
    }
}
