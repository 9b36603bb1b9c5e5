/*
 * Plain data holder pairing an id and a name with a weight string; the constructor sets all three,
 * and they stay writable.
 */
namespace yaanp.Controls.Models
{
   public class ExpertInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string WeightString { get; set; }


        public ExpertInfo(string id, string name, string weightString)
        {
            this.Id = id;
            this.Name = name;
            this.WeightString = weightString;
        }
    }
}
