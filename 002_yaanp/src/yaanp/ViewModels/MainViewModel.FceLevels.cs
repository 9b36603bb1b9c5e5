using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Caliburn.Micro;
using Microsoft.WindowsAPICodePack.Taskbar;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Properties

        #endregion

        #region Methods and public functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetLevelsFromText(string levelTexts)
        {
            // Splits on ';' and then drops the final element, so the input is expected to end with
            // ';' (for example "Low;Mid;High;" gives three levels). Text without a trailing ';'
            // loses its real last level. An empty string splits into one empty entry, which is
            // then removed, leaving an empty list.
            var levelValues = new List<string>(levelTexts.Split(';'));
            levelValues.RemoveAt(levelValues.Count - 1); // Exclude the last "";
            return levelValues;
        }

        /// <summary>
        /// Returns the 1-based position of item among levelValues, or -1 when no entry matches.
        /// Both sides are trimmed before comparing, so " Mid" matches "Mid". With duplicate
        /// entries, the first match wins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetLevelNumberByString(List<string> levelValues, string item)
        {
            for (int i = 0; i < levelValues.Count; i++)
            {
                if (levelValues[i].Trim() == item.Trim())
                {
                    return (i+1);
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns -1 for a null or empty list, or when no entry matches both names. Every matching
        /// entry has its SameNumber incremented as a side effect, so calling this twice for the
        /// same pair advances the count twice. When several entries match, the value from the last
        /// one is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetNumberIfDuplicate(List<QuesNameInfo> quesNameInfos, string tName, string eName)
        {
            int sameNum = -1;
            if (quesNameInfos == null || quesNameInfos.Count <= 0)
            {
                return -1;
            }
            foreach (var quesNameInfo in quesNameInfos)
            {
                // Uses ordinal, case-sensitive string equality. TesteeName and ExpertName are
                // dereferenced, so a null name on an entry throws.
                if (quesNameInfo.TesteeName.Equals(tName) && quesNameInfo.ExpertName.Equals(eName))
                {
                    quesNameInfo.SameNumber++;
                    sameNum = quesNameInfo.SameNumber;
                }
            }
            return sameNum;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FceFuzzyIntAlgorithmHelpClicked()
        {
            string localizationPath = Application.Current.Resources["HelpDeployPath"].ToString();
            PdfHelpWndHelper.ShowHelpWnd(_model.AppWindowMain, localizationPath, 
                System.Windows.Forms.Application.StartupPath + Urls.HelpFilenameOfFceFuzzyIntegration, Urls.HelpPageOfFceFuzzyIntegration);
        }

        #endregion

    }
}
