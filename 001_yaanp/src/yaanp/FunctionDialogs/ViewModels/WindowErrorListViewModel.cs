/*
 * Exposes a list of error strings to a bound view, raising PropertyChanged when the whole list is
 * assigned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace yaanp.FunctionDialogs.ViewModels {
    public class WindowErrorListViewModel : INotifyPropertyChanged {
        private List<string> _errors;
        /// <summary>
        /// Starts null; Add or Remove on the current list raises nothing, so only assigning a list
        /// signals bindings.
        /// </summary>
        public List<string> Errors {
            get { return _errors; }
            set { _errors = value; OnPropertyChanged("Errors"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowErrorListViewModel() {
        }
    }
}
