// Out of the build: CurrentSelectedIndex of MainViewModel.39, moved unchanged. For index 6 it calls ShowSetupView(),
// which nothing declares and whose view the callers don't show. Its twin in 002 MainViewModel.23 (the same property
// without that call) is the copy to build.
using AnpLib;
using Caliburn.Micro;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// 当前选择的标签
        /// </summary>
        public int CurrentSelectedIndex
        {
            get => _currentSelectedIndex; 
            set 
            {
                // Index 6 opens the setup view before the index is stored. The index is stored
                // either way, so the tab stays selected after the view is shown.
                if (value == 6)
                {
                    ShowSetupView();
                }

                _currentSelectedIndex = value;

                // A negative index is still stored but raises no change notification. A binding
                // that passes -1 while the tabs are rebuilt therefore does not echo back.
                if (_currentSelectedIndex >= 0)
                {
                    NotifyOfPropertyChange(() => CurrentSelectedIndex);
                }
            }
        }   
    }
}
