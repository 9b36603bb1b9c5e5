using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AnpLib;
using Telerik.Windows.Controls;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowFceSurveyMsgBox.xaml
    /// </summary>
    public partial class WindowFceSurveyMsgBox : Window
    { 
        /// <summary>
        /// Kept so the chosen theme color is stored on the window as well as handed to the view
        /// model.
        /// </summary>
        private Color _themeColor = Colors.Black;

        /// <summary>
        /// Window that launches a message to open a new web page when EvaGear help 
        /// button and video tutoral button are pressed.
        /// </summary>
        /// <param name="themeColor">An argument to set the theme color.</param>
        public WindowFceSurveyMsgBox(Color themeColor)
        {
            InitializeComponent();
            _themeColor = themeColor;
            // The view model is built and given the color before it becomes the DataContext, so
            // bindings see the color on first evaluation.
            var c = new WindowFceSurveyMsgBoxViewModel();
            c.ThemeColor = _themeColor;
            DataContext = c;
        }

        #region Buttons on the control

        /// <summary>
        /// Occurs when the Help button is clicked.
        /// There is no help file for the Weighted Arithmetic calculated data in FCE, so the user will be told to request from the developers.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonWeightedCalcHelp_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBox.Show((string)("Please contact the developers and request for manual on the Weighted Arithmetic in FCE method"),
                (string)("FCE Calculation Help"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Occurs when the Video Tutorial button is clicked.
        /// There is no video tutorial in the current version of this software.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonWeightedCalcVideoTutorial_OnClick(object sender, RoutedEventArgs e)
        {
            // Shows the same text and caption as the Weighted Arithmetic Help button, so both
            // buttons in that row give the same contact notice.
            MessageBox.Show((string)("Please contact the developers and request for manual on the Weighted Arithmetic in FCE method"),
                (string)("FCE Calculation Help"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Occurs when the Help button is clicked.
        /// It will open a URL to help users learning how to use EvaGear web app via a web browser.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEvaGearHelp_OnClick(object sender, RoutedEventArgs e)
        {            
             // Process.Start hands the help address to the shell; any failure to launch a browser
             // ends in the error box instead of an unhandled exception.
             try
            {
                Process.Start(new ProcessStartInfo(Urls.EvaGearHelpUrl));
            }
            catch (Exception)
            {
                MessageBox.Show((string)("Sorry, it cannot connect to the website"),
                    (string)("EvaGear help web page"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Occurs when the Video Tutorial button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEvaGearVideoTutorial_OnClick(object sender, RoutedEventArgs e)
        {
            // No caption or icon is given here, unlike the other message boxes in this window.
            MessageBox.Show((string)("Sorry, there is no ready video tutoral now, it will be complete in the final release version"));
        }

        /// <summary>
        /// Occurs when the OK button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            // Closing returns no DialogResult, so ShowDialog yields null or false for the caller.
            Close();
        }

        #endregion ~Buttons on the control
    }
}
