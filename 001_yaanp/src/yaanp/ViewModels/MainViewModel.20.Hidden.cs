using AnpLib.Common;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common.DataStruct;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using yaanp.Models;

namespace yaanp.ViewModels {
    public partial class MainViewModel : Screen {

        /// <summary>
        /// AHP 相対評価を回収する
        /// </summary>
        public void ImportSurvey() {
            // バージョン選択
            string importErrorMessage = "指定した相対評価が選択できませんでした。";
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = importErrorMessage + "\n例のデータ(.json)を選択してください";
            dialog.Multiselect = true;
            dialog.Filter = Lang.Message.SurveyFileFilter.ToString();
            // Nothing happens unless the user confirms the dialog with at least one file; the
            // backstage is closed before checking versions.
            if (dialog.ShowDialog(_model.MainWindow) == true) {
                if ((dialog.FileNames != null) && (dialog.FileNames.Length > 0)) {
                    IsBackstageOpen = false;
                    StartSurveyVersionIdCheck(dialog.FileNames);
                }
            }
        }

    }
}
