using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using Common.Settings;
using yaanp.DataStructures;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        //显示评价对象.
        public ObservableCollection<TextPair> TesteeNames
        {
            get { return _testeeNames; }
            // Replacing the whole collection raises a change notification; changes to items inside
            // it are reported by the ObservableCollection itself.
            set
            {
                _testeeNames = value;
                NotifyOfPropertyChange(() => TesteeNames);
            }
        }

        //显示评价对象结果.
        public ObservableCollection<FceResultForTesteeListItem> TesteeNamesResult
        {
            get { return _testeeNamesResult; }
            set
            {
                _testeeNamesResult = value;
                NotifyOfPropertyChange(() => TesteeNamesResult);
            }
        }

        public ObservableCollection<TextPair> ExpertNames
        {
            get { return _expertNames; }
            set
            {
                _expertNames = value;
                NotifyOfPropertyChange(() => ExpertNames);
            }
        }

        public bool IsObjectiveColumnShow
        {
            get { return _isObjectiveColumnShow; }
            set
            {
                _isObjectiveColumnShow = value;
                NotifyOfPropertyChange(() => IsObjectiveColumnShow);
            }
        }

        /// <summary>
        /// Raw evaluation data for the grid; replacing the collection notifies the view so it
        /// rebinds.
        /// </summary>
        public ObservableCollection<FceCriterionDataForGridView> FceOriData
        {
            get { return _fceOriData; }
            set
            {
                _fceOriData = value;
                NotifyOfPropertyChange(() => FceOriData);
            }
        }

        /// <summary>
        /// These CollectionViewSource properties raise no change notification, so a binding reads
        /// whichever instance is set before it first binds.
        /// </summary>
        public CollectionViewSource FilteredTestee
        {
            get { return _filteredTestee; }
            set { _filteredTestee = value; }
        }

        public CollectionViewSource FilteredExpert
        {
            get { return _filteredExpert; }
            set { _filteredExpert = value; }
        }

        public CollectionViewSource FilteredTesteeResult
        {
            get { return _filteredTesteeResult; }
            set { _filteredTesteeResult = value; }
        }

        public string TesteeFilterText
        {
            get { return _testeeFilterText; }
            set
            {
                _testeeFilterText = value;
                try
                {
                    // The view is refreshed only once the filtered source exists; text typed
                    // earlier is stored and takes effect on the first refresh after the source is
                    // set.
                    if (FilteredTestee != null)
                    {
                        // Refresh reruns the filter over the whole collection on every keystroke;
                        // any exception it throws is swallowed so typing never breaks.
                        FilteredTestee.View.Refresh();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public string TesteeFilterTextResult
        {
            get { return _testeeFilterTextResult; }
            set
            {
                _testeeFilterTextResult = value;
                try
                {
                    // Filter text set before FilteredTesteeResult exists is kept and used on the
                    // next refresh.
                    if (FilteredTesteeResult != null)
                    {
                        FilteredTesteeResult.View.Refresh();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public string ExpertFilterText
        {
            get { return _expertFilterText; }
            set
            {
                _expertFilterText = value;
                try
                {
                    // Filter text set before FilteredExpert exists is kept and used on the next
                    // refresh.
                    if (FilteredExpert != null)
                    {
                        FilteredExpert.View.Refresh();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public string OriDataCurrentSelectedTestee
        {
            get { return _oriDataCurrentSelectedTestee; }
            set
            {
                _oriDataCurrentSelectedTestee = value;
                NotifyOfPropertyChange(() => OriDataCurrentSelectedTestee);
            }
        }
    }
}
