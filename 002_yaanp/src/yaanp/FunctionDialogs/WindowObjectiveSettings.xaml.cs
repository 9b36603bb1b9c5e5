/*
 * A WPF dialog that edits objective fuzzy settings per criterion for the given FCE models. When
 * the first model has exactly one level type, the constructor builds one row per level: a label, a
 * 0–100 range slider and two number boxes bound to the slider's selection ends. Dragging a slider
 * writes Min and Max into the current criterion's FuzzySettings at the slider's level index. The
 * view model is refreshed on load and only then may slider events write back. OK checks the custom
 * formula and stores clones of the edited settings, and closing sets DialogResult from whether OK
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using FuzzyComprehensiveEvaluation.Model;
using yaanp.FunctionDialogs.ViewModels;
using Telerik.Windows;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using yaanp.Helper;
using AnpLib.FormulaRelated;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowObjectiveSettings.xaml
    /// </summary>
    public partial class WindowObjectiveSettings : Window
    {
        #region Fields

        /// <summary>
        /// Only the first model's level types are read, so the list must hold at least one element
        /// or the constructor throws.
        /// </summary>
        private List<FCEModel> _fceData;
        private Color _themeColor;
        private bool _isOneLevelType;
        /// <summary>
        /// Starts as the caller's list. OK replaces it with clones, or sets it to null when there
        /// is no view model and the user confirms closing.
        /// </summary>
        private List<ObjectiveCriterionSetting> _objectiveCriterionSettings;
        /// <summary>
        /// One slider per level, in level order. A slider's position here equals the numeric suffix
        /// of its Name.
        /// </summary>
        private List<RadSlider> _sliders;
        /// <summary>
        /// Stays true until OnLoaded has refreshed the view model. This keeps slider events raised
        /// while the sliders are built or refreshed from writing into the settings.
        /// </summary>
        private bool _isValueChangeWhenLoading = true;
        /// <summary>
        /// Copied into DialogResult when the window closes, so only a successful OK yields true.
        /// </summary>
        private bool _isOkButtonClicked;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Read after the dialog closes. It holds cloned settings after OK, null after a confirmed
        /// close with no view model, and otherwise the list given to the constructor.
        /// </summary>
        public List<ObjectiveCriterionSetting> ObjectiveCriterionSettings
        {
            get
            {
                return _objectiveCriterionSettings;
            }
        }

        #endregion Properties

        #region Constructors

        public WindowObjectiveSettings(List<FCEModel> fceData, List<ObjectiveCriterionSetting> objectiveCriterionSettings,
            Color themeColor)
        {
            InitializeComponent();
            _fceData = fceData;
            _objectiveCriterionSettings = objectiveCriterionSettings;
            _themeColor = themeColor;
            var levels = new List<string>();
            // With one level type, the level texts become row labels. With more than one, levels
            // stays empty, so no slider rows are created and a prompt replaces the transform
            // options.
            if (_fceData[0].LevelTypes.Count == 1)
            {
                _isOneLevelType = true;
                foreach (var levelValue in _fceData[0].LevelTypes[0].Levles)
                {
                    levels.Add(levelValue.Text);
                }
                GridTransTypeOption.Visibility = Visibility.Visible;
                GridTransTypeOptionPromptText.Visibility = Visibility.Hidden;
            }
            else
            {
                _isOneLevelType = false;
                GridTransTypeOption.Visibility = Visibility.Hidden;
                GridTransTypeOptionPromptText.Visibility = Visibility.Visible;
            }

            // One auto-height grid row per level, so each row's height fits its controls.
            for (int i = 0; i < levels.Count; i++)
            {
                RowDefinition rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(1, GridUnitType.Auto);
                GridSliders.RowDefinitions.Add(rowDefinition);
            }

            // Each row fills five columns: label 0, slider 1, minimum box 2, "~" 3, maximum box 4.
            // The same margin is applied above and below every control in the row.
            double margin = 10;
            int rowIndex = 0;
            _sliders = new List<RadSlider>();
            int index = 0;
            foreach (string levelName in levels)
            {
                TextBlock levelTextBlock = new TextBlock();
                levelTextBlock.Text = levelName + @":";
                levelTextBlock.TextAlignment = TextAlignment.Right;
                levelTextBlock.VerticalAlignment = VerticalAlignment.Center;
                levelTextBlock.Margin = new Thickness(5, margin, 5, margin);
                levelTextBlock.ToolTip = levelName;
                GridSliders.Children.Add(levelTextBlock);
                Grid.SetRow(levelTextBlock, rowIndex);
                Grid.SetColumn(levelTextBlock, 0);

                RadSlider slider = new RadSlider();
                // The suffix is the level index, for example prefix plus "2" for the third level.
                // SliderOnSelectionChanged strips the prefix and parses "2" back to index
                // FuzzySettings.
                slider.Name = Const.RangeSlider4FuzzyNamePrefix + index;
                index++;
                // The 60–70 selection is only an initial value. RefreshSettingsUi in OnLoaded sets
                // the real ranges.
                slider.Maximum = 100;
                slider.Minimum = 0;
                slider.TickPlacement = TickPlacement.BottomRight;
                slider.IsSelectionRangeEnabled = true;
                slider.SelectionStart = 60;
                slider.SelectionEnd = 70;
                slider.EnableSideTicks = true;
                slider.Margin = new Thickness(5, margin, 16, margin);
                slider.VerticalAlignment = VerticalAlignment.Center;
                // The handler is attached before any view model exists. Events raised before
                // loading ends are ignored through _isValueChangeWhenLoading.
                slider.SelectionChanged += SliderOnSelectionChanged;
                GridSliders.Children.Add(slider);
                Grid.SetRow(slider, rowIndex);
                Grid.SetColumn(slider, 1);

                _sliders.Add(slider);

                RadNumericUpDown sliderMinValue = new RadNumericUpDown();
                sliderMinValue.Value = 0;
                sliderMinValue.Margin = new Thickness(0, margin, 0, margin);
                // The binding source is the slider itself, so this box shows the slider's
                // SelectionStart.
                Binding binding = new Binding();
                binding.Source = slider;
                binding.Path = new PropertyPath("SelectionStart");
                sliderMinValue.SetBinding(RadNumericUpDown.ValueProperty, binding);

                // No Source is set, so this path resolves against the window's inherited
                // DataContext, which is the view model assigned below.
                Binding binding2 = new Binding();
                binding2.Path = new PropertyPath("NumberDecimalDigits");
                sliderMinValue.SetBinding(RadNumericUpDown.NumberDecimalDigitsProperty, binding2);

                GridSliders.Children.Add(sliderMinValue);
                Grid.SetRow(sliderMinValue, rowIndex);
                Grid.SetColumn(sliderMinValue, 2);

                TextBlock lineTextBlock = new TextBlock();
                lineTextBlock.Text = @"~";
                lineTextBlock.TextAlignment = TextAlignment.Center;
                lineTextBlock.VerticalAlignment = VerticalAlignment.Center;
                lineTextBlock.Margin = new Thickness(3, margin, 3, margin);
                GridSliders.Children.Add(lineTextBlock);
                Grid.SetRow(lineTextBlock, rowIndex);
                Grid.SetColumn(lineTextBlock, 3);

                RadNumericUpDown sliderMaxValue = new RadNumericUpDown();
                sliderMaxValue.Value = 0;
                sliderMaxValue.Margin = new Thickness(0, margin, 0, margin);
                Binding binding3 = new Binding();
                binding3.Source = slider;
                binding3.Path = new PropertyPath("SelectionEnd");
                sliderMaxValue.SetBinding(RadNumericUpDown.ValueProperty, binding3);

                Binding binding4 = new Binding();
                binding4.Path = new PropertyPath("NumberDecimalDigits");
                sliderMaxValue.SetBinding(RadNumericUpDown.NumberDecimalDigitsProperty, binding4);

                GridSliders.Children.Add(sliderMaxValue);
                Grid.SetRow(sliderMaxValue, rowIndex);
                Grid.SetColumn(sliderMaxValue, 4);

                rowIndex++;
            }

            // The ObservableCollection is a new collection, but it holds the same setting objects
            // as the caller's list. Edits made through the view model therefore change those
            // objects directly.
            var viewModel = new WindowObjectiveSettingsViewModel();
            viewModel.ThemeColor = _themeColor;
            viewModel.ObjectiveCriteria =
                new ObservableCollection<ObjectiveCriterionSetting>(objectiveCriterionSettings);
            this.DataContext = viewModel;
        }

        #endregion Constructors

        #region Methods

        #region Event Handlers

        /// <summary>
        /// The handler ignores events while loading, without a view model, while the view model is
        /// switching criterion (so sliders being refreshed for another criterion don't overwrite
        /// the current one) and from non-slider senders. Otherwise it copies the slider's selection
        /// into the current criterion's fuzzy setting at the slider's level index.
        /// </summary>
        private void SliderOnSelectionChanged(object sender, RadRoutedEventArgs e)
        {
            if (_isValueChangeWhenLoading)
            {
                return;
            }

            if (DataContext == null)
            {
                return;
            }

            var viewModel = (WindowObjectiveSettingsViewModel) DataContext;
            if (viewModel.IsSwitchCriterion)
            {
                return;
            }

            if (!(sender is RadSlider))
            {
                return;
            }

            var sliderSender = (RadSlider) sender;
            // For example, a name of prefix plus "3" leaves "3", which parses to index 3.
            var sliderName = sliderSender.Name.Substring(Const.RangeSlider4FuzzyNamePrefix.Length);
            string levelIndex = sliderName;
            // A parse failure or an index outside FuzzySettings is caught and dropped, so that
            // slider move changes nothing.
            try
            {
                int index = int.Parse(levelIndex);
                ObjectiveCriterionSetting currentSetting = viewModel.GetCurrentCriterionSetting();
                if (currentSetting != null)
                {
                    currentSetting.FuzzySettings[index].Max = sliderSender.SelectionEnd;
                    currentSetting.FuzzySettings[index].Min = sliderSender.SelectionStart;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gives the view model a back-reference to this window and the slider list. The null check
        /// covers Closing, which clears DataContext.
        /// </summary>
        private void WindowObjectiveSettings_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext == null)
            {
                return;
            }

            var viewModel = (WindowObjectiveSettingsViewModel) DataContext;
            viewModel.MainWnd = this;
            viewModel.Sliders = _sliders;
        }

        /// <summary>
        /// Hiding the tab headers is queued at ApplicationIdle, so it runs after the tab control's
        /// template has been built.
        /// </summary>
        private void WindowObjectiveSettings_OnLoaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(HideTabHeaders), System.Windows.Threading.DispatcherPriority.ApplicationIdle);

            if (DataContext == null)
            {
                return;
            }

            if (!(DataContext is WindowObjectiveSettingsViewModel))
            {
                return;
            }

            var viewModel = (WindowObjectiveSettingsViewModel) DataContext;
            if (GridViewObjectiveCriteria.Items != null)
            {
                if (GridViewObjectiveCriteria.Items.Count > 0)
                {
                    // The first criterion is selected and made current. The group title is built
                    // as prefix + criterion name + suffix from application resources.
                    GridViewObjectiveCriteria.SelectedItem = GridViewObjectiveCriteria.Items[0];
                    // The grid's items are assumed to be ObjectiveCriterionSetting instances. Any
                    // other type throws here.
                    var criterionSetting = (ObjectiveCriterionSetting) GridViewObjectiveCriteria.Items[0];
                    viewModel.CurrentCriterion = criterionSetting.Name;

                    var fuzzySettingMaxMinGroupTitle = Application.Current.Resources[Const.ResKeyUiTextFuzzySettingMaxMinGroupTitle].ToString();
                    var fuzzySettingMaxMinGroupTitleSuffix = Application.Current.Resources[Const.ResKeyUiTextObjectiveFuzzySettingMaxMinGroupTitleSuffix].ToString();
                    viewModel.FuzzySettingMaxMinGroupTitle = fuzzySettingMaxMinGroupTitle + viewModel.CurrentCriterion +
                                                             fuzzySettingMaxMinGroupTitleSuffix;
                }
            }

            // RefreshSettingsUi pushes the settings into the sliders, which raises
            // SelectionChanged. The loading flag is cleared only after it, so those events don't
            // write back.
            viewModel.Sliders = _sliders;
            viewModel.RefreshSettingsUi(_objectiveCriterionSettings, true);
            _isValueChangeWhenLoading = false;
        }

        /// <summary>
        /// Each of the four image handlers sets its own transform flag true and the other three
        /// false. Clicking the images therefore behaves like a radio group.
        /// </summary>
        private void ZeroOneTransImg_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!(DataContext is WindowObjectiveSettingsViewModel))
            {
                return;
            }

            var viewModel = (WindowObjectiveSettingsViewModel) DataContext;
            viewModel.IsZeroOneTrans = true;
            viewModel.IsLinearTrans = false;
            viewModel.IsBestRangeTrans = false;
            viewModel.IsFormulaTrans = false;
        }

        private void LinearTransImg_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!(DataContext is WindowObjectiveSettingsViewModel))
            {
                return;
            }

            var viewModel = (WindowObjectiveSettingsViewModel) DataContext;
            viewModel.IsZeroOneTrans = false;
            viewModel.IsLinearTrans = true;
            viewModel.IsBestRangeTrans = false;
            viewModel.IsFormulaTrans = false;
        }

        private void BestRangeTransImg_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!(DataContext is WindowObjectiveSettingsViewModel))
            {
                return;
            }

            var viewModel = (WindowObjectiveSettingsViewModel) DataContext;
            viewModel.IsZeroOneTrans = false;
            viewModel.IsLinearTrans = false;
            viewModel.IsBestRangeTrans = true;
            viewModel.IsFormulaTrans = false;
        }

        private void FormulaTransImg_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!(DataContext is WindowObjectiveSettingsViewModel))
            {
                return;
            }

            var viewModel = (WindowObjectiveSettingsViewModel) DataContext;
            viewModel.IsZeroOneTrans = false;
            viewModel.IsLinearTrans = false;
            viewModel.IsBestRangeTrans = false;
            viewModel.IsFormulaTrans = true;
        }

        /// <summary>
        /// Opens the PDF help for objective fuzzy sets. It passes the help file path resource, the
        /// document path and the page to jump to.
        /// </summary>
        private void HelpButton_OnClick(object sender, RoutedEventArgs e)
        {
            var helpFilePath = Application.Current.Resources[Const.ResKeyHelpFilePath].ToString();
            PdfHelpWndHelper.ShowHelpWnd(this,  helpFilePath, Const.DocumentsFolderPath + Urls.HelpFilenameOfFceObjectiveStdFuzzySet,Urls.HelpPageOfFceObjectiveStdFuzzySet);
        }

        /// <summary>
        /// Without a view model, the user is asked whether to close without saving. Yes nulls the
        /// settings and closes with DialogResult false. No leaves the dialog open.
        /// </summary>
        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is WindowObjectiveSettingsViewModel))
            {
                string confirmTitle = Application.Current.Resources[Const.ResKeyMessageBoxTextTitle].ToString();
                string confirmText = Application.Current.Resources[Const.ResKeyUiTextConfirmCritriaSettingChange].ToString();
                string confirmQuestion = Application.Current.Resources[Const.ResKeyUiTextConfirmCloseWithoutSaving].ToString();
                string confirmMsg = confirmText + Const.MessageLineBreak + confirmQuestion;
                MessageBoxResult result = MessageBox.Show(this, confirmMsg, confirmTitle,
                    MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result != MessageBoxResult.Yes)
                {
                    return;
                }
                _objectiveCriterionSettings = null;
                this.Close();
                return;
            }

            var viewModel = (WindowObjectiveSettingsViewModel) DataContext;
            string checkText;
            // The trimmed custom formula must pass FormulaStringCheck before anything is stored. A
            // failure falls through to the error message and the dialog stays open.
            if (FormulaHelper.FormulaStringCheck(viewModel.CustomFormulaText.Trim(), out checkText))
            {
                List<ObjectiveCriterionSetting> objectiveSettings = new List<ObjectiveCriterionSetting>();
                // Each setting is cloned, so the caller receives copies detached from the view
                // model's objects.
                foreach (ObjectiveCriterionSetting item in viewModel.ObjectiveCriterionSettings)
                {
                    objectiveSettings.Add((ObjectiveCriterionSetting) item.Clone());
                }

                _objectiveCriterionSettings = objectiveSettings;
                _isOkButtonClicked = true;
                this.Close();
                return;
            }

            string errTitle = Application.Current.Resources[Const.ResKeyMessageBoxTextTitle].ToString();
            string errText = Application.Current.Resources[Const.ResKeyUiTextFormulaCheckFailed].ToString();
            string errReason = Application.Current.Resources[Const.ResKeyUiTextFormulaCheckFailedReason].ToString();
            string errHint = Application.Current.Resources[Const.ResKeyUiTextFormulaCheckFailedHint].ToString();
            // The error message is the check-failed text and reason, then a line break, then the
            // hint.
            string errMsg = errText + errReason + Const.MessageLineBreak + errHint;
            MessageBox.Show(this, errMsg, errTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Closing without OK leaves _isOkButtonClicked false, so DialogResult becomes false.
        /// </summary>
        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clearing DataContext first detaches the view model before the window closes. Setting
        /// DialogResult requires the window to have been opened with ShowDialog.
        /// </summary>
        private void WindowObjectiveSettings_OnClosing(object sender, CancelEventArgs e)
        {
            DataContext = null;
            this.DialogResult = _isOkButtonClicked;
        }

        #endregion Event Handlers

        /// <summary>
        /// Finds the PART_Headers element inside the root of TabControlMain's template and
        /// collapses it, so only the tab content shows. Any exception, such as when the template
        /// has no visual child yet, is dropped and the headers stay visible.
        /// </summary>
        private void HideTabHeaders()
        {
            try
            {
                FrameworkElement tabRoot = VisualTreeHelper.GetChild(TabControlMain, 0) as FrameworkElement;
                if (tabRoot != null)
                {
                    UIElement headers = tabRoot.FindName("PART_Headers") as UIElement;
                    if (headers != null)
                    {
                        headers.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Methods
    }
}
