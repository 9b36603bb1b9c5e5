using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Caliburn.Micro;
using Common.Helpers;
using Common.IOs;
using Common.Settings;
using FuzzyComprehensiveEvaluation.Model;
using FuzzyComprehensiveEvaluation.Models;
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
using yaanp.Controllers;
using yaanp.Models;
using yaanp.Views;
using yaanp.Helpers;
using Microsoft.WindowsAPICodePack.Dialogs;
using Telerik.Windows.Documents.Fixed.Model;
using yaanp.Controllers.Events;
using Point = System.Windows.Point;
using Common.Tools.EasyPackage;
using yaanp.YaPackages;
using Microsoft.WindowsAPICodePack.Shell;
using System.Resources;
using mironor.Properties;
using System.Windows.Threading;
using yaanp.DataStructures;
using Fce.Common.Helpers;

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
                // Setting this to false leaves the current algorithm as it is. Only a true value
                // selects WeightedMean.
                if (_isFceFuzzyIntegrationWeightedMean) {
                    _currentFceFuzzyIntegrationAlgoruthm = FceFuzzyIntegrationAlgoruthm.WeightedMean;
                }
                NotifyOfPropertyChange(()=> IsFceFuzzyIntegrationWeightedMean);
            }
        }

        public bool IsMembershipResultPinLeftColumn
        {
            get { return _isMembershipResultPinLeftColumn; }
            set {
                _isMembershipResultPinLeftColumn = value;
                // Pinning is skipped when there are no membership results yet. The flag is still
                // stored and raised, so it only takes effect when it is set again.
                if (_membershipResultsOfTestee != null && _membershipResultsOfTestee.Count > 0) {
                    if (_isMembershipResultPinLeftColumn) {
                        // add pin column
                        _virtualGridMaxMembership.RefreshData();
                        // The grid data is refreshed before column 0 is pinned or unpinned, so the
                        // change applies to the current rows.
                        _virtualGridMaxMembership.PinColumnLeft(0);
                    } else {
                        _virtualGridMaxMembership.RefreshData();
                        _virtualGridMaxMembership.UnpinColumn(0);
                    }
                }
                NotifyOfPropertyChange(() => IsMembershipResultPinLeftColumn);
            }
        }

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
            get { return _canReloadResultPreview; }
            set
            {
                _canReloadResultPreview = value;
                NotifyOfPropertyChange(() => CanReloadResultPreview);
            }
        }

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

        public Color BkgroundOfDiagram
        {
            get { return _bkgroundOfDiagram; }
            set
            {
                _bkgroundOfDiagram = value;
                NotifyOfPropertyChange(() => BkgroundOfDiagram);
            }
        }

        public string LicenseAdminText
        {
            get
            {
                // Both resource keys must exist, or ToString on the missing entry throws when the
                // binding reads this property.
                return IsFree ? Application.Current.Resources["MainView_LicenseAdminUsername"].ToString()
                   : Application.Current.Resources["MainView_LicenseAdminElite"].ToString();
            }
        }

        public void New()
        {
            // change to edit
            _ribbonViewMain.IsBackstageOpen = true;
            // Index 0 of the backstage is the page for a new model. Open uses index 1, so these
            // indices depend on the order of the backstage items.
            _ribbonViewMain.SelectedIndex = 0;
        }

        public void Open()
        {
            // change to edit
            _ribbonViewMain.IsBackstageOpen = true;
            _ribbonViewMain.SelectedIndex = 1;
        }

        public void OpenButtonClicked()
        {
            if (Dirty)
            {
                string caption = Application.Current.Resources["Operation_OpenStartModel"].ToString();
                string question = Application.Current.Resources["MainView_CouldOpenModelFileTips"].ToString();
                // With Yes/No buttons, answering No skips saving and goes on to the file dialog,
                // which discards the unsaved changes.
                var result = MessageBox.Show(_mainViewWindow,
                                         question,
                                         caption,
                                         MessageBoxButton.YesNo,
                                         MessageBoxImage.Question);
                if (MessageBoxResult.Yes == result)
                {
                    // Save runs before the file dialog, so the current model is written even if
                    // the user then cancels the dialog or the new file fails to load.
                    Save();
                    string tips = Application.Current.Resources["MainView_ModelDirtyTips"].ToString();
                    string savedTips = Application.Current.Resources["MainView_ModelSavedTips"].ToString();
                    string warningCaption = Application.Current.Resources["Caption_MessageBox_Warning"].ToString();
                    // This notice appears after every Save call on the Yes path, without checking
                    // whether the model is still dirty afterwards.
                    MessageBox.Show(_mainViewWindow,
                                         string.Concat(tips, Environment.NewLine, savedTips),
                                         warningCaption,
                                         MessageBoxButton.OK,
                                         MessageBoxImage.Asterisk);
                }
                else if (MessageBoxResult.Cancel == result)
                {
                    return;
                }
            }

            string filter = Application.Current.Resources["MainView_FileDialogFilter"].ToString();
            // The resource filter is given a trailing "|*.*" pattern. The resource text therefore
            // has to end with a description segment, or the filter string will not parse.
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = string.Concat(filter, "|*.*"),
                Multiselect = false
            };
            // ShowDialog returns bool?, so comparing with true treats both false and null as a
            // cancel.
            var dlgResult = dlg.ShowDialog(_mainViewWindow);
            if (dlgResult == true)
            {
                string fileName = dlg.FileName;

                try
                {
                    // Any exception from loading is reported in the catch below. None of the state
                    // updates after this call run for a failed open, so the title and recent files
                    // stay unchanged.
                    OpenInner(fileName);
                    // The backstage is closed only when it is open, which avoids raising a change
                    // notification when nothing changes.
                    if (IsBackstageOpen)
                    {
                        IsBackstageOpen = false;
                    }
                    // Dirty is taken from the freshly loaded model rather than forced to false, so
                    // a model that reports changes right after loading still counts as unsaved.
                    // ModelDirty, by contrast, always starts cleared after an open.
                    Dirty = _model.IsDirty();
                    ModelDirty = false;

                    CurrentDocumentName = Path.GetFileName(_model.FilePath);
                    // The recent-files entry uses the name picked in the dialog, while the
                    // document title comes from _model.FilePath after loading.
                    new RecentFiles(RecentFilesFileName).AddItem(new FileInfo(fileName));
                    // Clearing RecentFileInfos after AddItem makes the list pick up the file just
                    // opened, instead of showing a stale copy.
                    RecentFileInfos = null;

                    // The status bar text is updated only when _isChangeStatusText is set.
                    if (_isChangeStatusText)
                    {
                        ApplyChangeToLeftTextOfStatusBar();
                    }
                }
                catch (Exception ex)
                {
                    string caption = Application.Current.Resources["Caption_MessageBox_Error"].ToString();
                    string hint = Application.Current.Resources["MainView_OpenModelFailedHint"].ToString();
                    string tips = Application.Current.Resources["MainView_OpenModelFailedTips"].ToString();
                    // The error message is the hint, the tips and the exception message, each on
                    // its own line.
                    string finalTips = string.Concat(hint, Environment.NewLine, tips, Environment.NewLine, ex.Message);
                    MessageBox.Show(_mainViewWindow, finalTips, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }
    }
}
