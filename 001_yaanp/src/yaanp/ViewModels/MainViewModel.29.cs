/*
 * Part of the main view model that drives the survey-import wizard. It exposes bindable flags and
 * lists that raise change notifications through Caliburn.Micro's NotifyOfPropertyChange, and
 * checks names for colons, reserved separator marks and line breaks. It can also stop backward
 * navigation from one wizard page and reassign the question type of the rows selected in the
 * question-type grid. The three type-setting handlers share _gridViewQuesType: each reads its
 * SelectedItems, sets QuesType on every matching row, replaces JmsToWjxSurvey with a new list of
 * those rows and shows a desktop alert. The demo handler opens a modal window bound to a view
 * model held by _model.
 */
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
        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged;
        /// WjxWizardPrevious reads it to decide whether backward navigation is allowed.
        /// </summary>
        public bool IsWjxDefaultSetting
        {
            get => _isWjxDefaultSetting;
            set
            {
                _isWjxDefaultSetting = value;
                NotifyOfPropertyChange(() => IsWjxDefaultSetting);
            }
        }

        public bool IsWjsImportedValueToLevel
        {
            get => _isWjsImportedValueToLevel;
            set
            {
                _isWjsImportedValueToLevel = value;
                NotifyOfPropertyChange(() => IsWjsImportedValueToLevel);
            }
        }

        public bool LimitValueToScaleRange
        {
            get => _limitValueToScaleRange;
            set
            {
                _limitValueToScaleRange = value;
                NotifyOfPropertyChange(() => LimitValueToScaleRange);
            }
        }

        // 评判矩阵题概略
        public List<IdTextPairWithSelection> WjxJudgmentMatrices
        {
            get => _wjxJudgmentMatrices;
            set
            {
                _wjxJudgmentMatrices = value;
                NotifyOfPropertyChange(() => WjxJudgmentMatrices);
            }
        }

        /// <summary>
        /// The question-type handlers replace this list rather than editing it in place, so the
        /// assignment itself raises the notification that refreshes bound views.
        /// </summary>
        public List<IdTextPairWithQuestionType> JmsToWjxSurvey
        {
            get => _jmsToWjxSurvey;
            set
            {
                _jmsToWjxSurvey = value;
                NotifyOfPropertyChange(() => JmsToWjxSurvey);
            }
        }

        // 名称中不容许出现冒号、保留标记和换行
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckReservedTextOfName(string name)
        {
            // 半角或全角冒号
            int ordinalPos = name.IndexOf(':');
            // The half-width check above and this full-width check are separate because the two
            // colon characters differ, and a name holding either one is rejected.
            int fullWidthOrdinalPos = name.IndexOf('：');

            // Each mark joins the value separator with another Consts separator: surveyMark and
            // reservedMark end with it, valueMark wraps the equal-value separator on both sides,
            // and textMark starts with it.
            var sep = Consts.ValueSeperator;
            var surveyMark = Consts.SurveySeperator + sep;
            var reservedMark = Consts.FundamentalReservedMark + sep;
            var valueMark = sep + Consts.EqualValueSeperator + sep;
            var textMark = sep + Consts.EqualTextSeperator;

            var posSurveyMark = name.IndexOf(surveyMark);
            var posReservedMark = name.IndexOf(reservedMark);
            var posValueMark = name.IndexOf(valueMark);
            var posTextMark = name.IndexOf(textMark);
            var posChar = name.IndexOf(Consts.EnterNewLineChars);

            // The colon test runs first, so a name with both a colon and a reserved mark shows
            // only the colon message; any rejection shows a dialog and returns false, while true
            // means the name may be used.
            if (ordinalPos >= 0 || fullWidthOrdinalPos >= 0)
            {
                MessageBox.Show("引号中的冒号是不可以的" + "，" + "换成其它符号或留空格表示", "不容许",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            // A single match of any mark or of the line-break characters is enough to reject the
            // name, and the hint lists every forbidden mark.
            if (posSurveyMark >= 0 || posReservedMark >= 0 || posValueMark >= 0 || posTextMark >= 0 || posChar >= 0)
            {
                var hint = "名称中不可含有" + "“" + surveyMark + "”、“" + reservedMark + "”、“"
                            + valueMark + "”、“" + textMark + "”" + "或" + "换行";
                MessageBox.Show(hint, "不容许", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WjxWizardPrevious(NavigationButtonsEventArgs e)
        {
            // Backward navigation is blocked only on page index 3 while the default setting is on;
            // on every other page e.CanGoBack is left as the caller set it.
            if (e.PageIndex != 3 || !IsWjxDefaultSetting)
                return;
            e.CanGoBack = false;
        }

        // 改题型为比例题操作
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WjxQuestionTypeProportionSetClicked()
        {
            // A missing grid and a null selection give the same prompt, and the method then
            // returns without changing any row.
            if (_gridViewQuesType == null || _gridViewQuesType.SelectedItems == null)
            {
                var warning = "当前没有选中项目";
                var caption = "提示";
                MessageBox.Show(warning, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if (_gridViewQuesType.SelectedItems.Count <= 0)
            {
                var warning = "当前没有选中项目";
                var caption = "提示";
                MessageBox.Show(warning, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Items of another type are skipped, so only question-type rows get the proportion
            // type.
            foreach (var i in _gridViewQuesType.SelectedItems)
            {
                if (!(i is IdTextPairWithQuestionType))
                    continue;

                (i as IdTextPairWithQuestionType).QuesType = QuestionType.Proportion;
            }

            // The new list holds only the selected rows, so afterwards JmsToWjxSurvey reflects the
            // current selection and not every row in the grid.
            var jmsId = _gridViewQuesType.SelectedItems;
            var jmsToWjxSurvey = new List<IdTextPairWithQuestionType>();
            foreach (var i in jmsId)
            {
                jmsToWjxSurvey.Add((IdTextPairWithQuestionType)i);
            }
            JmsToWjxSurvey = jmsToWjxSurvey;

            var title = "提示";
            var message = "当前选择已改为比例题";
            // Success is reported with a desktop alert, while failures above use a blocking
            // MessageBox.
            UiUtilities.UiUtilities.ShowDesktopAlert(title, message);
        }

        // 改题型为矩阵题操作
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WjxQuestionTypeAbsoluteMatrixSetClicked()
        {
            // Same guard as the proportion handler; an empty selection is caught by the count
            // check below.
            if (_gridViewQuesType == null || _gridViewQuesType.SelectedItems == null)
            {
                var warning = "当前没有选中项目";
                var caption = "提示";
                MessageBox.Show(warning, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if (_gridViewQuesType.SelectedItems.Count <= 0)
            {
                var warning = "当前没有选中项目";
                var caption = "提示";
                MessageBox.Show(warning, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Marks each selected question-type row as ChoiceOrConsist, which this handler shows
            // to the user as a matrix question.
            foreach (var i in _gridViewQuesType.SelectedItems)
            {
                if (!(i is IdTextPairWithQuestionType))
                    continue;

                (i as IdTextPairWithQuestionType).QuesType = QuestionType.ChoiceOrConsist;
            }

            // Builds a fresh list so that the property setter sees a new reference and notifies.
            var jmsId = _gridViewQuesType.SelectedItems;
            var jmsToWjxSurvey = new List<IdTextPairWithQuestionType>();
            foreach (var i in jmsId)
            {
                jmsToWjxSurvey.Add((IdTextPairWithQuestionType)i);
            }
            JmsToWjxSurvey = jmsToWjxSurvey;

            var title = "提示";
            var message = "当前选择已改为矩阵题";
            UiUtilities.UiUtilities.ShowDesktopAlert(title, message);
        }

        // 改题型为单选题操作
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WjxQuestionTypeSingleChoiceSetClicked()
        {
            // The grid, a null selection and an empty selection are each tested on their own, and
            // all three give the same prompt.
            if (_gridViewQuesType == null)
            {
                var warning = "当前没有选中项目";
                var caption = "提示";
                MessageBox.Show(warning, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if (_gridViewQuesType.SelectedItems == null)
            {
                var warning = "当前没有选中项目";
                var caption = "提示";
                MessageBox.Show(warning, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if (_gridViewQuesType.SelectedItems.Count <= 0)
            {
                var warning = "当前没有选中项目";
                var caption = "提示";
                MessageBox.Show(warning, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Sets the single-choice type on each selected question-type row; other items are left
            // as they are.
            foreach (var i in _gridViewQuesType.SelectedItems)
            {
                if (!(i is IdTextPairWithQuestionType))
                    continue;

                (i as IdTextPairWithQuestionType).QuesType = QuestionType.Single;
            }

            var jmsId = _gridViewQuesType.SelectedItems;
            var jmsToWjxSurvey = new List<IdTextPairWithQuestionType>();
            foreach (var i in jmsId)
            {
                jmsToWjxSurvey.Add((IdTextPairWithQuestionType)i);
            }
            // Replaces the list just as the other two handlers do, so bindings treat all three
            // type changes the same way.
            JmsToWjxSurvey = jmsToWjxSurvey;

            var title = "提示";
            var message = "当前选择已改为单选题";
            UiUtilities.UiUtilities.ShowDesktopAlert(title, message);
        }


        // 启动演示试题
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WjxQuestionTypeDemoClicked()
        {
            // ShowDialog makes the demo window modal, so this handler does not return until the
            // window closes.
            var w = new WindowWjxQuestionTypeDemo();
            w.DataContext = _model.WjxQuestionTypeDemoViewModel;
            w.ShowDialog();
        }
    }
}
