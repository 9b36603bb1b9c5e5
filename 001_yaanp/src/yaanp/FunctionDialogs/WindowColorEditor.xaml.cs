/*
 * Modal color-picking dialog: the caller passes a starting color, shows the window, and reads
 * SelectedColor only after a true dialog result.
 */
using System.Windows.Media;

namespace yaanp.FunctionDialogs
{
	public partial class WindowColorEditor
	{
		#region Public Properties

		public Color SelectedColor { get; set; }

		#endregion

		#region Constructors and Destructors

		public WindowColorEditor(Color color)
		{
			this.SetDefaultWindowSettings();

			InitializeComponent();

			ColorEditorMain.SelectedColor = color;
		}

		#endregion

		#region Event Handling

		private void ButtonBase_OnClick(object sender, System.Windows.RoutedEventArgs e)
		{
			// Copied only on OK, so after Cancel SelectedColor keeps its default value.
			SelectedColor = ColorEditorMain.SelectedColor;
			DialogResult = true;
			Close();
		}

		private void Cancel_OnClick(object sender, System.Windows.RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}
		#endregion
	}
}
