/*
 * Supplies the error-list window with the error messages for the current diagram through one
 * bindable Errors property. Callers fill it by assigning a whole list, which raises
 * PropertyChanged so the view rebinds to the new list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace yaanp.FunctionDialogs.ViewModels {
    /// <summary>
    /// WindowErrorList的ViewModel（2018/2/27 14:25:29）
    /// </summary>
    public class WindowErrorListViewModel : INotifyPropertyChanged {
        #region 字段

        //当前Diagram中错误数据列表（2018/2/27 14:17:32）
        private List<string> _errors;

        #endregion

        #region 属性

        /// <summary>
        /// 获取或设置 当前Diagram中错误数据列表（2018/2/27 14:18:34）
        /// </summary>
        public List<string> Errors {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _errors; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Only replacing the list notifies the view; adding to or removing from the
                // existing list raises no event, so a changed list must be assigned again to show
                // up.
                _errors = value;
                OnPropertyChanged("Errors");
            }
        }
        #endregion
        #region 构造函数

        /// <summary>
        /// 构造一个新的WindowErrorList的ViewModel（2018/2/27 14:38:25）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowErrorListViewModel() {
        }

        #endregion
        #region INotifyPropertyChanged成员

        /// <summary>
        /// 属性值改变事件（2018/2/27 14:18:00）
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 触发属性值改变事件（2018/2/27 14:18:07）
        /// </summary>
        /// <param name="propertyName">发生改变的属性名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged(string propertyName) {
            // Passes the property name through to subscribers; with no subscriber attached, the
            // call does nothing.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
