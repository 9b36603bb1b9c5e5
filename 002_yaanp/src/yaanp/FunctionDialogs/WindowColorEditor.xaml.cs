/*
 * Modal color-picking dialog: the constructor seeds the embedded editor with a starting color, and
 * only the confirm handler copies the editor's choice into SelectedColor, so callers should read
 * it after a true DialogResult.
 */
using System.Windows.Media;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowColorEditor.xaml 的交互逻辑
    /// </summary>
    public partial class WindowColorEditor
    {
        public Color SelectedColor { get; set; }

        public WindowColorEditor(Color color)
        {
            InitializeComponent();
            ColorEditorMain.SelectedColor = color;
        }

        private void ButtonBase_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            SelectedColor = ColorEditorMain.SelectedColor;
            DialogResult = true;
            Close();
        }

        private void Cancel_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
