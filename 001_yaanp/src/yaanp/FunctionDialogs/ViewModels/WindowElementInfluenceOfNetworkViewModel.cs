/*
 * Holds the state a dialog binds to: a change flag, text for a current source and a current target
 * node, an array of node id/text pairs and a two-dimensional boolean grid. Each setter stores its
 * value and then calls OnPropertyChanged with the property's name, so bound views are told to
 * re-read it.
 */
using System.ComponentModel;
using AnpLib.Common;
using System.Runtime.CompilerServices;

namespace yaanp.FunctionDialogs.ViewModels {
    public class WindowElementInfluenceOfNetworkViewModel : INotifyPropertyChanged {

        private bool _dirty;
        /// <summary>
        /// Setters raise the notification even when the new value equals the old one.
        /// </summary>
        public bool Dirty {
            get { return _dirty; }
            set { _dirty = value; OnPropertyChanged("Dirty"); }
        }

        private string _currentSourceNodeText;
        public string CurrentSourceNodeText {
            get { return _currentSourceNodeText; }
            set { _currentSourceNodeText = value; OnPropertyChanged("CurrentSourceNodeText"); }
        }

        private string _currentTargetNodeText;
        public string CurrentTargetNodeText {
            get { return _currentTargetNodeText; }
            set { _currentTargetNodeText = value; OnPropertyChanged("CurrentTargetNodeText"); }
        }

        private IdTextPair[] _idOfNodes;
        public IdTextPair[] IdOfNodes {
            get { return _idOfNodes; }
            set { _idOfNodes = value; OnPropertyChanged("IdOfNodes"); }
        }

        /// <summary>
        /// Writing a single cell of the existing array goes through the getter only, so no
        /// notification is raised; assign a new array to signal a change.
        /// </summary>
        private bool[,] _influenceMatrix;
        public bool[,] InfluenceMatrix {
            get { return _influenceMatrix; }
            set { _influenceMatrix = value; OnPropertyChanged("InfluenceMatrix"); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowElementInfluenceOfNetworkViewModel() {
            // The texts start empty rather than null; the array fields stay null until assigned.
            _currentSourceNodeText = "";
            _currentTargetNodeText = "";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                // The names passed in are string literals, so renaming a property without changing
                // its literal breaks bindings to it.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
