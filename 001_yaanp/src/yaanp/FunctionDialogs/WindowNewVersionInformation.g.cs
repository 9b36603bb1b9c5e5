using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;


namespace yaanp.FunctionDialogs {
    /// <summary>
    /// WindowNewVersionInformation
    /// </summary>
    public partial class WindowNewVersionInformation : System.Windows.Window {
        
        /// <summary>
        /// WindowNewVersionInformation
        /// </summary>
        public WindowNewVersionInformation() {
            this.InitializeComponent();
        }
    }
}
