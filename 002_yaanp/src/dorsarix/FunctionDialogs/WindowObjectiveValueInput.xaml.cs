/*
 * Collects objective criterion values for every distinct testee across several FCE models, lets
 * the user edit them through a view model, and returns a fresh copy when OK is pressed. The
 * constructor builds the testee list, seeds each testee's values from its stored objective scores,
 * wraps the list in a filtered CollectionViewSource and sets the view model as DataContext.
 * Setting the DataContext fires the DataContextChanged handler, which gives the view model this
 * window and the list box. Closing clears the DataContext and sets DialogResult from whether OK
 * was pressed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using FuzzyComprehensiveEvaluation.Model;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using Window = System.Windows.Window;
using Telerik.Windows.Controls;

namespace yaanp.FunctionDialogs
{
	/// <summary>
	/// Interaction logic for WindowObjectiveValueInput.xaml
	/// </summary>
	public partial class WindowObjectiveValueInput : Window
	{
		/// <summary>
		/// Stays null until OK builds it. It is also set to null when the view model is missing and
		/// the user agrees to close.
		/// </summary>
		public List<CriterionValueOfTestee> CriterionValueOfTestees
		{
			get => _criterionValueOfTestees;
		}

		private Color _themeColor;
		private List<FCEModel> _fceData;
		private List<CriterionValueOfTestee> _criterionValueOfTestees;
		/// <summary>
		/// Read in the Closing handler to set DialogResult, so closing by Cancel or by the title
		/// bar gives false.
		/// </summary>
		private bool _isOkButtonClicked = false;

		public WindowObjectiveValueInput(List<FCEModel> fceData, Color themeColor)
		{
			InitializeComponent();

			this._fceData = fceData;
			this._themeColor = themeColor;

			// get testee name
			List<string> testeeStrs = new List<string>();
			List<TextPair> testees = new List<TextPair>();
			// 创建用来初始化数据的值
			List<CriterionValueOfTestee> criterionValueOfTestees = new List<CriterionValueOfTestee>();
			foreach (FCEModel fce in _fceData)
			{
				foreach (Testee testee in fce.Testees)
				{
					// Testees are de-duplicated by full name, so a testee found in several models
					// is added once, with values from its first occurrence.
					if (testeeStrs.Contains(testee.Name) == false)
					{
						// 此处生成考生用于显示的Name，取分隔符之后的部分
						testeeStrs.Add(testee.Name);
						// The display name is the text two characters past where Const.SplitToken
						// starts. Without the token, the whole name is used.
						int indexOfTestee = testee.Name.IndexOf(Const.SplitToken);
						string test = "";
						if (indexOfTestee >= 0)
						{
							test = testee.Name.Substring(indexOfTestee + 2);
						}
						else
						{
							test = testee.Name;
						}
						CriterionValueOfTestee testeeScore = new CriterionValueOfTestee(test);
						// Values are seeded only when there is exactly one examiner score set.
						// Otherwise the testee starts with no values.
						if ((testee.ExaminerScores != null) && (testee.ExaminerScores.Length == 1) && (testee.ExaminerScores[0] != null) && (testee.ExaminerScores[0].Scores != null))
						{
							foreach (var o in testee.ExaminerScores[0].Scores)
							{
								if (o.IsObjective)
								{
									testeeScore.AddValue(o.ID, o.OriObjectiveValue);
								}
							}
						}
						criterionValueOfTestees.Add(testeeScore);
					}
				}
			}
			// 显示考生ID和考生姓名
			foreach (string testeeStr in testeeStrs)
			{
				// 分隔符之前的部分为ID，之后的部分为显示的Name
				int indexOfTestee = testeeStr.IndexOf(Const.SplitToken);
				string test = "";
				string studentId = "";
				if (indexOfTestee >= 0)
				{
					studentId = testeeStr.Substring(0, indexOfTestee);
					test = testeeStr.Substring(indexOfTestee + 2);
				}
				else
				{
					studentId = "";
					test = testeeStr;
				}
				// Pairs the display name with the ID. The ID is empty when the name has no token.
				TextPair oPair = new TextPair(test, studentId);
				testees.Add(oPair);
			}

			// 设置过滤器
			List<TextPair> filteredPair =
				new List<TextPair>(testees);
			var cvs = new CollectionViewSource();
			cvs.Filter += TesteeFilter;
			// Assigning Source runs the filter while DataContext is still null, so TesteeFilter
			// returns early and leaves each item's acceptance at its default.
			cvs.Source = filteredPair;

			ListBoxTestee.ItemsSource = null;
			ListBoxTestee.ItemsSource = cvs.View;

			WindowObjectiveValueInputViewModel model =
				new WindowObjectiveValueInputViewModel();
			model.ThemeColor = _themeColor;
			model.FilteredTestee = cvs;
			model.TesteeNames =
				new ObservableCollection<TextPair>(filteredPair);
			model.CriterionValueOfTestees = criterionValueOfTestees;

			// 显示第一个考生
			ListBoxTestee.SelectedIndex = 0;
			if (ListBoxTestee.SelectedItem is TextPair)
			{
				TextPair item = (TextPair)ListBoxTestee.SelectedItem;
				model.CurrentTestee = item.Name;
				// 添加当前考生所有已经评分的评估函数
				foreach (CriterionValueOfTestee oT in model.CriterionValueOfTestees)
				{
					// Matches on display name, and the loop does not stop at a match. If two
					// testees share a display name, the last one supplies the criteria.
					if (oT.TesteeName.Equals(model.CurrentTestee))
					{
						model.CriteriaValue =
							new ObservableCollection<TextDoublePair>(oT.Scores);
					}
				}
			}

			// This assignment triggers WindowObjectiveValueInput_OnDataContextChanged.
			this.DataContext = model;
		}

		private void TesteeFilter(object sender, FilterEventArgs e)
		{
			// Returns before the view model exists, so the filter accepts nothing itself during
			// construction.
			if (DataContext == null)
			{
				return;
			}

			WindowObjectiveValueInputViewModel vm =
				(WindowObjectiveValueInputViewModel)this.DataContext;
			e.Accepted = vm.TesteeFilter(e.Item);
		}

		private void HelpButton_OnClick(object sender, RoutedEventArgs e)
		{
			string helpPath = Application.Current.Resources["HelpPath"].ToString();
			PdfHelpWndHelper.ShowHelpWnd(this,
				helpPath,
				Const.DocumentsFolderPath + Urls.HelpFilenameOfFceObjectiveValueSet,
				Urls.HelpPageOfFceObjectiveValueSet);
		}

		private void OkButton_OnClick(object sender, RoutedEventArgs e)
		{
			// 对数据进行检测
			WindowObjectiveValueInputViewModel vm
				= this.DataContext as WindowObjectiveValueInputViewModel;
			if (vm == null)
			{
				string caption = Application.Current.Resources["ObjectiveValueInvalidTitle"].ToString();
				string reason = Application.Current.Resources["ObjectiveValueInvalidMessage"].ToString();
				string question = Application.Current.Resources["ObjectiveValueCloseQuestion"].ToString();
				string message = reason + "\n" + question;
				if (MessageBox.Show(this, message, caption,
					MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
				{
					return;
				}
				_criterionValueOfTestees = null;
				this.Close();
				return;
			}

			// Builds new CriterionValueOfTestee objects from the view model's names and pairs, so
			// the result does not hold the view model's instances.
			_criterionValueOfTestees = new List<CriterionValueOfTestee>();
			foreach (CriterionValueOfTestee oT
				in vm.CriterionValueOfTestees)
			{
				CriterionValueOfTestee oNewTestee =
					new CriterionValueOfTestee(oT.TesteeName);
				foreach (var dPair in oT.Scores)
				{
					// 根据每个考生的每个客观评估函数，修改_criterionValueOfTestees
					oNewTestee.AddValue(dPair.Name, dPair.Value);
				}
				_criterionValueOfTestees.Add(oNewTestee);
			}

			// 用户选中OK按钮
			_isOkButtonClicked = true;
			this.Close();
		}

		private void CancelButton_OnClick(object sender, RoutedEventArgs e)
		{
			_isOkButtonClicked = false;
			this.Close();
		}

		private void WindowObjectiveValueInput_OnDataContextChanged(
			object sender, DependencyPropertyChangedEventArgs e)
		{
			if (DataContext == null)
			{
				return;
			}

			// 传入MainWnd
			WindowObjectiveValueInputViewModel model =
				(WindowObjectiveValueInputViewModel)DataContext;
			model.MainWnd = this;
			// 传入ListBoxTestee
			model.ListBoxTestee = ListBoxTestee;
		}

		private void WindowObjectiveValueInput_OnClosing(object sender, CancelEventArgs e)
		{
			// Clearing the DataContext fires DataContextChanged again, and that handler returns
			// early on null.
			this.DataContext = null;
			this.DialogResult = _isOkButtonClicked;
		}
	}
}
