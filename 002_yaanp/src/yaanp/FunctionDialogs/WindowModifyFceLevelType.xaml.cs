/*
 * A WPF dialog for editing a list of level sets, each an AFceLevel with a name and a list of
 * FceLevel entries, loaded from and saved back to FceLvlsTypeHelper under the _withYaanp flag. The
 * constructor sorts the sets by Index and places them in the view model's observable collection.
 * Choosing a set in the list box makes it _currentLevels and shows its name in TextBoxName and its
 * levels in GridViewModifyLevels. Every edit sets viewModel.Dirty. Saving first checks that names
 * are non-empty and free of backslash, slash and asterisk. The Close button and the Closing event
 * both offer to save while Dirty is set; the Close button clears Dirty first, so Closing does not
 * ask a second time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Helper;
using yaanp.UiUtilities;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaction logic for WindowModifyFceLevelType.xaml
    /// </summary>
    public partial class WindowModifyFceLevelType
    {
        /// <summary>
        /// Picks which settings the helper loads and saves; the constructor overwrites the initial
        /// value, and it reaches GetFceLevelSettings and all three SaveFceLevelSettings calls
        /// unchanged.
        /// </summary>
        private bool _withYaanp = true;
        /// <summary>
        /// The set currently shown in the name box and the grid; it is assigned only by the
        /// selection handler, so it stays null until a set is first selected.
        /// </summary>
        private AFceLevel _currentLevels;
        /// <summary>
        /// True only while the selection handler writes a set's name into TextBoxName, so the
        /// TextChanged handler that this assignment triggers does not mark the view model dirty.
        /// </summary>
        private bool _ignoreTextFill;

        public WindowModifyFceLevelType(bool withYaanp)
        {
            InitializeComponent();

            _withYaanp = withYaanp;
            WindowModifyFceLevelTypeViewModel viewModel = new WindowModifyFceLevelTypeViewModel();

            List<AFceLevel> settings = FceLvlsTypeHelper.GetFceLevelSettings(_withYaanp);

            // Ascending Index order fixes the order of the list box and also the order in which
            // the save checks visit the sets.
            settings.Sort((x, y) => x.Index.CompareTo(y.Index));

            viewModel.FceLevels = new System.Collections.ObjectModel.ObservableCollection<AFceLevel>(settings);
            // Loading is not an edit, so the dialog starts clean and closing without changes asks
            // nothing.
            viewModel.Dirty = false;

            // DataContext is assigned last; every handler casts it back and returns, or simply
            // closes, when the cast fails.
            DataContext = viewModel;
        }

        private void WindowModifyFceLevelType_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ListBoxFceLevelTypes.Items == null)
            {
                return;
            }

            // Selecting index 0 raises SelectionChanged, which fills the name box and the grid for
            // the first set.
            if (this.ListBoxFceLevelTypes.Items.Count > 0)
            {
                this.ListBoxFceLevelTypes.SelectedIndex = 0;
            }
        }

        private void ToolbarAddLevel_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext as WindowModifyFceLevelTypeViewModel == null)
                return;
            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;

            // The new set takes one more than the largest Index; for existing Indexes 1, 2 and 5
            // it gets 6, and in an empty list it gets 1 because the search starts at 0.
            int currentMaxIndex = 0;
            foreach (AFceLevel item in viewModel.FceLevels)
            {
                if (item.Index > currentMaxIndex)
                {
                    currentMaxIndex = item.Index;
                }
            }

            string newLevelsName = (Application.Current.Resources["NewString"]).ToString();
            List<FceLevel> newLevels = new List<FceLevel>();
            // The new set starts with one level, built with the resource name and 0, so it already
            // meets the rule that a set keeps at least one level.
            FceLevel zeroLevel = new FceLevel((Application.Current.Resources["NewZeroFceLevelName"]).ToString(), 0);
            newLevels.Add(zeroLevel);
            AFceLevel newLevelType = new AFceLevel(currentMaxIndex + 1, newLevelsName, newLevels);

            viewModel.FceLevels.Add(newLevelType);
            viewModel.Dirty = true;
            // Selecting the new set raises SelectionChanged, which loads it into the name box and
            // the grid for editing.
            this.ListBoxFceLevelTypes.SelectedItem = newLevelType;
        }

        private void ToolbarRemoveLevel_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext as WindowModifyFceLevelTypeViewModel == null)
            {
                return;
            }

            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;

            string caption = (Application.Current.Resources["ErrorCaption"]).ToString();

            // Not allowed to delete all set of membership functions.
            if (this.ListBoxFceLevelTypes.Items.Count <= 1)
            {
                // The guard counts list-box items, so at least one set always remains; with
                // exactly one set shown, removal is refused.
                string message = (Application.Current.Resources["NotAllowedToRemoveCptSetMsg"]).ToString();
                MessageBox.Show(this, message, caption, MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            // With nothing selected, nothing is removed and Dirty stays as it was.
            if (!(ListBoxFceLevelTypes.SelectedItem is AFceLevel selectedItem))
            {
                return;
            }

            viewModel.FceLevels.Remove(selectedItem);
            viewModel.Dirty = true;

            if (ListBoxFceLevelTypes.Items == null)
            {
                return;
            }

            if (this.ListBoxFceLevelTypes.Items.Count < 1)
            {
                return;
            }

            // At least two sets existed before the removal, so one remains and the first is
            // selected to refill the editor.
            this.ListBoxFceLevelTypes.SelectedItem = this.ListBoxFceLevelTypes.Items[0];
        }

        private void ToolbarSave_OnClick(object sender, RoutedEventArgs e)
        {
            // The caption is read before the view model check because the failure message there
            // uses it.
            string caption = (Application.Current.Resources["ErrorCaption"]).ToString();

            if (DataContext as WindowModifyFceLevelTypeViewModel == null)
            {
                string message = (Application.Current.Resources["NoNameAssignementOfSetMsg"]).ToString();
                MessageBox.Show(this, message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;

            // Check for empty names and illegal characters.
            foreach (AFceLevel levelSet in viewModel.FceLevels)
            {
                // The sets are checked in list order, and the first failure ends the save. An
                // empty or whitespace-only set name is checked first, then illegal characters in
                // the set name, then in any of its level names. Each failure selects the offending
                // set and focuses the name box.
                if (levelSet.LevelsName.Trim().Length <= 0)
                {
                    string message = (Application.Current.Resources["NoNameAssignmentMsg"]).ToString();
                    string captionError = (Application.Current.Resources["InformationCaption"]).ToString();

                    MessageBox.Show(this, message, captionError, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    this.ListBoxFceLevelTypes.SelectedItem = levelSet;

                    this.TextBoxName.Focus();

                    return;
                }

                string levelName;
                string errorMessage;

                if (levelSet.LevelsName.Contains("\\") || levelSet.LevelsName.Contains("/") || levelSet.LevelsName.Contains("*"))
                {
                    levelName = (Application.Current.Resources["ErrorCaption"]).ToString();
                    errorMessage = (Application.Current.Resources["IllegalCharactersMsg"]).ToString();

                    MessageBox.Show(this, errorMessage, levelName, MessageBoxButton.OK, MessageBoxImage.Error);

                    this.ListBoxFceLevelTypes.SelectedItem = levelSet;
                    this.TextBoxName.Focus();

                    return;
                }

                foreach (FceLevel levelDefinition in levelSet.FceLevels)
                {
                    if (!levelDefinition.Name.Contains("\\") && !levelDefinition.Name.Contains("/") && !levelDefinition.Name.Contains("*"))
                    {
                        continue;
                    }

                    levelName = (Application.Current.Resources["ErrorCaption"]).ToString();
                    errorMessage = (Application.Current.Resources["IllegalCharactersMsg"]).ToString();

                    MessageBox.Show(this, errorMessage, levelName, MessageBoxButton.OK, MessageBoxImage.Hand);

                    this.ListBoxFceLevelTypes.SelectedItem = levelSet;
                    // Focus goes to the name box even though the offending text is a level name in
                    // the grid.
                    this.TextBoxName.Focus();

                    return;
                }
            }

            try
            {
                // The helper receives a new list holding the same set objects in their current
                // order.
                FceLvlsTypeHelper.SaveFceLevelSettings(new List<AFceLevel>(viewModel.FceLevels), _withYaanp);
                // Dirty is cleared only after a save succeeds; when the helper throws, it stays
                // set, so closing still offers to save.
                viewModel.Dirty = false;

                string message = (Application.Current.Resources["SettingsSavedMsg"]).ToString();

                string text = (Application.Current.Resources["InformationCaption"]).ToString();

                UiUtilities.UiUtilities.ShowDesktopAlert(text, message);
            }
            catch (Exception exception)
            {
                // The error text is two resource strings followed by the exception message, each
                // on its own line.
                string exceptionMessage = string.Concat(
                    (Application.Current.Resources["ErrorOccurredWhileSavingFceLevelMsg1"]).ToString(),
                    Environment.NewLine,
                    (Application.Current.Resources["ErrorOccurredWhileSavingFceLevelMsg2"]).ToString(),
                    Environment.NewLine,
                    exception.Message);

                string captionErr = (Application.Current.Resources["ErrorCaption"]).ToString();

                MessageBox.Show(this, exceptionMessage, captionErr, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void ToolbarClose_OnClick(object sender, RoutedEventArgs e)
        {
            // Without the view model there is nothing to save, so the dialog closes with
            // DialogResult false.
            if ((this.DataContext as WindowModifyFceLevelTypeViewModel) == null)
            {
                DialogResult = false;
                this.Close();
                return;
            }

            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;
            string message;

            if (viewModel.Dirty)
            {
                string caption = (Application.Current.Resources["ErrorCaption"]).ToString();
                MessageBoxResult result = MessageBox.Show(this, (Application.Current.Resources["SaveChangesMsg"]).ToString(), 
                    caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                // Cancel leaves the window open with all edits kept.
                if (result == MessageBoxResult.Cancel)
                    return;

                if (result == MessageBoxResult.Yes)
                {
                    // The same checks as the Save button: an empty trimmed set name, or a
                    // backslash, slash or asterisk in the set name or in any level name. A failure
                    // selects that set and keeps the window open.
                    foreach (AFceLevel levelSet in viewModel.FceLevels)
                    {
                        if (levelSet.LevelsName.Trim().Length <= 0)
                        {
                            message = (Application.Current.Resources["NoNameAssignmentMsg"]).ToString();
                            string captionNoName = (Application.Current.Resources["InformationCaption"]).ToString();
                            MessageBox.Show(this, message, captionNoName, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            this.ListBoxFceLevelTypes.SelectedItem = levelSet;
                            this.TextBoxName.Focus();
                            return;
                        }

                        if (levelSet.LevelsName.Contains("\\") || levelSet.LevelsName.Contains("/") || levelSet.LevelsName.Contains("*") ||
                            levelSet.FceLevels.Any(l => l.Name.Contains("\\") || l.Name.Contains("/") || l.Name.Contains("*")))
                        {
                            MessageBox.Show(this, (Application.Current.Resources["IllegalCharactersMsg"]).ToString(),
                                (Application.Current.Resources["ErrorCaption"]).ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                            this.ListBoxFceLevelTypes.SelectedItem = levelSet;
                            this.TextBoxName.Focus();
                            return;
                        }
                    }

                    try
                    {
                        FceLvlsTypeHelper.SaveFceLevelSettings(new List<AFceLevel>(viewModel.FceLevels), _withYaanp);
                        // Dirty is cleared before Close so that the Closing handler sees a clean
                        // state and does not ask again.
                        viewModel.Dirty = false;
                        message = (Application.Current.Resources["SettingsSavedMsg"]).ToString();

                        string text = (Application.Current.Resources["InformationCaption"]).ToString();

                        UiUtilities.UiUtilities.ShowDesktopAlert(text, message);
                        DialogResult = true;
                        this.Close();
                    }
                    catch (Exception exception)
                    {
                        string exceptionMessage = string.Concat(
                            (Application.Current.Resources["ErrorOccurredWhileSavingFceLevelMsg1"]).ToString(),
                            Environment.NewLine,
                            (Application.Current.Resources["ErrorOccurredWhileSavingFceLevelMsg2"]).ToString(),
                            Environment.NewLine,
                            exception.Message);

                        string captionErr = (Application.Current.Resources["ErrorCaption"]).ToString();
                        // When the save fails, the window stays open and Dirty stays set.
                        MessageBox.Show(this, exceptionMessage, captionErr, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else if (result == MessageBoxResult.No)
                {
                    // When the user declines to save, Dirty is cleared first, so Closing does not
                    // ask the save question again.
                    viewModel.Dirty = false;
                    DialogResult = true;
                    this.Close();
                }
                else
                {
                    // Covers any result other than Yes, No or Cancel.
                    DialogResult = false;
                    this.Close();
                }
            }
            else
            {
                // Nothing changed, so the dialog closes with DialogResult true and no prompt.
                DialogResult = true;
                this.Close();
            }
        }

        private void ToolbarHelp_OnClick(object sender, RoutedEventArgs e)
        {
            string caption = (Application.Current.Resources["HelpCaption"]).ToString();
            // string.Concat adds no separator, so Const.DocumentsFolderPath must already end with
            // one for the file name to join correctly.
            string url = string.Concat(Const.DocumentsFolderPath, Urls.HelpFilenameOfFceLevelTypeEdit);

            PdfHelpWndHelper.ShowHelpWnd(this, caption, url, Urls.HelpPageOfFceLevelTypeEdit);
        }

        private void ModifyToolbarAddLevel_OnClick(object sender, RoutedEventArgs e)
        {
            // Until a set has been selected there is no level list to add to.
            if (_currentLevels == null)
            {
                return;
            }

            string newLevelName = (Application.Current.Resources["NewString"]).ToString();
            // The level is added to the same collection that the selection handler gave the grid
            // as its ItemsSource.
            _currentLevels.FceLevels.Add(new FceLevel(newLevelName));

            if (DataContext as WindowModifyFceLevelTypeViewModel == null)
            {
                return;
            }

            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;

            viewModel.Dirty = true;
        }

        private void ModifyToolbarRemoveLevel_OnClick(object sender, RoutedEventArgs e)
        {
            // Not allowed to delete all set of membership functions.
            if (GridViewModifyLevels.Items.Count <= 1)
            {
                string captiontErr = (Application.Current.Resources["ErrorCaption"]).ToString();
                string messageNotAllowed = (Application.Current.Resources["NotAllowedToRemoveMembershipFceMsg"]).ToString();
                MessageBox.Show(this, messageNotAllowed, captiontErr, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // With no grid row selected, nothing changes.
            if (!(GridViewModifyLevels.SelectedItem is FceLevel selectedLevel))
            {
                return;
            }

            _currentLevels.FceLevels.Remove(selectedLevel);

            if (DataContext as WindowModifyFceLevelTypeViewModel == null)
            {
                return;
            }

            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;

            viewModel.Dirty = true;
        }

        private void ListBoxFceLevelTypes_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a change that adds exactly one AFceLevel is handled; deselection and multi-item
            // changes leave the editor as it is.
            if (e.AddedItems == null || e.AddedItems.Count != 1 ||
                e.AddedItems[0] as AFceLevel == null)
            {
                return;
            }

            AFceLevel item = (AFceLevel)e.AddedItems[0];
            // Reselecting the set already shown changes nothing. The TextChanged handler relies on
            // this when it restores the selection after rebuilding the collection, so the text box
            // is not rewritten while the user types.
            if (ReferenceEquals(item, _currentLevels))
            {
                return;
            }

            _currentLevels = item;
            // The flag brackets the assignment because setting Text raises TextChanged
            // synchronously; loading a set's name must not count as an edit.
            this._ignoreTextFill = true;
            TextBoxName.Text = item.LevelsName;
            this._ignoreTextFill = false;
            // The grid edits the set's own level collection, so grid changes and the level toolbar
            // act on _currentLevels directly.
            GridViewModifyLevels.ItemsSource = item.FceLevels;
        }

        private void TextBoxName_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // The stored name is the trimmed text; typing "Low " stores "Low" while the box still
            // shows the trailing space.
            _currentLevels.LevelsName = TextBoxName.Text.Trim();

            if (DataContext as WindowModifyFceLevelTypeViewModel == null)
            {
                return;
            }

            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;
            AFceLevel selected = ListBoxFceLevelTypes.SelectedItem as AFceLevel;
            // FceLevels is rebuilt as a new collection holding the same objects in the same order,
            // and then the selection captured just before the swap is restored. When that
            // selection is _currentLevels, the selection handler returns early.
            List<AFceLevel> current = new List<AFceLevel>(viewModel.FceLevels);
            viewModel.FceLevels = new System.Collections.ObjectModel.ObservableCollection<AFceLevel>(current);
            ListBoxFceLevelTypes.SelectedItem = selected;
            // A name written by the selection handler arrives with the flag set, so it is not
            // counted as a change.
            if (this._ignoreTextFill)
            {
                return;
            }

            viewModel.Dirty = true;
        }

        private void GridViewModifyLevels_OnCellEditEnded(object sender, Telerik.Windows.Controls.GridViewCellEditEndedEventArgs e)
        {
            if (DataContext as WindowModifyFceLevelTypeViewModel == null)
            {
                return;
            }

            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;

            // Every ended cell edit marks the dialog dirty, even when the value is unchanged.
            viewModel.Dirty = true;
        }

        private void ToolbarDefault_OnClick(object sender, RoutedEventArgs e)
        {
            if (DataContext as WindowModifyFceLevelTypeViewModel == null)
            {
                return;
            }

            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;

            string confirmationCaption = (Application.Current.Resources["ConfirmationCaption"]).ToString();

            string message = (Application.Current.Resources["LoadingDefaultSettingMsg"]).ToString();

            // Only an explicit Yes replaces the current sets; any other answer keeps them.
            if (MessageBox.Show(this, message, confirmationCaption, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            List<AFceLevel> defaultSettings = FceLvlsTypeHelper.GetDefaultFceLevelSettings();
            defaultSettings.Sort((x, y) => x.Index.CompareTo(y.Index));
            // The defaults replace every set in the dialog, sorted by Index as at load, and are
            // marked dirty; nothing is written until a save.
            viewModel.FceLevels = new System.Collections.ObjectModel.ObservableCollection<AFceLevel>(defaultSettings);
            viewModel.Dirty = true;

            // Select first item.
            if (ListBoxFceLevelTypes.Items == null)
            {
                return;
            }

            if (this.ListBoxFceLevelTypes.Items.Count < 1)
            {
                return;
            }

            // Selecting the first default set raises SelectionChanged, which refills the name box
            // and the grid.
            this.ListBoxFceLevelTypes.SelectedItem = this.ListBoxFceLevelTypes.Items[0];
        }

        private void TextBoxName_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches one or more asterisks, backslashes or slashes, so any typed
            // composition containing one of them is rejected entirely.
            Regex notAllowed = new Regex(@"[\*\\\/]+");
            // Setting Handled cancels the typed input. Pasted text does not raise this event in
            // WPF, so the save-time character checks still apply.
            e.Handled = notAllowed.IsMatch(e.Text);
        }

        private void WindowModifyFceLevelType_OnClosing(object sender, CancelEventArgs e)
        {
            // Runs on every close, including the Close() calls made by the Close button; those
            // paths have already cleared Dirty or found it clear, so they reach the final branch.
            if (DataContext as WindowModifyFceLevelTypeViewModel == null)
            {
                DialogResult = true;
                return;
            }

            WindowModifyFceLevelTypeViewModel viewModel = (WindowModifyFceLevelTypeViewModel)DataContext;

            if (viewModel.Dirty)
            {
                string confirmationCaption = (Application.Current.Resources["ErrorCaption"]).ToString();
                string message = (Application.Current.Resources["SaveChangesMsg"]).ToString();
                MessageBoxResult result = MessageBox.Show(this, message, confirmationCaption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                if (result == MessageBoxResult.Cancel)
                {
                    // Setting Cancel keeps the window open with all edits kept.
                    e.Cancel = true;
                    return;
                }

                if (result == MessageBoxResult.Yes)
                {
                    // Same validation as Save; each failure sets e.Cancel so the user can correct
                    // the named set before closing again.
                    foreach (AFceLevel levelSet in viewModel.FceLevels)
                    {
                        if (levelSet.LevelsName.Trim().Length <= 0)
                        {
                            string captionChanges = (Application.Current.Resources["InformationCaption"]).ToString();
                            string messageToChaneges = (Application.Current.Resources["NoNameAssignmentMsg"]).ToString();
                            MessageBox.Show(this, messageToChaneges, captionChanges, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            this.ListBoxFceLevelTypes.SelectedItem = levelSet;
                            this.TextBoxName.Focus();
                            e.Cancel = true;
                            return;
                        }

                        if (levelSet.LevelsName.Contains("\\") || levelSet.LevelsName.Contains("/") || levelSet.LevelsName.Contains("*") ||
                            levelSet.FceLevels.Any(l => l.Name.Contains("\\") || l.Name.Contains("/") || l.Name.Contains("*")))
                        {
                            MessageBox.Show(this, (Application.Current.Resources["IllegalCharactersMsg"]).ToString(),
                                (Application.Current.Resources["ErrorCaption"]).ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                            this.ListBoxFceLevelTypes.SelectedItem = levelSet;
                            this.TextBoxName.Focus();
                            e.Cancel = true;
                            return;
                        }
                    }

                    try
                    {
                        FceLvlsTypeHelper.SaveFceLevelSettings(new List<AFceLevel>(viewModel.FceLevels), _withYaanp);
                        // After a successful save the close goes ahead with DialogResult true.
                        viewModel.Dirty = false;
                        string message2 = (Application.Current.Resources["SettingsSavedMsg"]).ToString();

                        string text = (Application.Current.Resources["InformationCaption"]).ToString();

                        UiUtilities.UiUtilities.ShowDesktopAlert(text, message2);
                        DialogResult = true;
                    }
                    catch (Exception exception)
                    {
                        string exceptionMessage = string.Concat(
                            (Application.Current.Resources["ErrorOccurredWhileSavingFceLevelMsg1"]).ToString(),
                            Environment.NewLine,
                            (Application.Current.Resources["ErrorOccurredWhileSavingFceLevelMsg2"]).ToString(),
                            Environment.NewLine,
                            exception.Message);

                        string captionErr = (Application.Current.Resources["ErrorCaption"]).ToString();
                        MessageBox.Show(this, exceptionMessage, captionErr, MessageBoxButton.OK, MessageBoxImage.Hand);
                        // The close is cancelled, so the unsaved edits stay in the window and
                        // Dirty remains set.
                        e.Cancel = true;
                    }
                }
                else if (result == MessageBoxResult.No)
                {
                    // Declining to save here discards the edits and closes with DialogResult true,
                    // the same as the Close button's No branch.
                    DialogResult = true;
                }
                else
                {
                    DialogResult = false;
                }
            }
            else
            {
                // Nothing is unsaved, so the close proceeds with DialogResult true.
                DialogResult = true;
            }
        }
    }
}
