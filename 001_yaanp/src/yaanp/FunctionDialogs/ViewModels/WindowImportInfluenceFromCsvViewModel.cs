/*
 * Holds the bindable state of the dialog that imports influence data from CSV: a theme color and
 * the Dirty flag. Each setter stores the value and raises PropertyChanged with the property's name
 * so bound controls update. The constructor starts with CornflowerBlue and Dirty false.
 */
namespace yaanp.FunctionDialogs.ViewModels
{
    using System.ComponentModel;
    using System.Windows.Media;

    public class WindowImportInfluenceFromCsvViewModel : INotifyPropertyChanged
    {
        private Color _themeColor;

        private bool _dirty;

        /// <summary>
        /// 属性改变的事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the ThemeColor of view model.
        ///  主题的颜色
        /// </summary>
        public Color ThemeColor
        {
            get
            {
                return _themeColor;
            }

            set
            {
                this._themeColor = value;
                this.OnPropertyChanged(nameof(this.ThemeColor));
            }
        }

        /// <summary>
        /// 确认按钮的可用性
        /// </summary>
        public bool Dirty
        {
            get
            {
                return this._dirty;
            }

            set
            {
                this._dirty = value;
                this.OnPropertyChanged(nameof(this.Dirty));
            }
        }

        public WindowImportInfluenceFromCsvViewModel()
        {
            // Set through the properties, but no handler can be subscribed yet during
            // construction, so the notifications reach no listener.
            this.ThemeColor = Colors.CornflowerBlue;
            this.Dirty = false;
        }

        /// <summary>
        /// 属性改变事件
        /// </summary>
        /// <param name="propertyName">属性名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // 如果属性改变事件不为空，执行这个事件
            if (this.PropertyChanged != null)
            {
                // The sender is this view model, so one handler can serve several instances.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
