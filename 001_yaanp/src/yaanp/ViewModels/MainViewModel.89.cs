/*
 * Undo and redo handlers for changing a diagram connection's type number. Each takes a
 * ConnectionTypeChangeUndoRedoModel passed as object and writes the old type (undo) or the new
 * type (redo) onto the connection. It then restyles the connection's end caps to match that type
 * and raises both dirty flags. The two methods mirror each other, so any change to the type-to-cap
 * mapping has to be made in both.
 */
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        private void ConnectionType_Change_Undo(object o)
        {
            // The `as` cast yields null for a null argument or any other object type, and the
            // whole undo is then skipped silently.
            var undoRedoModel = o as ConnectionTypeChangeUndoRedoModel;
            if (undoRedoModel != null)
            {
                ((RadDiagramItem)undoRedoModel.Connection).TypeNumber = undoRedoModel.OldConnectionType;

                // Type 901 gets a filled arrow at the target only, 900 gets no arrows, and 902
                // gets arrows at both ends; any other number changes TypeNumber but leaves the
                // caps as they were.
                switch (undoRedoModel.OldConnectionType)
                {
                    case 901:
                        ((RadDiagramConnection)undoRedoModel.Connection).SourceCapType = CapType.None;
                        ((RadDiagramConnection)undoRedoModel.Connection).TargetCapType = CapType.Arrow1Filled;
                        break;
                    case 900:
                        ((RadDiagramConnection)undoRedoModel.Connection).SourceCapType = CapType.None;
                        ((RadDiagramConnection)undoRedoModel.Connection).TargetCapType = CapType.None;
                        break;
                    case 902:
                        ((RadDiagramConnection)undoRedoModel.Connection).SourceCapType = CapType.Arrow1Filled;
                        ((RadDiagramConnection)undoRedoModel.Connection).TargetCapType = CapType.Arrow1Filled;
                        break;
                }
                // Both flags are raised after every applied undo, even when the restored type
                // equals the current one.
                Dirty = true;
                ModelDirty = true;
            }
        }
        private void ConnectionType_Change_Redo(object o)
        {
            // Same guard as the undo path: a missing or wrongly typed argument makes the redo a
            // no-op.
            var undoRedoModel = o as ConnectionTypeChangeUndoRedoModel;
            if (undoRedoModel != null)
            {
                ((RadDiagramItem)undoRedoModel.Connection).TypeNumber = undoRedoModel.NewConnectionType;

                // Uses the same cap mapping as undo, keyed on the new type.
                switch (undoRedoModel.NewConnectionType)
                {
                    case 901:
                        ((RadDiagramConnection)undoRedoModel.Connection).SourceCapType = CapType.None;
                        ((RadDiagramConnection)undoRedoModel.Connection).TargetCapType = CapType.Arrow1Filled;
                        break;
                    case 900:
                        ((RadDiagramConnection)undoRedoModel.Connection).SourceCapType = CapType.None;
                        ((RadDiagramConnection)undoRedoModel.Connection).TargetCapType = CapType.None;
                        break;
                    case 902:
                        ((RadDiagramConnection)undoRedoModel.Connection).SourceCapType = CapType.Arrow1Filled;
                        ((RadDiagramConnection)undoRedoModel.Connection).TargetCapType = CapType.Arrow1Filled;
                        break;
                }
                Dirty = true;
                ModelDirty = true;
            }
        }
    }
}
