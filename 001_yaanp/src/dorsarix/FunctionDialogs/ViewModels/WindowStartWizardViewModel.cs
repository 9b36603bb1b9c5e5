/*
 * Holds the bindable state for a start-up wizard window: a theme color, a start-up preference that
 * is saved to the config file, and four scale options of which at most one is on. Each setter
 * stores its field and then raises PropertyChanged so bound views refresh. The scale setters turn
 * the other three options off when one is turned on. The preference setter writes to the settings
 * as soon as it is assigned.
 */
using System.ComponentModel;
using System.Windows.Media;
using Common.Settings;
using System;
using System.Windows;

namespace yaanp.FunctionDialogs.ViewModels
{
    public class WindowStartWizardViewModel : INotifyPropertyChanged
    {
        private Color _themeColor;
        private bool _dontShowWhenStart;
        private bool _scale19Checked;
        private bool _scale15Checked;
        private bool _scale13Checked;
        private bool _scale12Checked;

        public Color ThemeColor 
        { 
            get => _themeColor;
            // The notification is raised on every assignment, with no equality check.
            set { _themeColor = value; OnPropertyChanged("ThemeColor"); }
        }

        public bool DontShowWhenStart
        {
            get => _dontShowWhenStart;
            set
            {
                _dontShowWhenStart = value;
                // Each assignment writes the choice to the config file at once, even when the
                // value is unchanged. The property is the "show at start" check box (the wizard
                // sets it from the stored choice negated), so the key gets the opposite.
                try
                {
                    // A new Settings object is created on each assignment. If opening or writing
                    // it throws, control goes to the catch below.
                    var key = new Settings(Const.ConfigFilePathname);

                    if (_dontShowWhenStart == true)
                    {
                        key.SetValueByKey("DontShowWhenStart", "false");
                    }
                    else
                    {
                        key.SetValueByKey("DontShowWhenStart", "true");
                    }
                }
                catch (Exception)
                {
                    // The exception is shown in a message box and then swallowed. The field keeps
                    // the new value and the notification below still fires.
                    MessageBox.Show("l0026", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                OnPropertyChanged("DontShowWhenStart");
            }
        }

        public bool Scale19Checked 
        { 
            get => _scale19Checked;
            set
            {
                _scale19Checked = value;
                // Setting this option to true sets the other three to false through their setters,
                // which raise their own notifications. They receive false, so they clear nothing
                // and do not cascade back. Setting false clears nothing, so all four can end up
                // off.
                if (_scale19Checked == true) { Scale15Checked = false; Scale13Checked = false; Scale12Checked = false; }
                OnPropertyChanged("Scale19Checked");
            }
        }

        public bool Scale15Checked 
        {
            get => _scale15Checked;
            set
            {
                _scale15Checked = value;
                if (_scale15Checked == true) { Scale19Checked = false; Scale13Checked = false; Scale12Checked = false; }
                OnPropertyChanged("Scale15Checked");
            }
        }
        public bool Scale13Checked 
        {
            get => _scale13Checked;
            set
            {
                _scale13Checked = value;
                if (_scale13Checked == true) { Scale19Checked = false; Scale15Checked = false; Scale12Checked = false; }
                OnPropertyChanged("Scale13Checked");
            }
        }
        public bool Scale12Checked 
        {
            get => _scale12Checked;
            set
            {
                _scale12Checked = value;
                if (_scale12Checked == true) { Scale19Checked = false; Scale15Checked = false; Scale13Checked = false; }
                OnPropertyChanged("Scale12Checked");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public WindowStartWizardViewModel()
        {
            // Fields are set directly, so construction writes nothing to the config file and
            // raises no notifications. The defaults are the preference on and Scale19Checked
            // selected.
            _dontShowWhenStart = true;
            _scale19Checked = true;
        }
    }
}
