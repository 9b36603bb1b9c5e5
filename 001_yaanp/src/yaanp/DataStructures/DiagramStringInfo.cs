/*
 * Pairs an id with a diagram string; both are stored as given and stay settable.
 */
namespace yaanp.DataStructures
{
    public class DiagramStringInfo
    {
        public string Id { get; set; }
        public string DiagramString { get; set; }
        public DiagramStringInfo(string id, string diaString)
        {
            Id = id;
            DiagramString = diaString;
        }
    }
}
