// Out of the build: RibbonCheckMatrixGroupClick and RibbonCheckMatrixSingleClick of MainViewModel.6, moved unchanged. They start
// the matrix check (StartMatrixCheckOfCalc), which is out with its result dialog WindowMatrixCheck (MainViewModel.7.Out.cs).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.MultiThreadCalc;
using yaanp.UiUtilities;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Group check runs over every expert without a readiness precondition. Matrices that are
        /// not ready are skipped one by one inside MatricesCheck.
        /// </summary>
        public void RibbonCheckMatrixGroupClick()
        {
            StartMatrixCheckOfCalc(true);
        }

        public void RibbonCheckMatrixSingleClick()
        {
            string caption = (string) Application.Current.Resources["P_MatrixCheckTitle"];
            // The single check needs a selected expert whose matrices are all ready. Otherwise the
            // user is told why and no calculation starts.
            if (_currentExpert == null)
            {
                MessageBox.Show((string) Application.Current.Resources["P_NoExpertSelected"], caption,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (!IsReady4SingleMatrixCheck(_currentExpert))
            {
                MessageBox.Show((string) Application.Current.Resources["P_ExpertMatricesNotReady"], caption,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            StartMatrixCheckOfCalc(false);
        }
    }
}
