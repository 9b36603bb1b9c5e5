/*
 * Switches the UI language by setting thread cultures and replacing the string resource dictionary
 * merged into the application resources. ChangeLanguage maps _selectedLanguage to a language name,
 * calls SetLanguage, saves the choice to the settings file, refreshes docking pane and non-UI
 * strings, then offers a restart. LoadLangSettings reads the saved name at startup, sets
 * SelectedLanguage and calls SetLanguage. Two helpers mark influence between nodes in a boolean
 * matrix whose rows and columns follow the order of an id array.
 */
using AnpLib.Common;
using Caliburn.Micro;
using System;
using System.Windows;
using yaanp.Controls;
using System.Globalization;
using System.Threading;
using yaanp.Views;
using System.Runtime.CompilerServices;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region language functions


        // Set the influence by the given Ids
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetInfluenceByNodeIds(IdTextPair[] idOfNodes, bool[,] influenceMatrix, string sourceId, string targetId)
        {
            // Both indices come from the same linear search, so the matrix must be laid out in
            // idOfNodes order. An unknown id yields -1 and the pair is skipped. Example: with ids
            // [a, b, c], source c and target a set [2, 0].
            int sourceIndex = GetArrayIndexByNodeId(idOfNodes, sourceId);
            int targetIndex = GetArrayIndexByNodeId(idOfNodes, targetId);
            if (sourceIndex >= 0 && targetIndex >= 0)
            {
                // Entries are only ever set to true here, never cleared.
                influenceMatrix[sourceIndex, targetIndex] = true;
            }
        }

        // Get array index by node id
        [MethodImpl(MethodImplOptions.NoInlining)]
        int GetArrayIndexByNodeId(IdTextPair[] idOfNodes, string id)
        {
            // The scan returns the first match, so a duplicate id always resolves to its lowest
            // index.
            for (int i = 0; i < idOfNodes.Length; i++)
            {
                if (idOfNodes[i].Id.Equals(id))
                {
                    return i;
                }
            }
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetLanguage(string fileName)
        {
            // The chart receives the name before any rewrite of "CN".
            if (_resultChartMain != null)
            {
                _resultChartMain.SetLanguage(fileName);
            }

            // "CN" is rewritten to "zh-cn" so the resource file loaded is StrRes.zh-cn.xaml; "EN"
            // keeps its name and loads StrRes.EN.xaml (there is no StrRes.en-US.xaml). Any other
            // name leaves the thread cultures unchanged.
            if (fileName.Equals("CN"))
            {
                fileName = "zh-cn";
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-cn");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-cn");
            }
            else if (fileName.Equals("en-US"))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            }
            else if (fileName.Equals("EN"))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            }

            // This stays null if loading fails. The error is shown and the merged dictionaries are
            // left as they were, so the previous language's strings remain.
            ResourceDictionary rdic = null;
            try
            {
                rdic = Application.LoadComponent(
                    new Uri($"StrRes.{fileName}.xaml", UriKind.Relative) as Uri
                ) as ResourceDictionary;
            }
            catch (Exception ex)
            {
                if (_mainViewWindow != null)
                {
                    MessageBox.Show(_mainViewWindow, $"{ex.Message}\nType: {ex.GetType()}", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show($"{ex.Message}\nType: {ex.GetType()}", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            if (rdic != null)
            {
                // Remove the previously merged string dictionary before adding the new one.
                if (Application.Current.Resources.MergedDictionaries.Count > 0)
                {
                    // Only one string dictionary is merged at a time, the last one (App.xaml merges
                    // it after the bootstrapper's and the hidden-string token dictionaries, which
                    // stay); removing it first keeps keys from an earlier language from shadowing
                    // the new one.
                    Application.Current.Resources.MergedDictionaries.RemoveAt(Application.Current.Resources.MergedDictionaries.Count - 1);
                }
                // The new dictionary goes at the end, where WPF looks first among merged
                // dictionaries.
                Application.Current.Resources.MergedDictionaries.Add(rdic);
            }
        }

        // Change language ui
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ChangeLanguage()
        {
            string langStr = "";

            // When both radio flags are set, the choice is ambiguous, so nothing changes.
            if (_isRadioButtonLanguageChineseChecked && _isRadioButtonLanguageEnglishChecked)
            {
                return;
            }

            // 0 maps to "CN", 1 to "EN", and any other value to "zh-cn". SetLanguage loads "zh-cn"
            // directly but leaves the thread cultures unchanged for it.
            int setSeletedLanguage = _selectedLanguage;

            if (setSeletedLanguage == 0)
            {
                langStr = "CN";
                IsChinese = true;
            }
            else if (setSeletedLanguage == 1)
            {
                langStr = "EN";
                IsChinese = false;
            }
            else
            {
                langStr = "zh-cn";
                IsChinese = true;
            }

            SetLanguage(langStr);

            // Set settings
            try
            {
                Common.Settings.Settings settings = new Common.Settings.Settings(Const.ConfigFilePathname);
                // The stored value is normalised to "CN" so that LoadLangSettings recognises it on
                // the next start.
                if (langStr.Equals("zh-cn"))
                    langStr = "CN";

                settings.SetValueByKey("language", langStr);
            }
            catch (Exception)
            {
                if (_mainViewWindow != null)
                {
                    MessageBox.Show(_mainViewWindow, "Error to write Setting xml file.", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show("Error to write Setting xml file.", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // On a save failure the new strings are already applied, but the pane headers are
                // not refreshed and no restart is offered.
                return;
            }

            ApplyDockingPaneHeaderLangString();
            ApplyNoneUiLangString();

            if (_mainViewWindow != null)
            {
                // These keys are read after SetLanguage, so the restart prompt appears in the
                // newly chosen language.
                string dialogHeader = Application.Current.Resources["Restart"].ToString();
                string dialogMsg = Application.Current.Resources["GetRestart"].ToString();

                MessageBoxResult result = MessageBox.Show(_mainViewWindow, dialogMsg, dialogHeader, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // TryCloseAsync is not awaited, so Restart runs straight after the close
                    // request.
                    TryCloseAsync();
                    Restart();
                }
            }
        }

        /// <summary>
        /// Load Language settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool LoadLangSettings()
        {
            string langStr = "";
            try
            {
                // A missing key returns false before SetLanguage runs, so SelectedLanguage and the
                // resources stay untouched. Only an exception falls back to "CN".
                langStr = (string)new Common.Settings.Settings(Const.ConfigFilePathname).GetValueByKey("language");
                if (langStr == null)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                langStr = "CN";
            }

            if (langStr.Equals("CN"))
            {
                SelectedLanguage = 0;
            }
            else if (langStr.Equals("EN"))
            {
                SelectedLanguage = 1;
            }
            else
            {
                // An unknown stored value selects index 0, yet SetLanguage still receives the raw
                // string and tries to load StrRes.<value>.xaml.
                SelectedLanguage = 0;
            }

            // This loads the strings without saving or prompting for a restart, unlike
            // ChangeLanguage.
            SetLanguage(langStr);

            return true;
        }

        #endregion
    }
}
