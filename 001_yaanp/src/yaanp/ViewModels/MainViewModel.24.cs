using System;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using System.Runtime.CompilerServices;
using yaanp.Models;
using AnpLib.JudgementMatrix;
using System.Windows.Media;
using System.Windows.Threading;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        private Brush _timeToLastSaveButtonForeground;

        //在上一次保存参数之后的时间的按钮的前景色
        public Brush TimeToLastSaveButtonForeground
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]

            get { return _timeToLastSaveButtonForeground; }

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                _timeToLastSaveButtonForeground = value;
                // Notify after storing the value so bindings read the new brush.
                NotifyOfPropertyChange(() => TimeToLastSaveButtonForeground);
            }
        }

        private Brush _timeToLastSaveButtonBackground;

        //在上一次保存参数之后的时间的按钮的背景色
        public Brush TimeToLastSaveButtonBackground
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]

            get { return _timeToLastSaveButtonBackground; }

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                _timeToLastSaveButtonBackground = value;
                // Notify after storing the value so bindings read the new brush.
                NotifyOfPropertyChange(() => TimeToLastSaveButtonBackground);
            }
        }

        private bool _showTimeToLastSaveButtonShadow;

        //在上一次保存参数之后的时间的按钮的是否显示阴影
        public bool ShowTimeToLastSaveButtonShadow
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]

            get { return _showTimeToLastSaveButtonShadow; }

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // Store the flag before setting the opacity. Opacity is set to 1 when the shadow
                // is shown and 0 when it is hidden, and its own notification fires before this
                // property's.
                _showTimeToLastSaveButtonShadow = value;
                if (_showTimeToLastSaveButtonShadow)
                    TimeToLastSaveButtonShadowOpacity = 1;
                else
                    TimeToLastSaveButtonShadowOpacity = 0;
                NotifyOfPropertyChange(() => ShowTimeToLastSaveButtonShadow);
            }
        }


        private int _timeToLastSaveButtonShadowOpacity;

        //在上一次保存参数之后的时间的按钮的阴影不透明度
        public int TimeToLastSaveButtonShadowOpacity
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]

            get { return _timeToLastSaveButtonShadowOpacity; }

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                _timeToLastSaveButtonShadowOpacity = value;
                // Only 0 and 1 are set from ShowTimeToLastSaveButtonShadow, but this setter
                // accepts any int.
                NotifyOfPropertyChange(() => TimeToLastSaveButtonShadowOpacity);
            }
        }


        /// <summary>
        /// Supplies Scale, which is used for reciprocals when a pair is reversed.
        /// </summary>
        private MainModel _model;
    }
}
