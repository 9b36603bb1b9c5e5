using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using AnpLib;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using Window = System.Windows.Window;
using yaanp.Models;
using Common;
using static AnpLib.Constants;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region ステータスバー

        /// <summary>
        /// ステータスバーのバージョン表示文字列を反映する
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyChangeToVersionTextOfStatusBar()
        {
            try
            {
                // A resource value of "None" means no version text, so the status bar is left
                // blank; the lookup runs twice, once for the test and once for the value.
                VersionMessageTextOfStatusBar = UiLanguageResourceManager.ResourceManager.GetString(_model.StatusVersionText).Equals("None")
                    ? ""
                    : UiLanguageResourceManager.ResourceManager.GetString(_model.StatusVersionText);
            }
            catch (Exception ex)
            {
                // Any failure in the lookup is shown to the user with its stack trace instead of
                // being rethrown, and the previous status text stays unchanged.
                MessageBox.Show(_mainViewWindow, "An error occurred: " + ex.Message + "\r\n" + ex.StackTrace, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region ダイアグラム

        #region アウトライン

        #region アウトライン更新処理

        #endregion

        #endregion

        #endregion
    }
}
