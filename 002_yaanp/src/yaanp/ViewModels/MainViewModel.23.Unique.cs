using Caliburn.Micro;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public string CurrentDocumentName
        {
            get
            {
                return _model.CurrentDocumentName;
            }

            // AppTitleCurrentDocumentName is computed from this value, so it is notified as well
            // to keep the title in sync.
            set
            {
                _model.CurrentDocumentName = value;
                NotifyOfPropertyChange(() => CurrentDocumentName);
                NotifyOfPropertyChange(() => AppTitleCurrentDocumentName);
            }
        }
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
