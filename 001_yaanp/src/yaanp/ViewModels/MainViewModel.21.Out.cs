// Out of the build: ImportExpertsDatasFromAnpXls of MainViewModel.21, moved unchanged. Its error text starts with
// MessageText.ImportExcelExceptionDetail, which nothing declares and whose text no caller shows; its only caller,
// ImportAhpXls, stays out for the decoder (MainViewModel.21.Hidden.cs).
using System;
using System.Collections.Generic;
using System.Windows;
using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        ///     导入xls表格数据
        /// </summary>
        /// <param name="filenames">要导入的文件列表</param>
        /// <param name="isNew"></param>
        /// <param name="importedNumber"></param>
        /// <param name="errorMsgs"></param>
        private bool ImportExpertsDatasFromAnpXls(string[] filenames, bool isNew, out int importedNumber,
            out List<string> errorMsgs)
        {
            var importDataErrors = new List<string>();
            try {
                // Any exception from reading the judgement data becomes one error message, and
                // importedNumber is then reported as 0.
                ImportAnpJudgementMatrixDataFromXls(filenames);

                importedNumber = _importedExportNumber;
                errorMsgs = importDataErrors;
                return true;
            }
                
            catch (Exception exc)
            {
                importDataErrors.Add(MessageText.ImportExcelExceptionDetail + exc.Message);
                errorMsgs = importDataErrors;
                importedNumber = 0;
                return false;
            }
        }
    }
}
