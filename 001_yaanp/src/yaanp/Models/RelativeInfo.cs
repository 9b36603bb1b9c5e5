/*
 * Holds an immutable left/right pair, each side with an id and a text. The constructor fills the
 * four private fields, and the get-only properties just return them, so the values never change
 * after construction.
 */
namespace yaanp.Models
{
    public class RelativeInfo
    {
        private string _leftId;
        private string _rightId;
        private string _leftText;
        private string _rightText;

        public string LeftId { get { return _leftId; } }
        public string RightId { get { return _rightId; } }
        public string LeftText { get { return _leftText; } }
        public string RightText { get { return _rightText; } }

        public RelativeInfo(string leftId, string rightId, string leftText, string rightText)
        {
            _leftId = leftId;
            _rightId = rightId;
            _leftText = leftText;
            _rightText = rightText;
        }
    }
}
