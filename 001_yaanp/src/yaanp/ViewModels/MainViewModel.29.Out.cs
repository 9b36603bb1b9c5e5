// Out of the build: WjxQuestionTypeDemoClicked of MainViewModel.29, moved unchanged. It hands the demo window
// MainModel.WjxQuestionTypeDemoViewModel, which nothing declares; the view model's class and members can't be worked out
// (the window's own XAML is lost; its stand-in binds nothing).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Caliburn.Micro;
using Common;
using Common.DataStruct;
using Common.WjxSurvey;
using Telerik.Windows.Controls;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.UiUtilities;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        // 启动演示试题
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WjxQuestionTypeDemoClicked()
        {
            // The window gets the shared view model from _model, so its state carries over between
            // openings. ShowDialog blocks until the demo window closes.
            var w = new WindowWjxQuestionTypeDemo();
            w.DataContext = _model.WjxQuestionTypeDemoViewModel;
            w.ShowDialog();
        }
    }
}
