/*
 * Fills a dialog's four-row table of sensitivity-analysis settings for the view model it is bound
 * to. The constructor stores the settings object. The Loaded handler later reads it, builds one
 * StringTripleWithFlag per row from localized resource labels and formatted values, and then
 * replaces the view model's Strings collection. If DataContext is not set when the window loads,
 * the handler does nothing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysisWeightChangeScaleSettings.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysisWeightChangeScaleSettings : Window
    {
        /// <summary>
        /// Supplied by the caller and only read once the window has loaded.
        /// </summary>
        private SensitiveSettings _sensitiveSettings;

        public WindowSensitiveAnalysisWeightChangeScaleSettings(SensitiveSettings sensitiveSettings)
        {
            InitializeComponent();
            _sensitiveSettings = sensitiveSettings;
        }

        private void WindowSensitiveAnalysisWeightChangeScaleSettings_OnLoaded(object sender, RoutedEventArgs e)
        {
            // With no DataContext the table stays empty; a DataContext of another type makes the
            // cast throw InvalidCastException.
            if (DataContext != null)
            {
                var viewModel = (WindowSensitiveAnalysisWeightChangeScaleSettingsViewModel) DataContext;
                var temp = new List<StringTripleWithFlag>(4);
                var string1 = (string) (Application.Current.Resources["label12300"]);
                // Both value columns show the same number to three decimals, e.g. 1.23456 becomes
                // "1.235"; only this row passes true as the flag.
                var string2 = _sensitiveSettings.IntergateScale.ToString("F3");
                var string3 = _sensitiveSettings.IntergateScale.ToString("F3");
                var item = new StringTripleWithFlag(string1, string2, string3, true);
                temp.Add(item);
                var string2_1 = (string) (Application.Current.Resources["label12302"]);
                string2 = _sensitiveSettings.BaseScale.ToString("F3");
                string3 = _sensitiveSettings.BaseScale.ToString("F3");
                item = new StringTripleWithFlag(string2_1, string2, string3);
                temp.Add(item);
                var string3_1 = (string) (Application.Current.Resources["label12304"]);
                // The ratio appears both as a fraction and as a decimal, e.g. 3 and 4 give "3/4"
                // and "0.750"; a zero AlternativeNumber gives a non-finite double rather than an
                // exception.
                string2 = _sensitiveSettings.ChangePointNumber + "/" + _sensitiveSettings.AlternativeNumber;
                var x = (double) _sensitiveSettings.ChangePointNumber/_sensitiveSettings.AlternativeNumber;
                string3 = x.ToString("F3");
                item = new StringTripleWithFlag(string3_1, string2, string3);
                temp.Add(item);
                string1 = (string) (Application.Current.Resources["label12306"]);
                // Both value columns of the fourth row are resource strings chosen by
                // IsTopChanged, not numbers.
                var string4 = _sensitiveSettings.IsTopChanged
                    ? ((string) Application.Current.Resources["label12538"])
                    : ((string) Application.Current.Resources["label12540"]);


                string2 = _sensitiveSettings.IsTopChanged ? ((string) Application.Current.Resources["label12550"]) : ((string) Application.Current.Resources["label12552"]);
                item = new StringTripleWithFlag(string1, string4, string2);
                temp.Add(item);
                // A new collection replaces the old one, so a repeated Loaded event rebuilds the
                // rows instead of appending to them.
                viewModel.Strings = new ObservableCollection<StringTripleWithFlag>(temp);
            }
        }
    }
}
