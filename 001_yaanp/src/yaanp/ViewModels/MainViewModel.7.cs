#region using

using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.Windows.Controls;
using System.Windows;
using System.Runtime.CompilerServices;
using AnpLib.Common;
using AnpLib.DataStructure;

using yaanp.FunctionDialogs;

using yaanp.Models;
#endregion

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {




        private List<MatrixCheckResult> _resultsOfMatrixCheck = null;

        private BackgroundWorker _workerMatrixCheck;
        private BackgroundWorker _currentBkWorker = null;
        private string _errorMsgOfBkgWorker = null;

        #region Matrix consistency

        [MethodImpl(MethodImplOptions.NoInlining)]
        void EndOfMatrixCheckTerminated()
        {
            IsBusy = false;

            _currentBkWorker = null;

            FinishProgressShow();
            UiUtilities.UiUtilities.ShowDesktopAlert(Application.Current.Resources["MatrixCheckCompleted"].ToString(), Application.Current.Resources["Terminated"].ToString());
        }
        #endregion
    }
}
