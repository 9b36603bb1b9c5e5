/*
 * Shows a window whose main text box is filled with the text passed to its constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowDebug.xaml 的交互逻辑
    /// </summary>
    public partial class WindowDebug : Window
    {
        public WindowDebug(string text)
        {
            InitializeComponent();

            // 内容显示器加载文本
            TextBoxMain.Text = text;
        }
    }
}
