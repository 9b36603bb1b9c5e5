/*
 * Stores a text value paired with a column number; both are set by the constructor and stay
 * writable.
 */
using System.Runtime.Remoting.Activation;

namespace yaanp.Models
{
    public class CustomInfoOfSurvey
    {
        public string Text { get; set; }

        public int ColumnNumber { get; set; }

        public CustomInfoOfSurvey(string txt, int columnNumber)
        {
            this.Text = txt;
            this.ColumnNumber = columnNumber;
        }
    }
}
