using Caliburn.Micro;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public int CurrentSelectedIndex
        {
            get
            {
                return _currentSelectedIndex;
            }

            // Negative indices are stored but not announced, so bound views keep showing the last
            // non-negative selection.
            set
            {
                _currentSelectedIndex = value;

                if(_currentSelectedIndex >= 0)
                {
                    NotifyOfPropertyChange(() => CurrentSelectedIndex); 
                }
            }
        }
    }
}
