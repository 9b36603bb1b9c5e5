/*
 * A yes/no dialog, owned by the main window, that shows a message and a checkbox; the buttons set
 * DialogResult and close it, while each checkbox click updates NeverShowConfirm and writes the
 * opposite value to the config file under the ConfirmDeleteSetting key.
 */
using System;
using System.Windows;
using Common.Settings;
using Telerik.Windows.Controls;
using yaanp.Properties;

namespace yaanp.FunctionDialogs
{
  public partial class WindowsMessageBoxWithCheckbox
  {
    public bool NeverShowConfirm { get; set; }

    public WindowsMessageBoxWithCheckbox(string title, string msg, bool isChecked)
    {
      Owner = GlobalData.Instance.MainWindow;
      InitializeComponent();
      Title = title;
      TextBlockMessge.Text = msg;
      CheckBoxNeverShow.IsChecked = isChecked;
      CheckBoxNeverShow.Content = Application.Current.Resources["NeverShowConfirmAgain"].ToString();
    }

    private void WindowsMessageBoxWithCheckbox_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
    }

    private void ButtonYes_OnClick(object sender, System.Windows.RoutedEventArgs e)
    {
      DialogResult = true;
      Close();
    }

    private void ButtonNo_OnClick(object sender, System.Windows.RoutedEventArgs e)
    {
      DialogResult = false;
      Close();
    }

    private void CheckBoxNeverShow_OnClick(object sender, System.Windows.RoutedEventArgs e)
    {
      bool setting;

      // Comparing to true treats an unset (null) checkbox state as unchecked.
      if (CheckBoxNeverShow.IsChecked == true)
      {
        // The saved value is the inverse of the checkbox: checked saves "False", unchecked saves
        // "True".
        setting = false;
        NeverShowConfirm = true;
      }
      else
      {
        setting = true;
        NeverShowConfirm = false;
      }

      // Any failure while opening or writing the settings is swallowed, so NeverShowConfirm still
      // changes even when nothing is saved.
      try
      {
        var settingsFile = new Common.Settings.Settings(Const.ConfigFilePathname);
        //save the settings
        settingsFile.SetValueByKey(Const.ConfirmDeleteSetting, setting.ToString());
      }
      catch (Exception)
      {
      }
    }
  }
}
