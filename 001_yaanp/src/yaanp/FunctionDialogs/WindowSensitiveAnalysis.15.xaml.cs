using System.Windows;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {
    }
}
