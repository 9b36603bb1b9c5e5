/*
 * Shows the results of a judgement-matrix consistency check in a WPF dialog, either grouped by
 * expert or split into six tabs by result type. The user builds a list of experts to exclude from
 * these results. The constructor removes duplicate expert ids from the results, looks up each
 * display name in the main model and fills the by-expert list. On load, the first expert is
 * selected and each tab header is labelled with the count returned by RebindViewByResultType. The
 * exclusion list lives in _disabledExperts and is copied into the view model after every change.
 * Callers read it through DisabledExperts once ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Telerik.Windows.Controls;
using yaanp.Controls.Models;
using yaanp.DataStructures;
using yaanp.FunctionDialogs.ViewModels;
using yaanp.Models;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// 功能：【查看判断矩阵一致性】
    /// </summary>
    public partial class WindowMatrixCheck : Window
    {
        private MainModel _mainModel;
        /// <summary>
        /// Check results passed in by the caller; this may be null, in which case the by-expert
        /// list is never filled.
        /// </summary>
        private List<MatrixCheckResult> _resultsOfMatrixCheck;
        /// <summary>
        /// Working list of excluded experts; every change to it is followed by a fresh
        /// ObservableCollection pushed to the view model, so the bound list box only updates
        /// through that copy.
        /// </summary>
        private List<IdTextPair> _disabledExperts = new List<IdTextPair>();    // 禁用专家
        /// <summary>
        /// Taken from the XAML-assigned DataContext; every handler below dereferences it without a
        /// null check.
        /// </summary>
        WindowMatrixCheckViewModel _viewModel;

        private List<IdTextPair> _expertsTemp;
        private JudgementMatrix _currentMatrixOfViewByType;
        private JudgementMatrix _currentMatrixOfViewByExpert;
        private AdjustOrFill[][] _adjustOrFillFlagOfMatrix;


        /// <summary>
        /// Returns the field itself, not a copy, so the caller sees the final list as it stood when
        /// the dialog closed.
        /// </summary>
        public List<IdTextPair> DisabledExperts => _disabledExperts;

        public WindowMatrixCheck(List<MatrixCheckResult> results, MainModel model)
        {
            InitializeComponent();
            // ApplicationIdle priority queues both calls until the dispatcher has no
            // higher-priority work, so they run after the constructor returns and the window has
            // been laid out.
            Dispatcher.BeginInvoke(new Action(delegate { tem1(); tem2(); }), System.Windows.Threading.DispatcherPriority.ApplicationIdle, null);


            // The cast assumes the XAML sets DataContext to a WindowMatrixCheckViewModel; a
            // different type throws InvalidCastException here.
            _viewModel = (WindowMatrixCheckViewModel)DataContext;

            _resultsOfMatrixCheck = results;
            _mainModel = model;

            if (_resultsOfMatrixCheck != null)
            {
                List<IdTextPair> temp = new List<IdTextPair>();
                foreach (var result in _resultsOfMatrixCheck)
                {
                    // Keeps one entry per expert in order of first appearance, e.g. results for
                    // experts A, B, A yield the list A, B.
                    if (!ExpertsExistedInList(temp, result.ExpertId))
                    {
                        string expertId = result.ExpertId;
                        // Stays empty when the id has no match in _mainModel.Experts, so such an
                        // expert is listed with a blank name.
                        string expertName = "";
                        foreach (var expert in _mainModel.Experts)
                        {
                            if (expert.Id.Equals(expertId))
                            {
                                expertName = expert.Name;
                                break;
                            }
                        }

                        IdTextPair idName = new IdTextPair(expertId, expertName, "");
                        temp.Add(idName);
                    }

                }
                // Replacing the whole collection, rather than adding to it, is what notifies the
                // binding.
                _viewModel.ExpertsOfViewByExpert = new ObservableCollection<IdTextPair>(temp);
            }
        }

        private void Window_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Preselecting the first expert gives the by-expert view an initial selection instead
            // of an empty detail area.
            if (ListBoxExpertsOfViewByExpert.Items != null && ListBoxExpertsOfViewByExpert.Items.Count >= 1)
            {
                ListBoxExpertsOfViewByExpert.SelectedItem = ListBoxExpertsOfViewByExpert.Items[0];
            }

            int tempCount;
            string typeText;

            // Each header has the form "(count) text", e.g. three matching matrices give "(3) "
            // followed by the localized name; each resource key must exist, or ToString is called
            // on null.
            tempCount = RebindViewByResultType(MatrixCheckResultType.MinChangeConsistent);
            typeText = Application.Current.Resources["MatrixCheck_MinChangeConsistent"].ToString();
            _viewModel.TabHeaderMinChangeConsistent = "(" + tempCount.ToString() + ") " + typeText;

            tempCount = RebindViewByResultType(MatrixCheckResultType.MinChangeInconsistent);
            typeText = Application.Current.Resources["MatrixCheck_MinChangeInconsistent"].ToString();
            _viewModel.TabHeaderMinChangeInconsistent = "(" + tempCount.ToString() + ") " + typeText;

            tempCount = RebindViewByResultType(MatrixCheckResultType.OptimalDirectionChange_One);
            typeText = Application.Current.Resources["MatrixCheck_OptimalDirectionChangeOne"].ToString();
            _viewModel.TabHeaderOptimalDirectionChangeOne = "(" + tempCount.ToString() + ") " + typeText;

            tempCount = RebindViewByResultType(MatrixCheckResultType.OptimalDirectionChange_Many);
            typeText = Application.Current.Resources["MatrixCheck_OptimalDirectionChangeMulti"].ToString();
            _viewModel.TabHeaderOptimalDirectionChangeMulti = "(" + tempCount.ToString() + ") " + typeText;

            tempCount = RebindViewByResultType(MatrixCheckResultType.OptimalDirectionChange_Inconsistency);
            typeText = Application.Current.Resources["MatrixCheck_OptimalDirectionChangeInconsistence"].ToString();
            _viewModel.TabHeaderOptimalDirectionChangeInconsistence = "(" + tempCount.ToString() + ") " + typeText;

            tempCount = RebindViewByResultType(MatrixCheckResultType.AcceptableNoConsistent);
            typeText = Application.Current.Resources["MatrixCheck_AcceptableNoConsistent"].ToString();
            _viewModel.TabHeaderAcceptableNoConsistent = "(" + tempCount.ToString() + ") " + typeText;
        }

        /// <summary>
        /// Linear search by Id with case-sensitive string Equals; a null list counts as not found.
        /// </summary>
        private bool ExpertsExistedInList(List<IdTextPair> experts, string expertId)
        {
            bool existed = false;
            if (experts == null)
            {
                return false;
            }
            foreach (var expert in experts)
            {
                if (expert.Id.Equals(expertId))
                {
                    existed = true;
                    break;
                }
            }
            return existed;
        }
      

        //排除专家
        private void ButtonDisableExpert_OnClick(object sender, RoutedEventArgs e)
        {
            String tempId;//这个专家的id
            String tempName;
            RadListBox the_list = null;
            string theMatrixSourceId = null;
            string tempMatrixSourceName = null;
            IdTextPair tempTPair;

            // The source of the expert to exclude depends on the active view: the selected expert
            // in the by-expert view, otherwise the selected matrix in the current type tab.
            if (_viewModel.IsViewByExpert)
            {
                if (ListBoxExpertsOfViewByExpert.SelectedItem == null)
                {
                    return;
                }
                if (!(ListBoxExpertsOfViewByExpert.SelectedItem is IdTextPair))
                {
                    return;
                }
                tempId = ((IdTextPair)ListBoxExpertsOfViewByExpert.SelectedItem).Id;

                // Duplicates are detected by Id only, so the same id is never added twice even if
                // its name text differs.
                bool existed = false;
                foreach (var expert in _disabledExperts)
                {
                    if (expert.Id.Equals(tempId))
                    {
                        existed = true;
                        break;
                    }
                }
                //如果已经在列表中，则不再添加
                if (existed)
                {
                    return;
                }
                tempName = ((IdTextPair)ListBoxExpertsOfViewByExpert.SelectedItem).Text;

                tempTPair = new IdTextPair(tempId, tempName, "");
                _disabledExperts.Add(tempTPair);
                _viewModel.DisabledExperts = new ObservableCollection<IdTextPair>(_disabledExperts);
            }
            else
            {
                // Tab indexes 0 to 5 must match the tab order in the XAML; any other index leaves
                // the_list null and the click does nothing.
                switch (TabControlViewByType.SelectedIndex)
                {
                    case 0:
                        the_list = ListBoxMatricesOfViewByTypeMinChangeConsistent;
                        break;
                    case 1:
                        the_list = ListBoxMatricesOfViewByTypeMinChangeInconsistent;
                        break;
                    case 2:
                        the_list = ListBoxMatricesOfViewByTypeOptimalDirectionChangeOne;
                        break;
                    case 3:
                        the_list = ListBoxMatricesOfViewByTypeOptimalDirectionChangeMulti;
                        break;
                    case 4:
                        the_list = ListBoxMatricesOfViewByTypeOptimalDirectionChangeInconsistence;
                        break;
                    case 5:
                        the_list = ListBoxMatricesOfViewByTypeAcceptableNoConsistent;
                        break;
                }

                if (null == the_list)
                {
                    return;
                }
                if (the_list.SelectedItem == null)
                {
                    return;
                }
                if (!(the_list.SelectedItem is MatrixInfoForCheck))
                {
                    return;
                }
                // In the by-type view the matrix's SourceId is stored as the expert id, so
                // excluding from either view produces comparable entries.
                theMatrixSourceId = ((MatrixInfoForCheck)the_list.SelectedItem).SourceId;

                bool existed = false;
                foreach (var expert in _disabledExperts)
                {
                    if (expert.Id.Equals(theMatrixSourceId))
                    {
                        existed = true;
                        break;
                    }
                }
                //如果已经在列表中，则不再添加
                if (existed)
                {
                    return;
                }
                // The display name comes from the matrix's SourceName, not from
                // _mainModel.Experts.
                tempMatrixSourceName = ((MatrixInfoForCheck)the_list.SelectedItem).SourceName;

                tempTPair = new IdTextPair(theMatrixSourceId, tempMatrixSourceName, "");
                _disabledExperts.Add(tempTPair);
                _viewModel.DisabledExperts = new ObservableCollection<IdTextPair>(_disabledExperts);
            }
        }

        /// <summary>
        /// 撤销选中的被排除的专家
        /// </summary>
        private void ButtonRemoveFromDisableExpertList_OnClick(object sender, RoutedEventArgs e)
        {
            // Selected items are copied first because each removal below rebuilds the bound
            // collection, which can change SelectedItems while it is being enumerated.
            var theSelectedDisabledExperts = new List<IdTextPair>();

            if (ListBoxDisabledExperts.SelectedItems == null)
            {
                return;
            }
            foreach (var selectedDisabledExpert in ListBoxDisabledExperts.SelectedItems)
            {
                if (selectedDisabledExpert is IdTextPair)
                {
                    theSelectedDisabledExperts.Add((IdTextPair)selectedDisabledExpert);
                }
            }

            foreach (var selectedDisabledExpert in theSelectedDisabledExperts)
            {
                // Removal works by object identity unless IdTextPair defines equality: the bound
                // collection holds the same references as _disabledExperts, so the selected items
                // match.
                _disabledExperts.Remove(selectedDisabledExpert);
                _viewModel.DisabledExperts = new ObservableCollection<IdTextPair>(_disabledExperts);
            }
        }


        /// <summary>
        /// 清空禁用专家列表
        /// </summary>
        private void ButtonClearDisableExpertList_OnClick(object sender, RoutedEventArgs e)
        {
            string caption = Application.Current.Resources["MessageBoxCaption"].ToString();
            // The list is cleared only if the user answers Yes; No leaves it unchanged.
            if (MessageBox.Show(Application.Current.Resources["MatrixCheck_ClearDisabledExpertsConfirm"].ToString(), caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                _disabledExperts.Clear();
                _viewModel.DisabledExperts = new ObservableCollection<IdTextPair>(_disabledExperts);
            }
        }

        private void ButtonGenReport_OnClick(object sender, RoutedEventArgs e) { }

        //帮助
        /// <summary>
        /// 显示帮助信息 
        /// </summary>
        private void ButtonHelp_OnClick(object sender, RoutedEventArgs e)
        {
            string title = Util.CommonFun.LoadString("PdfHelp_title").ToString();
            // The help window is attached to this dialog's owner when there is one, otherwise to
            // the dialog itself.
            if (Owner != null)
            {
                PdfHelpWndHelper.ShowHelpWnd(Owner, title, System.IO.Path.Combine(Util.CommonFun.GetHelpFolder(), Urls.HelpFilenameOfMatrixCheck), Urls.HelpPageOfMatrixCheck);
            }
            else
            {
                PdfHelpWndHelper.ShowHelpWnd(this, title, System.IO.Path.Combine(Util.CommonFun.GetHelpFolder(), Urls.HelpFilenameOfMatrixCheck), Urls.HelpPageOfMatrixCheck);
            }
        }

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            // A true result tells the caller to apply DisabledExperts; both buttons close the
            // dialog the same way and differ only in this value.
            this.DialogResult = true;
            Close();
        }

        private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
        {
            // A false result signals cancel, but _disabledExperts keeps its edits, so the caller
            // must check the result before reading DisabledExperts.
            this.DialogResult = false;
            Close();
        }
    }
}
