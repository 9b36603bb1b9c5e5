/*
 * Yes/No dialog with a checkbox for not asking again. The constructor sets the title, the message
 * and a checkbox label taken from application resources. Yes and No set DialogResult, which ends a
 * modal ShowDialog call, and then close the window. Each checkbox click updates NeverShowConfirm
 * and writes a setting to the config file.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows;
using Common.Settings;
using Fce.Log;
using dorsarix.FunctionDialogs.ViewModels;
using Timer = System.Timers.Timer;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Markup;
using dorsarix.FunctionDialogs;
using Fce.Log;
using System.Threading;
using Telerik.Windows.Controls;

namespace dorsarix.FunctionDialogs
{
    /// <summary>
    ///     WindowsMessageBoxWithCheckbox.xaml 的交互逻辑
    /// </summary>
    public partial class WindowsMessageBoxWithCheckbox : Window
    {
        public bool NeverShowConfirm { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowsMessageBoxWithCheckbox(string title, string msg, bool isChecked)
        {
            InitializeComponent();

            Title = title;
            TextBlockMessge.Text = msg;

            // The label is read from application-level resources under the same key that the click
            // handler uses for the saved setting.
            var key = Application.Current.Resources[Const.PROP_KEY_STRING_NEVER_CONFIRM_AGAIN].ToString();
            CheckBoxNeverShow.Content = key;
            CheckBoxNeverShow.IsChecked = isChecked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WindowsMessageBoxWithCheckbox_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonYes_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonNo_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckBoxNeverShow_OnClick(object sender, RoutedEventArgs e)
        {
            bool? checkStatus;
            // If the box is checked, NeverShowConfirm becomes true and "False" is saved. If it is
            // unchecked, NeverShowConfirm becomes false and "True" is saved. The stored value is
            // therefore the inverse of the box.
            if (CheckBoxNeverShow.IsChecked == true)
            {
                NeverShowConfirm = true;
                checkStatus = false;
            }
            else
            {
                NeverShowConfirm = false;
                checkStatus = true;
            }

            //保存到配置文件中
            try
            {
                // Any exception while opening or writing the settings file is swallowed. The
                // dialog keeps working, and NeverShowConfirm still reflects the click.
                var setting = new Settings(Const.ConfigFilePathname);
                setting.SetValueByKey(Const.PROP_KEY_STRING_NEVER_CONFIRM_AGAIN, checkStatus.ToString());
            }
            catch (Exception)
            {
            }
        }
    }
}
