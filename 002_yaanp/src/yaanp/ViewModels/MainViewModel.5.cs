/*
 * Handles main-window events for viewing and editing the original scoring data. Picking an expert
 * while a testee is selected builds an expert key and a testee key from the two TextPair
 * selections and loads that pair's rows into FceOriData. Committing a grid cell edit parses the
 * score, stores it with SetObjectiveScoreValueByExpertAndTestee and recomputes that criterion's
 * standard value. The objective-settings dialog and the centesimal-grade action both recompute
 * every objective row. _isRefreshOriDataGridView is cleared around each UpdateLayout call, so
 * end-edit events raised during that layout pass return early.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.UiUtilities;

namespace yaanp.ViewModels
{
    /// <summary>
    /// 主窗口的视图模型
    /// </summary>
    public partial class MainViewModel : Screen
    {
        #region 事件处理

        /// <summary>
        /// 专家选择变化的事件
        /// </summary>
        public void ExpertSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Acts only when exactly one TextPair was added to the expert selection and a TextPair
            // testee is already selected; anything else returns silently.
            TextPair item;
            if (e.AddedItems == null || e.AddedItems.Count != 1 || !(e.AddedItems[0] is TextPair))
                return;

            if (_listBoxTestee.SelectedItem == null || !(_listBoxTestee.SelectedItem is TextPair))
                return;

            item = (TextPair)e.AddedItems[0];
            // The expert key is "Name-Comment", e.g. Name "A" and Comment "B" give "A-B".
            string itemMember = string.Concat(item.Name, "-", item.Comment);

            TextPair testeeTemp = (TextPair)_listBoxTestee.SelectedItem;
            // The testee key is "Comment:Name". If it starts with ':', as when Comment is empty,
            // the bare Name is used, e.g. Comment "" and Name "T1" give ":T1", then "T1".
            string testeeItemId = string.Concat(testeeTemp.Comment, ":", testeeTemp.Name);
            if (testeeItemId[0] == ':')
                testeeItemId = testeeTemp.Name;

            // When the expert key ends in two dashes, it falls back to the bare Name, e.g. Name
            // "A" and Comment "-" give "A--", then "A".
            if (itemMember[itemMember.Length - 1] == '-' &&
                itemMember[itemMember.Length - 2] == '-')
                itemMember = item.Name;

            // The grid collection is replaced only after the lookup succeeds; a throw leaves the
            // previous rows and selection labels in place.
            try
            {
                List<FceCriterionDataForGridView> fceOriData = GetFceOriDataByExpertAndTestee(itemMember, testeeItemId);
                FceOriData = new ObservableCollection<FceCriterionDataForGridView>(fceOriData);
                // The testee label holds only the Name, while the expert label holds the full key
                // built above.
                OriDataCurrentSelectedTestee = (string)testeeTemp.Name;
                OriDataCurrentSelectedExpert = itemMember;
            }
            catch (Exception x)
            {
                // The exception message is used as a resource key. FindResource throws when the
                // key is missing, and the inner catch then shows a fixed literal instead.
                string captioin = Application.Current.MainWindow.FindResource("msgCongradute").ToString();
                string text;
                try
                {
                    text = Application.Current.MainWindow.FindResource(x.Message).ToString();
                }
                catch (Exception)
                {
                    text = "msgSelectTesteeAndExperts";
                }
                MessageBox.Show(_mainViewWindow, text, captioin, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        public void TesteeFiterTextChanged(object sender)
        {
            // Copies the sender TextBox's text into the bound filter property.
            TesteeFilterText = (sender as TextBox).Text;
        }
        public void TesteeFiterResultTextChanged(object sender)
        {
            TesteeFilterTextResult = (sender as TextBox).Text;
        }
        public void ExpertFiterTextChanged(object sender)
        {
            ExpertFilterText = (sender as TextBox).Text;
        }

        /// <summary>
        /// 表格开始编辑的事件
        /// </summary>
        public void GridViewBeginningEdit(GridViewBeginningEditRoutedEventArgs e)
        {
            // Only FceCriterionDataForGridView cells whose IsObjectiveValue is false have their
            // edit cancelled; values of other types may still be edited.
            if (e.Cell.Value == null)
                return;

            if (e.Cell.Value is FceCriterionDataForGridView)
            {
                if (!((FceCriterionDataForGridView)e.Cell.Value).IsObjectiveValue)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// 表格结束编辑的事件
        /// </summary>
        public void GridViewEndEdit(GridViewCellEditEndedEventArgs e)
        {
            double score;
            string expert;
            string testee;
            string criterion;

            // False while this class is forcing a layout refresh, so edits raised by that refresh
            // are ignored.
            if (!_isRefreshOriDataGridView)
                return;

            // Cancelled edits and null values are not stored.
            if (e.EditAction != GridViewEditAction.Commit)
                return;

            if (e.NewData == null)
                return;

            score = 0d;
            expert = null;
            testee = null;
            criterion = null;

            // double, int and numeric strings become the score. Any other value type leaves score
            // at 0.
            if (e.NewData is double)
                score = (double)e.NewData;
            else if (e.NewData is int)
                score = (double)(int)e.NewData;
            else if (e.NewData is string)
            {
                double temp;
                // A non-numeric string shows an error and stores nothing.
                if (!double.TryParse((string)e.NewData, out temp))
                {
                    string captioin = Application.Current.MainWindow.FindResource("str_msgbCapionOri").ToString();
                    string text = Application.Current.MainWindow.FindResource("msgScoreNotNumber").ToString();
                    MessageBox.Show(_mainViewWindow, text, captioin,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                score = temp;
            }

            RadGridView gridView = e.OriginalSource as RadGridView;
            if (gridView == null)
                return;

            // The criterion is taken from the grid's selected row, which is assumed to be the
            // edited row.
            var item = gridView.SelectedItem;
            if (item is FceCriterionDataForGridView)
                criterion = ((FceCriterionDataForGridView)item).Text;

            if (_listBoxExperts.SelectedItem is TextPair)
            {
                TextPair expertPair = (TextPair)_listBoxExperts.SelectedItem;
                // Builds the expert key with the same "Name-Comment" rule as
                // ExpertSelectionChanged.
                expert = string.Concat(expertPair.Name, "-", expertPair.Comment);
                if (expert[expert.Length - 1] == '-' && expert[expert.Length - 2] == '-')
                    expert = expertPair.Name;
            }

            if (_listBoxTestee.SelectedItem is TextPair)
            {
                TextPair testeePair = (TextPair)_listBoxTestee.SelectedItem;
                // Builds the testee key with the same "Comment:Name" rule as
                // ExpertSelectionChanged.
                testee = string.Concat(testeePair.Comment, ":", testeePair.Name);
                if (testee[0] == ':')
                    testee = testeePair.Name;
            }

            // All three values must be present before anything is written.
            if (expert == null || testee == null || criterion == null)
            {
                MessageBox.Show(_mainViewWindow, "原始数据中未选中专家或根本不存在专家！", "错误",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            try
            {
                int resultType;
                // The call receives testee, criterion and score; the expert key is only checked
                // for presence. resultType is filled by the call and shown in the alert below.
                SetObjectiveScoreValueByExpertAndTestee(testee, criterion, score, out resultType);
                // The criterion's standard value is recomputed from FceOriData after the new score
                // is stored.
                RefreshCriterionStdValueOfCurrentSurvey(criterion, FceOriData);
                // The flag is off during UpdateLayout so a refresh-triggered end-edit does not
                // write the score again.
                _isRefreshOriDataGridView = false;
                gridView.UpdateLayout();
                _isRefreshOriDataGridView = true;
                // Marks unsaved changes only after the store and refresh both succeed.
                Dirty = true;
                var msg = Application.Current.MainWindow.FindResource("msgCongradute").ToString();
                var msgEvaluating = Application.Current.MainWindow.FindResource("msgEvaluating").ToString();
                var msgEvaReady = Application.Current.MainWindow.FindResource("msgEvaReady").ToString();
                var msgGivingGrades = Application.Current.MainWindow.FindResource("msgGivingGrades").ToString();
                var msgForThe = Application.Current.MainWindow.FindResource("msgForThe").ToString();
                var msgOf = Application.Current.MainWindow.FindResource("msgOf").ToString();
                // Builds the alert text from localized fragments plus the score, resultType,
                // testee key and criterion.
                var info = string.Concat(new string[]
                {
                    msgEvaluating, score.ToString(), ", ",
                    msgEvaReady, resultType.ToString(), msgGivingGrades, ", ",
                    msgForThe, testee, ", ",
                    msgOf, criterion
                });
                UiUtilities.UiUtilities.ShowDesktopAlert(msg, info, 3000, null, MessageLevel.Information, true, true, null,
                    Telerik.Windows.Controls.AlertScreenPosition.TopLeft);
            }
            catch (Exception x)
            {
                try
                {
                    string captioin = Application.Current.MainWindow.FindResource("str_msgbCapionOri").ToString();
                    // As above, the exception message is tried as a resource key; a missing key
                    // falls through to the generic error box.
                    string text = Application.Current.MainWindow.FindResource(x.Message).ToString();
                    MessageBox.Show(_mainViewWindow, text, captioin,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                catch (Exception)
                {
                    MessageBox.Show(_mainViewWindow, "copyUnknownError", "错误",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// 客观标准设置菜单项的点击事件
        /// </summary>
        public void ObjectiveStdSetting()
        {
            // Without imported objective settings there is nothing to edit, so an error is shown
            // and no dialog opens.
            if (_model.ObjectiveCriterionSettings == null)
            {
                string caption = Application.Current.MainWindow.FindResource("str_msgbCapionOri").ToString();
                string message = Application.Current.MainWindow.FindResource("errorDataNotImported").ToString();
                MessageBox.Show(_mainViewWindow, message, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            WindowObjectiveSettings windowObjectiveSetting = new WindowObjectiveSettings(
                _model.FceDataImported, _model.ObjectiveCriterionSettings, ColorOfAccentBrush);
            windowObjectiveSetting.Owner = _mainViewWindow;
            var isDone = windowObjectiveSetting.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true applies the changes.
            if (isDone != null && (bool)isDone == true)
            {
                List<ObjectiveCriterionSetting> objectiveCriterionSettings = new List<ObjectiveCriterionSetting>();
                foreach (var setting in windowObjectiveSetting.ObjectiveCriterionSettings)
                {
                    // The model keeps Clone() results rather than the dialog's own setting
                    // objects.
                    objectiveCriterionSettings.Add((ObjectiveCriterionSetting)setting.Clone());
                }
                this._model.ObjectiveCriterionSettings = objectiveCriterionSettings;

                // Each objective row is recomputed against the new settings, with the layout
                // refreshed under the same flag guard as a cell edit.
                foreach (FceCriterionDataForGridView item in FceOriData)
                {
                    if (item.IsObjectiveValue)
                    {
                        RefreshCriterionStdValueOfCurrentSurvey(item.Text, FceOriData);
                        _isRefreshOriDataGridView = false;
                        _gridViewOriData.UpdateLayout();
                        _isRefreshOriDataGridView = true;
                    }
                }
                Dirty = true;
                var msg = Application.Current.MainWindow.FindResource("msgCongradute").ToString();
                var item1 = Application.Current.MainWindow.FindResource("msgSetUpObjectives").ToString();
                UiUtilities.UiUtilities.ShowDesktopAlert(msg, item1, 5000, null, MessageLevel.Information, true, true, null,
                    Telerik.Windows.Controls.AlertScreenPosition.TopLeft);
            }
        }

        #region Public Functions
        /// <summary>
        /// Recomputes each objective row's standard value without changing the settings, using the
        /// same guarded layout refresh.
        /// </summary>
        public void CentesimalGradeClicked()
        {
            foreach (var item in FceOriData)
            {
                if (item.IsObjectiveValue)
                {
                    RefreshCriterionStdValueOfCurrentSurvey(item.Text, FceOriData);
                    _isRefreshOriDataGridView = false;
                    _gridViewOriData.UpdateLayout();
                    _isRefreshOriDataGridView = true;
                }
            }
        }
        #endregion

        #endregion
    }
}
