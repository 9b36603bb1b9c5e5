/*
 * Code-behind for a dialog whose constructor only loads its XAML-defined content.
 */
using System.Windows;

namespace yaanp.FunctionDialogs
{
    public partial class WindowSensitiveAnalysisBaseScaleInformation
    {
        public WindowSensitiveAnalysisBaseScaleInformation()
        {
            InitializeComponent();
        }
    }
}
