/*
 * Keeps the mode state of the control diagram and the network diagram and exposes it to bindings.
 * Each mode setter stores its flag first, then runs the matching switch or show routine of the
 * class, then raises change notifications. That order lets the computed header brushes and icons
 * be re-read only after the field holds the new value. Those getters build their result from the
 * same flags on every read, so they have no backing fields of their own.
 */
using System;
using System.Windows.Threading;
using Caliburn.Micro;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Documents.SpreadsheetStreaming;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Controls.GridView;
using System.Windows.Media.Animation;
using FensaZa;
using System.Windows.Media;
using Telerik.Windows.Documents;
using System.Windows.Media.Imaging;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {        
        /// <summary>
        /// Read directly by NetworkDiagramHeaderBrush, which shows the sort-index header colour
        /// while this is true and review mode is off.
        /// </summary>
        private bool _isNetworkSortIndexEditMode = false;
        private bool _isCtrlSortIndexEditMode = false;

        /// <summary>
        /// The next sort-index numbers and their visibility flags are plain bound values: their
        /// setters raise only their own notification and start no other work.
        /// </summary>
        private int _nextCtrlSortIndexNumber = 0;
        private int _nextNetworkSortIndexNumber = 0;

        private bool _isNextNetworkSortIndexNumberVisible = false;
        private bool _isNextCtrlSortIndexNumberVisible = false;

        private bool _isNetworkReviewButtonEnabled = false;


        public bool IsCtrlSortIndexEditMode
        {
            get
            {
                return _isCtrlSortIndexEditMode;
            }
            set
            {
                // The field is written before SwitchCtrlDiagramSortIndexEditMode runs and before
                // the notifications, so the computed members notified below, such as
                // CtrlDiagramHeaderBrush and CtrlSortIndexModeIcon, already return values for the
                // new mode when re-read.
                _isCtrlSortIndexEditMode = value;

                SwitchCtrlDiagramSortIndexEditMode(_isCtrlSortIndexEditMode);

                // Notifies every bound member whose value follows this mode. A dependent member
                // left out of this list would keep showing its old state until some other change
                // refreshes it.
                NotifyOfPropertyChange(() => IsSettingPaneEnabled);
                NotifyOfPropertyChange(() => CanChangeConnectionType);
                NotifyOfPropertyChange(() => CtrlSortIndexModeIcon);
                NotifyOfPropertyChange(() => CtrlDiagramHeaderBrush);
                NotifyOfPropertyChange(() => IsCtrlDiagramSettingPaneVisibility);
                NotifyOfPropertyChange(() => IsCtrlSortIndexEditMode);
                NotifyOfPropertyChange(() => CheckHierarchyEnabled);
            }
        }

        /// <summary>
        /// The setter has no equality check, so assigning the same number again still raises a
        /// change notification.
        /// </summary>
        public int NextCtrlSortIndexNumber
        {
            get { return _nextCtrlSortIndexNumber; }
            set
            {
                _nextCtrlSortIndexNumber = value;
                NotifyOfPropertyChange(() => NextCtrlSortIndexNumber);
            }
        }

        public int NextNetworkSortIndexNumber
        {
            get { return _nextNetworkSortIndexNumber; }
            set
            {
                _nextNetworkSortIndexNumber = value;
                NotifyOfPropertyChange(() => NextNetworkSortIndexNumber);
            }
        }

        public bool IsNextNetworkSortIndexNumberVisible
        {
            get { return _isNextNetworkSortIndexNumberVisible; }
            set
            {
                _isNextNetworkSortIndexNumberVisible = value;
                NotifyOfPropertyChange(() => IsNextNetworkSortIndexNumberVisible);
            }
        }

        public bool IsNextCtrlSortIndexNumberVisible
        {
            get { return _isNextCtrlSortIndexNumberVisible; }
            set
            {
                _isNextCtrlSortIndexNumberVisible = value;
                NotifyOfPropertyChange(() => IsNextCtrlSortIndexNumberVisible);
            }
        }

        public bool IsNetworkReviewButtonEnabled
        {
            get { return _isNetworkReviewButtonEnabled; }
            set
            {
                _isNetworkReviewButtonEnabled = value;
                NotifyOfPropertyChange(() => IsNetworkReviewButtonEnabled);
            }
        }

        /// <summary>
        /// In edit mode a new SolidColorBrush is created on each read; otherwise the shared
        /// AccentBrushMain is returned.
        /// </summary>
        public System.Windows.Media.Brush CtrlDiagramHeaderBrush
        {
            get
            {
                if (_isCtrlSortIndexEditMode)
                    return new System.Windows.Media.SolidColorBrush(Const.SortIndexModeHeaderColor);
                else
                    return AccentBrushMain;
            }
        }

        public System.Windows.Media.Brush NetworkDiagramHeaderBrush
        {
            get
            {
                // Review mode is tested first, so it wins over sort-index edit. With review true
                // and edit true the result is NetworkReviewModeHeaderColor. With review false and
                // edit true it is SortIndexModeHeaderColor. With both false it is AccentBrushMain.
                if (_isNetworkDiagramReview)
                    return new System.Windows.Media.SolidColorBrush(Const.NetworkReviewModeHeaderColor);
                if (_isNetworkSortIndexEditMode)
                    return new System.Windows.Media.SolidColorBrush(Const.SortIndexModeHeaderColor);
                else
                    return AccentBrushMain;
            }
        }

        /// <summary>
        /// Review mode and its three sub-modes. Each sub-mode setter acts on the diagram only when
        /// its flag is switched on.
        /// </summary>
        private bool _isNetworkDiagramReview = false;
        private bool _isNetworkDiagramReviewC2CMode = false;
        private bool _isNetworkDiagramReviewShowSourceMode = false;
        private bool _isNetworkDiagramReviewShowTargetMode = false;

        public bool IsNetworkDiagramReview
        {
            get
            {
                return _isNetworkDiagramReview;
            }
            set
            {
                _isNetworkDiagramReview = value;
                // As with the control edit mode, the flag is set before
                // SwitchNetworkDiagramReviewMode runs, so the pane, brush and icon members
                // notified afterwards reflect the new review state.
                SwitchNetworkDiagramReviewMode(_isNetworkDiagramReview);

                NotifyOfPropertyChange(() => IsSettingPaneEnabled);
                NotifyOfPropertyChange(() => SettingPaneSizeEnabled);
                NotifyOfPropertyChange(() => SettingPaneCommentEnabled);
                NotifyOfPropertyChange(() => CanChangeConnectionType);
                NotifyOfPropertyChange(() => CheckNetworkEnabled);
                NotifyOfPropertyChange(() => IsNetworkDiagramReview);
                NotifyOfPropertyChange(() => IsNetworkDiagramSettingPaneVisibility);
                NotifyOfPropertyChange(() => NetworkDiagramHeaderBrush);
                NotifyOfPropertyChange(() => SettingPaneStyleEnabled);
                NotifyOfPropertyChange(() => ReviewModeIcon);
            }
        }

        public bool IsNetworkDiagramReviewC2CMode
        {
            get
            {
                return _isNetworkDiagramReviewC2CMode;
            }
            set
            {
                _isNetworkDiagramReviewC2CMode = value;

                // Only turning the mode on calls ShowOrHideC2CConnections(true, true). Setting it
                // to false updates the flag and its icon but leaves the shown connections as they
                // are.
                if (_isNetworkDiagramReviewC2CMode)
                {
                    ShowOrHideC2CConnections(true, true);
                }

                NotifyOfPropertyChange(() => IsNetworkDiagramReviewC2CMode);
                NotifyOfPropertyChange(() => ReviewModeC2CIcon);
            }
        }

        public bool IsNetworkDiagramReviewShowSourceMode
        {
            get
            {
                return _isNetworkDiagramReviewShowSourceMode;
            }
            set
            {
                _isNetworkDiagramReviewShowSourceMode = value;

                // Source mode passes true to ShowConnectionsOfSelectedNodesOfReview, while target
                // mode below passes false. As with C2C, setting the flag to false makes no call.
                if (_isNetworkDiagramReviewShowSourceMode)
                {
                    ShowConnectionsOfSelectedNodesOfReview(true);
                }

                NotifyOfPropertyChange(() => IsNetworkDiagramReviewShowSourceMode);
                NotifyOfPropertyChange(() => ReviewModeSourceIcon);
            }
        }

        public bool IsNetworkDiagramReviewShowTargetMode
        {
            get
            {
                return _isNetworkDiagramReviewShowTargetMode;
            }
            set
            {
                _isNetworkDiagramReviewShowTargetMode = value;

                if (_isNetworkDiagramReviewShowTargetMode)
                {
                    ShowConnectionsOfSelectedNodesOfReview(false);
                }

                NotifyOfPropertyChange(() => IsNetworkDiagramReviewShowTargetMode);
                NotifyOfPropertyChange(() => ReviewModeTargetIcon);
            }
        }

        public ImageSource CtrlSortIndexModeIcon
        {
            get
            {
                // Builds a new BitmapImage from an application pack URI on each read: the down
                // image while control sort-index edit mode is on, and the up image otherwise.
                ImageSource returnValue = null;
                if (_isCtrlSortIndexEditMode)
                {
                    returnValue = new BitmapImage(new Uri(@"pack://application:,,,/Images/sort-index-down.png"));
                }
                else
                {
                    returnValue = new BitmapImage(new Uri(@"pack://application:,,,/Images/sort-index-up.png"));
                }
                return returnValue;
            }
        }
    }
}
