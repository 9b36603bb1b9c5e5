/*
 * Plain data holder for one diagram: an id, a text, a network flag and a diagram string, all given
 * to the constructor and still writable afterwards.
 */
namespace yaanp.Controls.Models
{
    public class DiagramInfo
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public bool IsNetwork { get; set; }
        public string DiagramString { get; set; }


        public DiagramInfo(string id, string text, bool isNetwork, string diagramString)
        {
            this.Id = id;
            this.Text = text;
            this.IsNetwork = isNetwork;
            this.DiagramString = diagramString;
        }
    }
}
