/*
 * Pairs a diagram connection with an old and a new integer connection type; the constructor sets
 * all three, and each stays publicly settable afterwards.
 */
using Telerik.Windows.Controls;

namespace yaanp.Models
{
    public class ConnectionTypeChangeUndoRedoModel
    {
        public RadDiagramConnection Connection { get; set; }
        public int OldConnectionType { get; set; }
        public int NewConnectionType { get; set; }
        public ConnectionTypeChangeUndoRedoModel(RadDiagramConnection conn, int oldConnType, int newConnType)
        {
            Connection = conn;
            OldConnectionType = oldConnType;
            NewConnectionType = newConnType;
        }
    }
}
