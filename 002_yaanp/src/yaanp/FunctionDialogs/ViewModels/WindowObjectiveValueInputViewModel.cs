/*
 * Backs a window where a numeric score per criterion is entered for each testee. Typed text
 * filters the testee list through a CollectionViewSource whose view is refreshed on every filter
 * change. Selecting one testee copies that testee's scores into CriteriaValue for the grid. A
 * committed grid edit is parsed and written back into CriterionValueOfTestees, found by the testee
 * selected in ListBoxTestee and the name of the grid's selected row. ListBoxTestee and
 * CriterionValueOfTestees are dereferenced without null checks, so both must be set before
 * selections or edits arrive.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using yaanp.DataStructures;


namespace yaanp.FunctionDialogs.ViewModels
{
    public class WindowObjectiveValueInputViewModel : INotifyPropertyChanged
    {
        #region vars

        private Window _mainWnd;
        /// <summary>
        /// Read only in GridViewEndEdit, to find which testee a committed cell edit belongs to.
        /// </summary>
        private RadListBox _listBoxTestee;
        private Color _themeColor;

        private List<CriterionValueOfTestee> _criterionValueOfTestees;
        private ObservableCollection<TextDoublePair> _criteriaValue;

        private ObservableCollection<TextPair> _testeeNames;
        /// <summary>
        /// Refreshing its View reruns the filter when TesteeFilterText changes.
        /// </summary>
        private CollectionViewSource _filteredTestee;
        private string _testeeFilterText;

        private string _currentTestee;

        #endregion


        #region properties

        public Window MainWnd
        {
            get { return _mainWnd; }
            set
            {
                _mainWnd = value;
                OnPropertyChanged("MainWnd");
            }
        }

        public RadListBox ListBoxTestee
        {
            set { _listBoxTestee = value; }
        }

        public Color ThemeColor
        {
            get { return _themeColor; }
            set
            {
                _themeColor = value;
                OnPropertyChanged("ThemeColor");
            }
        }

        public List<CriterionValueOfTestee> CriterionValueOfTestees
        {
            get { return _criterionValueOfTestees; }
            set
            {
                _criterionValueOfTestees = value;
                OnPropertyChanged("CriterionValueOfTestees");
            }
        }

        public ObservableCollection<TextDoublePair> CriteriaValue
        {
            get { return _criteriaValue; }
            set
            {
                _criteriaValue = value;
                OnPropertyChanged("CriteriaValue");
            }
        }

        public ObservableCollection<TextPair> TesteeNames
        {
            get { return _testeeNames; }
            set
            {
                _testeeNames = value;
                OnPropertyChanged("TesteeNames");
            }
        }

        public CollectionViewSource FilteredTestee
        {
            get { return _filteredTestee; }
            set { _filteredTestee = value; }
        }

        public string TesteeFilterText
        {
            get { return _testeeFilterText; }
            set
            {
                _testeeFilterText = value;
                // No PropertyChanged is raised for this property, and any exception thrown by the
                // refresh is swallowed.
                try
                {
                    if (FilteredTestee != null)
                    {
                        (FilteredTestee.View).Refresh();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public string CurrentTestee
        {
            get { return _currentTestee; }
            set
            {
                _currentTestee = value;
                OnPropertyChanged("CurrentTestee");
            }
        }

        #endregion


        #region methods

        /// <summary>
        /// Case-insensitive substring match, so "ann" keeps "Joanne"; an empty filter keeps every
        /// TextPair, and items of any other type are dropped.
        /// </summary>
        public bool TesteeFilter(Object item)
        {
            var text = item as TextPair;
            return text != null && text.Name.ToLower().Contains(TesteeFilterText.ToLower());
        }

        /// <summary>
        /// The sender is cast to a TextBox, and its current text becomes the filter.
        /// </summary>
        public void TesteeFiterTextChanged(object sender)
        {
            TesteeFilterText = (sender as System.Windows.Controls.TextBox).Text;
        }

        /// <summary>
        /// Acts only when exactly one TextPair is newly selected; other selection changes leave
        /// CurrentTestee and CriteriaValue untouched.
        /// </summary>
        public void TesteeSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if ((e.AddedItems != null) && (e.AddedItems.Count == 1) && (e.AddedItems[0] is TextPair))
            {
                var temp = e.AddedItems[0] as TextPair;
                CurrentTestee = temp.Name;

                // The loop does not stop at the first match, so with duplicate testee names the
                // last one's scores are shown; with no match CriteriaValue keeps its previous
                // contents.
                foreach (var item in _criterionValueOfTestees)
                {
                    if ((e.AddedItems != null) && (item.TesteeName.Equals(CurrentTestee)))
                    {
                        CriteriaValue = new ObservableCollection<TextDoublePair>(item.Scores);
                    }
                }
            }
        }

        /// <summary>
        /// Stores a committed cell value as the score of the selected criterion row for the
        /// selected testee, or shows a message box and stores nothing.
        /// </summary>
        public void GridViewEndEdit(GridViewCellEditEndedEventArgs e)
        {
            double dv;
            string tV = null;
            string tT = null;
            string message = null;
            string caption;

            // Cancelled edits and empty values are ignored.
            if (e.EditAction != GridViewEditAction.Commit)
                return;
            if (e.NewData == null)
                return;

            // Doubles and ints are taken directly; any other non-string type stays at 0 and is
            // still stored.
            dv = 0;
            if (e.NewData is double)
            {
                dv = (double) e.NewData;
            }
            else if (e.NewData is int)
            {
                dv = (int) e.NewData;
            }

            if (e.NewData is string)
            {
                // Strings are parsed with the current culture; text such as "abc" fails, shows an
                // error box and returns before anything is written.
                if (!double.TryParse((string) e.NewData, out dv))
                {
                    tV =
                    Application.Current.Resources["ValueInputNotification"].ToString()
                    ;
                    message =
                        Application.Current.Resources["ErrorInputNotification"].ToString()
                        ;

                    MessageBox.Show(_mainWnd, tV, message, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }

            // The criterion is taken from the grid's SelectedItem rather than from the edited
            // cell's row.
            if (!(e.Source is RadGridView))
                return;

            var gridView = (RadGridView) e.Source;
            if (gridView.SelectedItem is TextDoublePair)
            {
                tV = ((TextDoublePair) gridView.SelectedItem).Name;
            }

            if (_listBoxTestee.SelectedItem is TextPair)
            {
                tT = (((TextPair) _listBoxTestee.SelectedItem).Name);
            }

            // Without a selected testee or criterion name there is no target score, so a generic
            // warning is shown instead.
            if (tT == null)
            {
                caption = ((string) Application.Current.Resources["WarningMessage"]).ToString();
                message = ((string) Application.Current.Resources["UnknownBug"]).ToString();

                MessageBox.Show(_mainWnd, message, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (tV == null)
            {
                caption = ((string) Application.Current.Resources["WarningMessage"]).ToString();
                message = ((string) Application.Current.Resources["UnknownBug"]).ToString();

                MessageBox.Show(_mainWnd, message, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Writes into the first score whose testee and criterion names both match, then
            // returns; if nothing matches, the value is silently dropped.
            foreach (var criterionValueOfTestee in _criterionValueOfTestees)
            {
                if (criterionValueOfTestee.TesteeName.Equals(tT))
                {
                    foreach (var score in criterionValueOfTestee.Scores)
                    {
                        if (score.Name.Equals(tV))
                        {
                            score.Value = dv;
                            return;
                        }
                    }
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising when no handler is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region constructors

        /// <summary>
        /// Starts both strings empty so TesteeFilter can call ToLower on the filter, and the empty
        /// filter initially keeps every testee.
        /// </summary>
        public WindowObjectiveValueInputViewModel()
        {
            _testeeFilterText = String.Empty;
            _currentTestee = String.Empty;
        }

        #endregion
    }
}
