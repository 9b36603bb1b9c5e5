/*
 * Window built from its XAML markup; the code-behind adds no behaviour.
 */
namespace yaanp.FunctionDialogs
{
    public partial class WindowWjxQuestionTypeDemo
    {
        public WindowWjxQuestionTypeDemo()
        {
            InitializeComponent();
        }
    }
}
