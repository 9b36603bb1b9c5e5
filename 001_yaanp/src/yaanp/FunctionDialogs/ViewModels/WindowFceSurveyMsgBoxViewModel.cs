/*
 * Carries one color for a dialog to bind to, notifying listeners through PropertyChanged each time
 * ThemeColor is assigned.
 */
using System.Windows.Media;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace yaanp.FunctionDialogs.ViewModels {
    public class WindowFceSurveyMsgBoxViewModel : INotifyPropertyChanged {
        /// <summary>
        /// As a struct, this starts with all channels zero, which is fully transparent, until a
        /// value is assigned.
        /// </summary>
        private Color _themeColor;
        public Color ThemeColor {
            get { return _themeColor; }
            set { _themeColor = value; OnPropertyChanged("ThemeColor"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged(string propertyName) {
            // With no subscribers the event is null, so the check skips raising it.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowFceSurveyMsgBoxViewModel() {
        }
    }
}
