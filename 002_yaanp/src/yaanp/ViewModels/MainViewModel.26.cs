/*
 * Holds the main view model's advanced-settings and result-preview state as bindable properties.
 * Each setter stores its backing field and then calls Caliburn.Micro's NotifyOfPropertyChange, so
 * bound views re-read the value on every set, even when it has not changed. Two setters do more.
 * Turning on the weighted-mean option also records WeightedMean as the current fuzzy integration
 * algorithm. The pin option refreshes the max-membership virtual grid and pins or unpins its first
 * column, but only once membership results exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Caliburn.Micro;
using Common.Settings;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using MessageBox = System.Windows.MessageBox;
using System.Management;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Controls.VirtualGrid;
using yaanp.Models;
using yaanp.Views;
using Point = System.Windows.Point;
using System.Resources;
using System.Windows.Threading;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        // ====================  Advanced Settings
        public bool IsFceFuzzyIntegrationWeightedMean
        {
            get {
                return _isFceFuzzyIntegrationWeightedMean; } 
            set {
                _isFceFuzzyIntegrationWeightedMean = value; 
                // Only a true value changes the recorded algorithm. Setting false leaves
                // _currentFceFuzzyIntegrationAlgoruthm as it was, so it can still read
                // WeightedMean while this flag is false.
                if (_isFceFuzzyIntegrationWeightedMean) {
                    _currentFceFuzzyIntegrationAlgoruthm = FceFuzzyIntegrationAlgoruthm.WeightedMean;
                }
                // The notification is raised for both true and false, after the algorithm field
                // has been updated.
                NotifyOfPropertyChange(()=> IsFceFuzzyIntegrationWeightedMean);
            }
        }

        public bool IsMembershipResultPinLeftColumn
        {
            get { return _isMembershipResultPinLeftColumn; }
            set {
                _isMembershipResultPinLeftColumn = value;
                // The grid is touched only when the membership result list is non-null and has at
                // least one entry. Otherwise only the flag is stored, and the grid is not
                // re-pinned later by this setter alone.
                if (_membershipResultsOfTestee != null && _membershipResultsOfTestee.Count > 0) {
                    if (_isMembershipResultPinLeftColumn) {
                        // add pin column
                        _virtualGridMaxMembership.RefreshData();
                        // After the data refresh, column index 0 (the leftmost column) is pinned
                        // to the left edge, so it stays visible while the grid scrolls
                        // horizontally.
                        _virtualGridMaxMembership.PinColumnLeft(0);
                    } else {
                        _virtualGridMaxMembership.RefreshData();
                        // The same refresh runs before column 0 is released, so the grid scrolls
                        // normally again.
                        _virtualGridMaxMembership.UnpinColumn(0);
                    }
                }
                NotifyOfPropertyChange(() => IsMembershipResultPinLeftColumn);
            }
        }

        /// <summary>
        /// This and the other ShowResult flags only store and announce their value; the setters do
        /// not validate it or depend on any other field.
        /// </summary>
        public bool ShowResultWeightVector
        {
            get { return _showResultWeightVector; } 
            set
            { 
                _showResultWeightVector = value;
                NotifyOfPropertyChange(()=> ShowResultWeightVector);
            }
        }

        public bool ShowResultLevelScore
        {
            get { return _showResultLevelScore; }
            set
            {
                _showResultLevelScore = value;
                NotifyOfPropertyChange(()=> ShowResultLevelScore);
            }
        }

        public bool ShowResultMembership
        {
            get { return _showResultMembership; } 
            set
            {
                _showResultMembership = value;
                NotifyOfPropertyChange(() => ShowResultMembership);
            }
        }

        public bool ShowResultScoreDistribution
        {
            get { return _showResultScoreDistribution; } 
            set
            {
                _showResultScoreDistribution = value;
                NotifyOfPropertyChange(() => ShowResultScoreDistribution);
            }
        }

        public bool ShowResultScoreList
        {
            get { return _showResultScoreList; } 
            set
            {
                _showResultScoreList = value;
                NotifyOfPropertyChange(() => ShowResultScoreList);
            }
        }

        public bool ShowResultObjectiveSettings
        {
            get
            {
                return _showResultObjectiveSettings;
            }
            set
            {
                _showResultObjectiveSettings = value;
                NotifyOfPropertyChange(() => ShowResultObjectiveSettings);
            }
        }

        public bool ShowResultFuzzyVector
        {
            get
            {
                return _showResultFuzzyVector;
            }
            set
            {
                _showResultFuzzyVector = value;
                NotifyOfPropertyChange(() => ShowResultFuzzyVector);
            }
        }

        public bool ShowResultFuzzyMatrix
        {
            get
            {
                return _showResultFuzzyMatrix;
            }
            set
            {
                _showResultFuzzyMatrix = value;
                NotifyOfPropertyChange(() => ShowResultFuzzyMatrix);
            }
        }

        // ============= Result preview
        public bool CanReloadResultPreview {
            // By Caliburn.Micro's Can-prefix convention, a property like this acts as the enabled
            // guard for an action of the matching name. Raising the notification is what makes a
            // bound control re-check it.
            get { return _canReloadResultPreview; }
            set
            {
                _canReloadResultPreview = value;
                NotifyOfPropertyChange(() => CanReloadResultPreview);
            }
        }

        /// <summary>
        /// The IsResultHas flags are plain state; their setters do not inspect the result itself,
        /// so whoever loads a result must keep them in step with it.
        /// </summary>
        public bool IsResultHasDiagram {
            get { return _isResultHasDiagram; } 
            set
            {
                _isResultHasDiagram = value;
                NotifyOfPropertyChange(() => IsResultHasDiagram);
            }
        }

        public bool IsResultHasMembership
        {
            get { return _isResultHasMembership; }
            set
            {
                _isResultHasMembership = value;
                NotifyOfPropertyChange(() => IsResultHasMembership);
            }
        }

        public bool IsResultHasObjectiveCriteria
        {
            get { return _isResultHasObjectiveCriteria; }
            set
            {
                _isResultHasObjectiveCriteria = value;
                NotifyOfPropertyChange(() => IsResultHasObjectiveCriteria);
            }
        }

        /// <summary>
        /// Holds a System.Windows.Media.Color value for the diagram background, stored and
        /// announced without conversion.
        /// </summary>
        public Color BkgroundOfDiagram
        {
            get { return _bkgroundOfDiagram; }
            set
            {
                _bkgroundOfDiagram = value;
                NotifyOfPropertyChange(() => BkgroundOfDiagram);
            }
        }




    }
}
