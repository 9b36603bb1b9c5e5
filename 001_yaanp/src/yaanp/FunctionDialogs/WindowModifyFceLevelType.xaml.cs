/*
 * A WPF dialog for editing a list of level groups, each with a name and its own list of level
 * entries. The stored groups come from FceLvlsTypeHelper, sorted by Index, and go into the view
 * model. The group selected in the list box is held in _currentLevels: its name fills TextBoxName
 * and its entry list becomes the grid's source, and the name-edit and entry add/remove handlers
 * act on it. Every user edit sets the view model's Dirty flag. Saving from the toolbar, from the
 * close button or while the window closes runs the same checks, copies the list to
 * SaveFceLevelSettings and clears Dirty. The checks are that group names are not blank and that no
 * group or entry name contains '#', '%' or ';'.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Helper;
using yaanp.UiUtilities;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaktionslogik für WindowModifyFceLevelType.xaml
    /// </summary>
    public partial class WindowModifyFceLevelType
    {
        /// <summary>
        /// Group currently shown for editing; only the selection handler assigns it, so it stays
        /// null until a first selection happens.
        /// </summary>
        private AFceLevel _currentLevels;
        /// <summary>
        /// True only while the selection handler copies a group's name into TextBoxName, so the
        /// TextChanged raised by that copy does not mark the dialog dirty.
        /// </summary>
        private bool _ignoreTextFill;

        /// <summary>
        /// Loads the stored groups, orders them by Index ascending and wraps them in an
        /// ObservableCollection, so later adds and removes reach the list box; Dirty starts false
        /// because loading is not a user change.
        /// </summary>
        public WindowModifyFceLevelType()
        {
            var viewModel = new WindowModifyFceLevelTypeViewModel();
            List<AFceLevel> list;
            list = FceLvlsTypeHelper.GetFceLevelSettings();
            list.Sort((x,y) => x.Index.CompareTo(y.Index));
            viewModel.FceLevels = new ObservableCollection<AFceLevel>(list);

            viewModel.Dirty = false;
            this.InitializeComponent();
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Selecting the first group runs the selection handler, which fills the name box and the
        /// grid; with no groups nothing is selected and _currentLevels stays null.
        /// </summary>
        private void WindowModifyFceLevelType_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ListBoxFceLevelTypes.Items != null && ListBoxFceLevelTypes.Items.Count > 0)
            {
                ListBoxFceLevelTypes.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The new group's Index is one above the largest existing Index, with a floor of 0: for
        /// indexes 1, 2 and 5 it gets 6, and for an empty list it gets 1.
        /// </summary>
        private void ToolbarAddLevel_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowModifyFceLevelTypeViewModel)
            {
                var viewModel = (WindowModifyFceLevelTypeViewModel) this.DataContext;
                var index = 0;
                foreach (var existingLevel in viewModel.FceLevels)
                {
                    if (existingLevel.Index > index)
                    {
                        index = existingLevel.Index;
                    }
                }

                // The toolbar tool-tip text is reused as the new group's initial name.
                var name = Application.Current.Resources["WindowModifyFceLevelTypeToolbarAddLevelToolTip"].ToString();

                // A new group starts with exactly one entry, created with 0 as its second
                // argument, so the entry-removal rule (at least one entry) already holds.
                var newLevels = new List<FceLevel>();
                var firstLevel = new FceLevel(Application.Current.Resources["WindowModifyFceLevelTypeFceLevelName"].ToString(), 0);
                newLevels.Add(firstLevel);

                var fceLevel = new AFceLevel(index + 1, name, newLevels);
                viewModel.FceLevels.Add(fceLevel);
                viewModel.Dirty = true;
                // Selecting the new group routes it through the selection handler, so the name box
                // and grid switch to it.
                this.ListBoxFceLevelTypes.SelectedItem = fceLevel;
            }
        }

        private void ToolbarRemoveLevel_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowModifyFceLevelTypeViewModel)
            {
                var viewModel = (WindowModifyFceLevelTypeViewModel)this.DataContext;

                // With only one group left, removal is refused with an error, so this button can
                // never empty the list.
                if (this.ListBoxFceLevelTypes.Items.Count > 1)
                {
                    var item = this.ListBoxFceLevelTypes.SelectedItem;
                    if (item is AFceLevel)
                    {
                        var level = (AFceLevel)item;
                        viewModel.FceLevels.Remove(level);
                        viewModel.Dirty = true;
                        // Two or more groups existed before the removal, so at least one remains,
                        // and selecting the first reloads the name box and grid through the
                        // selection handler.
                        if (ListBoxFceLevelTypes.Items != null && ListBoxFceLevelTypes.Items.Count >= 1)
                        {
                            ListBoxFceLevelTypes.SelectedItem = ListBoxFceLevelTypes.Items[0];
                        }
                    }
                }
                else
                {
                    var name = Application.Current.Resources["GeneralError"].ToString();
                    var reason =
                        Application.Current.Resources["WindowModifyFceLevelTypeToolbarRemoveLevelReason"].ToString();
                    MessageBox.Show(this, reason, name, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Validates the groups in list order and stops at the first failure: it selects that
        /// group, focuses the name box and returns without saving. Entry names are checked for
        /// forbidden characters but not for being blank.
        /// </summary>
        private void ToolbarSave_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowModifyFceLevelTypeViewModel)
            {
                var viewModel = (WindowModifyFceLevelTypeViewModel)this.DataContext;

                try
                {
                    foreach (var afceLevel in viewModel.FceLevels)
                    {
                        // The name is trimmed first, so a name of only spaces counts as empty.
                        if (afceLevel.LevelsName.Trim().Length <= 0)
                        {
                            var what = Application.Current.Resources["WindowModifyFceLevelTypeReasonNamesAreEmpty"].ToString();
                            var header = Application.Current.Resources["GeneralSettingsSavedHeader"].ToString();
                            MessageBox.Show(this, what, header, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            this.ListBoxFceLevelTypes.SelectedItem = afceLevel;
                            this.TextBoxName.Focus();
                            return;
                        }

                        // Typed input into TextBoxName is filtered for these characters, but names
                        // that do not pass through that filter, such as stored names or grid
                        // edits, are caught here.
                        if (afceLevel.LevelsName.Contains("#") || afceLevel.LevelsName.Contains("%") ||
                            afceLevel.LevelsName.Contains(";"))
                        {
                            var what = Application.Current.Resources["GeneralError"].ToString();
                            var header = Application.Current.Resources["WindowModifyFceLevelTypeReasonForbiddenChars"].ToString();
                            MessageBox.Show(this, header, what, MessageBoxButton.OK, MessageBoxImage.Hand);
                            this.ListBoxFceLevelTypes.SelectedItem = afceLevel;
                            this.TextBoxName.Focus();
                            return;
                        }

                        // An offending entry selects its group, but focus still goes to the
                        // group-name box rather than the grid.
                        foreach (var fceLevel in afceLevel.FceLevels)
                        {
                            if (fceLevel.Name.Contains("#") || fceLevel.Name.Contains("%") ||
                                fceLevel.Name.Contains(";"))
                            {
                                var what = Application.Current.Resources["GeneralError"].ToString();
                                var header = Application.Current.Resources["WindowModifyFceLevelTypeReasonForbiddenChars"].ToString();
                                MessageBox.Show(this, header, what, MessageBoxButton.OK, MessageBoxImage.Hand);
                                this.ListBoxFceLevelTypes.SelectedItem = afceLevel;
                                this.TextBoxName.Focus();
                                return;
                            }
                        }
                    }

                    // A fresh List copy of the collection is passed, and Dirty is cleared only
                    // after the save returns without throwing, so a failed save leaves the edits
                    // marked unsaved.
                    FceLvlsTypeHelper.SaveFceLevelSettings(new List<AFceLevel>(viewModel.FceLevels));

                    viewModel.Dirty = false;
                    
                    var titleSaveSucceeded = Application.Current.Resources["GeneralSettingsSavedHeader"].ToString();
                    var messageSaveSucceeded = Application.Current.Resources["GeneralSettingsSavedMessage"].ToString();
                    UiUtilities.UiUtilities.ShowDesktopAlert(titleSaveSucceeded, messageSaveSucceeded, 5000, null, MessageLevel.Information, true, true, null,
                        AlertScreenPosition.TopLeft);
                }
                catch (Exception exc)
                {
                    // Any exception thrown during validation or saving ends here; the shown text
                    // joins the resource messages with the exception's message, and Dirty stays
                    // unchanged.
                    var header = Application.Current.Resources["GeneralError"].ToString();
                    var what = Application.Current.Resources["WindowModifyFceLevelTypeSaveDb"].ToString();
                    var message = Application.Current.Resources["GeneralDbReason"] + "\n" + exc.Message;
                    MessageBox.Show(this, what + "\n" + message, header, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                // Without the expected view model there is nothing to save, so the save error is
                // shown.
                var name = Application.Current.Resources["GeneralError"].ToString();
                var reason = Application.Current.Resources["WindowModifyFceLevelTypeSaveDb"].ToString();
                MessageBox.Show(this, reason, name, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// A clean dialog closes at once with DialogResult true. A dirty one asks Yes/No/Cancel.
        /// Yes validates and saves and closes only on success. The Yes and No paths clear Dirty
        /// before Close, so the Closing handler that Close triggers takes its clean branch.
        /// </summary>
        private void ToolbarClose_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowModifyFceLevelTypeViewModel)
            {
                var viewModel = (WindowModifyFceLevelTypeViewModel)this.DataContext;

                MessageBoxResult result;
                if (viewModel.Dirty)
                {
                    var header = Application.Current.Resources["GeneralError"].ToString();
                    var what = Application.Current.Resources["WindowModifyFceLevelTypeSaveOnClosing"].ToString();
                    result = MessageBox.Show(this, what, header, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                }
                else
                {
                    this.DialogResult = true;
                    this.Close();
                    return;
                }

                if (result == MessageBoxResult.Yes)
                {
                    // Used only as the caption of the save-failure message.
                    var name = Application.Current.Resources["GeneralError"].ToString();
                    try
                    {
                        foreach (var afceLevel in viewModel.FceLevels)
                        {
                            if (afceLevel.LevelsName.Trim().Length <= 0)
                            {
                                var what = Application.Current.Resources["WindowModifyFceLevelTypeReasonNamesAreEmpty"].ToString();
                                var header = Application.Current.Resources["GeneralSettingsSavedHeader"].ToString();
                                MessageBox.Show(this, what, header, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                this.ListBoxFceLevelTypes.SelectedItem = afceLevel;
                                this.TextBoxName.Focus();
                                return;
                            }

                            // Any() folds the entry-name check into the group-name condition, so
                            // both report the same message and select the same group.
                            if (afceLevel.LevelsName.Contains("#") || afceLevel.LevelsName.Contains("%") ||
                                afceLevel.LevelsName.Contains(";") ||
                                afceLevel.FceLevels.Any(l => l.Name.Contains("#") || l.Name.Contains("%") || l.Name.Contains(";")))
                            {
                                var what = Application.Current.Resources["GeneralError"].ToString();
                                var header = Application.Current.Resources["WindowModifyFceLevelTypeReasonForbiddenChars"].ToString();
                                MessageBox.Show(this, header, what, MessageBoxButton.OK, MessageBoxImage.Hand);
                                this.ListBoxFceLevelTypes.SelectedItem = afceLevel;
                                this.TextBoxName.Focus();
                                return;
                            }
                        }

                        FceLvlsTypeHelper.SaveFceLevelSettings(new List<AFceLevel>(viewModel.FceLevels));

                        viewModel.Dirty = false;

                        var titleSaveSucceeded = Application.Current.Resources["GeneralSettingsSavedHeader"].ToString();
                        var messageSaveSucceeded = Application.Current.Resources["GeneralSettingsSavedMessage"].ToString();
                        UiUtilities.UiUtilities.ShowDesktopAlert(titleSaveSucceeded, messageSaveSucceeded, 5000, null, MessageLevel.Information, true, true, null,
                            AlertScreenPosition.TopLeft);
                        
                        // Dirty was cleared above, so the Closing handler raised by Close does not
                        // prompt a second time.
                        this.DialogResult = true;
                        this.Close();
                    }
                    catch (Exception exc)
                    {
                        var what = Application.Current.Resources["WindowModifyFceLevelTypeSaveDb"].ToString();
                        var header = Application.Current.Resources["GeneralDbReason"] + "\n" + exc.Message;
                        MessageBox.Show(this, what + "\n" + header, name, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else if (result == MessageBoxResult.No)
                {
                    // Dirty is cleared first, so the Closing handler does not ask again.
                    viewModel.Dirty = false;
                    this.DialogResult = true;
                    this.Close();
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    // Cancel leaves the window open with all edits and Dirty intact.
                    return;
                }
                else
                {
                    // Any other prompt result closes with DialogResult false.
                    this.DialogResult = false;
                    this.Close();
                }

            }
            else
            {
                // Without the expected view model there is no Dirty state to consult, so the
                // window just closes.
                this.DialogResult = false;
                this.Close();
            }
        }

        private void ToolbarHelp_OnClick(object sender, RoutedEventArgs e)
        {
            var title = Application.Current.Resources["Help"].ToString();
            
            // The help document path is the documents folder joined with this dialog's help file
            // name, and the page value picks where the viewer opens.
            PdfHelpWndHelper.ShowHelpWnd(this, title, Const.DocumentsFolderPath + Urls.HelpFilenameOfFceLevelTypeEdit, Urls.HelpPageOfFceLevelTypeEdit);
        }

        /// <summary>
        /// Appends a default-named entry to the selected group; until a group has been selected
        /// this does nothing. Unlike the group add, it uses the one-argument FceLevel constructor.
        /// </summary>
        private void ModifyToolbarAddLevel_OnClick(object sender, RoutedEventArgs e)
        {
            string name;

            if (_currentLevels != null)
            {
                name = Application.Current.Resources["WindowModifyFceLevelTypeFceLevelName"].ToString();
                _currentLevels.FceLevels.Add(new FceLevel(name));
                if (this.DataContext is WindowModifyFceLevelTypeViewModel)
                {
                    ((WindowModifyFceLevelTypeViewModel) this.DataContext).Dirty = true;
                }
            }
        }

        private void ModifyToolbarRemoveLevel_OnClick(object sender, RoutedEventArgs e)
        {
            // The grid's row count is checked, so the selected group always keeps at least one
            // entry; the same error text as for group removal is shown. Without a selected entry
            // nothing happens.
            if (this.GridViewModifyLevels.Items.Count > 1)
            {
                var item = this.GridViewModifyLevels.SelectedItem;
                if (item is FceLevel)
                {
                    var level = (FceLevel)item;
                    this._currentLevels.FceLevels.Remove(level);
                    if (this.DataContext is WindowModifyFceLevelTypeViewModel)
                    {
                        ((WindowModifyFceLevelTypeViewModel)this.DataContext).Dirty = true;
                    }
                }
            }
            else
            {
                var name = Application.Current.Resources["GeneralError"].ToString();
                var reason =
                    Application.Current.Resources["WindowModifyFceLevelTypeToolbarRemoveLevelReason"].ToString();
                MessageBox.Show(this, reason, name, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Reacts only when exactly one AFceLevel is newly selected; a pure deselection leaves
        /// _currentLevels on the previous group.
        /// </summary>
        private void ListBoxFceLevelTypes_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count == 1)
            {
                if (e.AddedItems[0] is AFceLevel)
                {
                    var first = (AFceLevel) e.AddedItems[0];
                    // TextBoxName_OnTextChanged restores the same selection after rebuilding the
                    // collection. Without this early return, that restore would overwrite the text
                    // box with the trimmed stored name while the user is typing and raise
                    // TextChanged again.
                    if (ReferenceEquals(first, this._currentLevels))
                    {
                        return;
                    }

                    // _currentLevels is assigned before the text is set, so the TextChanged raised
                    // by the next lines already writes into the new group.
                    this._currentLevels = first;
                    _ignoreTextFill = true;
                    this.TextBoxName.Text = first.LevelsName;
                    _ignoreTextFill = false;
                    // The grid is bound straight to the group's entry list, so grid edits, adds
                    // and removes change that group in place.
                    this.GridViewModifyLevels.ItemsSource = first.FceLevels;
                }
            }
        }

        private void TextBoxName_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Each keystroke writes the trimmed text into the group; for example "  Alpha " is
            // stored as "Alpha" while the box keeps the spaces.
            this._currentLevels.LevelsName = this.TextBoxName.Text.Trim();
            if (this.DataContext is WindowModifyFceLevelTypeViewModel)
            {
                var viewModel = (WindowModifyFceLevelTypeViewModel)this.DataContext;
                
                // The selection is captured before the collection is rebuilt from the same objects
                // and put back afterwards. Rebuilding makes the list box show the edited name, and
                // restoring the selection hits the same-reference return in the selection handler.
                var selected = this.ListBoxFceLevelTypes.SelectedItem as AFceLevel;
                var list = new List<AFceLevel>(viewModel.FceLevels);
                viewModel.FceLevels = new ObservableCollection<AFceLevel>(list);
                this.ListBoxFceLevelTypes.SelectedItem = selected;

                // Only user typing marks the dialog dirty; the programmatic fill from the
                // selection handler does not.
                if (_ignoreTextFill == false)
                {
                    viewModel.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Every finished cell edit marks the dialog dirty, even if the value is unchanged.
        /// </summary>
        private void GridViewModifyLevels_OnCellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            if (DataContext is WindowModifyFceLevelTypeViewModel)
            {
                ((WindowModifyFceLevelTypeViewModel) DataContext).Dirty = true;
            }
        }

        /// <summary>
        /// After a Yes confirmation, all groups are replaced by the sorted default settings.
        /// Nothing is saved yet: Dirty is set so that closing prompts, and the first group is
        /// selected to refresh the name box and grid.
        /// </summary>
        private void ToolbarDefault_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowModifyFceLevelTypeViewModel)
            {
                var viewModel = (WindowModifyFceLevelTypeViewModel)this.DataContext;
                var question = Application.Current.Resources["WindowModifyFceLevelTypeEditMsgBoxWhat"].ToString();
                var header = Application.Current.Resources["GeneralError"].ToString();
                var result = MessageBox.Show(this, question, header,
                    MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    List<AFceLevel> list;
                    list = FceLvlsTypeHelper.GetDefaultFceLevelSettings();
                    list.Sort((x, y) => x.Index.CompareTo(y.Index));
                    viewModel.FceLevels = new ObservableCollection<AFceLevel>(list);
                    if (DataContext is WindowModifyFceLevelTypeViewModel)
                    {
                        ((WindowModifyFceLevelTypeViewModel) DataContext).Dirty = true;
                    }

                    if (this.ListBoxFceLevelTypes.Items != null && this.ListBoxFceLevelTypes.Items.Count >= 1)
                    {
                        this.ListBoxFceLevelTypes.SelectedItem = this.ListBoxFceLevelTypes.Items[0];
                    }
                }
            }
        }

        /// <summary>
        /// Marks typed text as handled when it contains '#', '%' or ';', so those characters never
        /// reach the name box by typing. For example, "a" passes and "#" is dropped. The same three
        /// characters are rejected by the save checks.
        /// </summary>
        void TextBoxName_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex(@"[\#\%\;]");
            e.Handled = regex.IsMatch(e.Text);

        }

        /// <summary>
        /// Runs on every close, including the Close calls from the toolbar. A clean dialog sets
        /// DialogResult true and lets the close proceed. For a dirty one, Yes validates and saves
        /// and cancels the close on any failure, No closes without saving, and Cancel or any other
        /// result cancels the close.
        /// </summary>
        private void WindowModifyFceLevelType_OnClosing(object sender, CancelEventArgs e)
        {
            if (this.DataContext is WindowModifyFceLevelTypeViewModel)
            {
                var viewModel = (WindowModifyFceLevelTypeViewModel)this.DataContext;

                MessageBoxResult result;

                if (viewModel.Dirty)
                {
                    var header = Application.Current.Resources["GeneralError"].ToString();
                    var what = Application.Current.Resources["WindowModifyFceLevelTypeSaveOnClosing"].ToString();
                    result = MessageBox.Show(this, what, header, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                }
                else
                {
                    this.DialogResult = true;
                    return;
                }

                if (result == MessageBoxResult.Yes)
                {
                    // Validation runs outside the try here; a failed check cancels the close so
                    // the offending group stays selected for correction.
                    foreach (var afceLevel in viewModel.FceLevels)
                    {
                        if (afceLevel.LevelsName.Trim().Length <= 0)
                        {
                            var what = Application.Current.Resources["WindowModifyFceLevelTypeReasonNamesAreEmpty"].ToString();
                            var header = Application.Current.Resources["GeneralSettingsSavedHeader"].ToString();
                            MessageBox.Show(this, what, header, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            this.ListBoxFceLevelTypes.SelectedItem = afceLevel;
                            this.TextBoxName.Focus();
                            e.Cancel = true;
                            return;
                        }

                        if (afceLevel.LevelsName.Contains("#") || afceLevel.LevelsName.Contains("%") ||
                            afceLevel.LevelsName.Contains(";") ||
                            afceLevel.FceLevels.Any(l => l.Name.Contains("#") || l.Name.Contains("%") || l.Name.Contains(";")))
                        {
                            var what = Application.Current.Resources["GeneralError"].ToString();
                            var header = Application.Current.Resources["WindowModifyFceLevelTypeReasonForbiddenChars"].ToString();
                            MessageBox.Show(this, header, what, MessageBoxButton.OK, MessageBoxImage.Hand);
                            this.ListBoxFceLevelTypes.SelectedItem = afceLevel;
                            this.TextBoxName.Focus();
                            e.Cancel = true;
                            return;
                        }
                    }

                    try
                    {
                        FceLvlsTypeHelper.SaveFceLevelSettings(new List<AFceLevel>(viewModel.FceLevels));

                        viewModel.Dirty = false;

                        var titleSaveSucceeded = Application.Current.Resources["GeneralSettingsSavedHeader"].ToString();
                        var messageSaveSucceeded = Application.Current.Resources["GeneralSettingsSavedMessage"].ToString();
                        UiUtilities.UiUtilities.ShowDesktopAlert(titleSaveSucceeded, messageSaveSucceeded, 5000, null, MessageLevel.Information, true, true, null,
                            AlertScreenPosition.TopLeft);

                        // DialogResult is set only after the save returned without throwing.
                        this.DialogResult = true;
                    }
                    catch (Exception exc)
                    {
                        var header = Application.Current.Resources["GeneralError"].ToString();
                        var what = Application.Current.Resources["WindowModifyFceLevelTypeSaveDb"].ToString() + "\n" +
                                      Application.Current.Resources["GeneralDbReason"] + "\n" + exc.Message;
                        MessageBox.Show(this, what, header, MessageBoxButton.OK, MessageBoxImage.Hand);
                        // Cancelling the close keeps the unsaved edits, and Dirty, in place after
                        // a failed save.
                        e.Cancel = true;
                    }
                }
                else if (result == MessageBoxResult.No)
                {
                    // No discards the edits: nothing is saved and the dialog closes with
                    // DialogResult true.
                    this.DialogResult = true;
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // Any other prompt result also keeps the window open.
                    e.Cancel = true;
                }
            }
            else
            {
                // Without the expected view model there is nothing to check, so the close
                // proceeds.
                this.DialogResult = true;
            }
        }
    }
}
