using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using System.Timers;
using System.ComponentModel;

using Rectangle = System.Windows.Shapes.Rectangle;


using yaanp.Controls.ViewModels;

using Telerik.Windows;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;

using Telerik.Documents.SpreadsheetStreaming;

using NPOI.HSSF.UserModel;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Microsoft.WindowsAPICodePack.Taskbar;
using Caliburn.Micro;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.Controls
{
    /// <summary>
    /// ResultChartCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ResultChartCtrl : UserControl
    {

        /// <summary>
        /// Sets the bar to 100 and clears the taskbar indicator. Nothing happens when the
        /// DataContext is not the expected view model, including the taskbar reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FinishProgressShow()
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.ProgressValue = 100;
                if (_taskbarManager is null)
                {
                    // The taskbar manager is fetched lazily on first use and cached for later
                    // calls.
                    _taskbarManager = TaskbarManager.Instance;
                }
                _taskbarManager.SetProgressState(TaskbarProgressBarState.NoProgress);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TaskbarIndeterminate()
        {
            if (_taskbarManager is null)
            {
                _taskbarManager = TaskbarManager.Instance;
            }
            _taskbarManager.SetProgressState(TaskbarProgressBarState.Indeterminate);
        }

        /// <summary>
        /// val is a percentage; the taskbar is given a maximum of 100, so 45 shows 45/100.
        /// Switching to Normal here also ends any earlier Indeterminate state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetProgressValue(int val)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.ProgressValue = val;
                if (_taskbarManager is null)
                {
                    _taskbarManager = TaskbarManager.Instance;
                }
                _taskbarManager.SetProgressState(TaskbarProgressBarState.Normal);
                _taskbarManager.SetProgressValue(val, 100);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetIndicatorText(string text)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.BusyContentString = text;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubProgressValue(int val)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.ProgressValueSub = val;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubIndicatorText(string text)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.SubBusyContentString = text;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubProgressIsIndeterminate(bool isIndeterminate)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.IsSubProgressIndeterminate = isIndeterminate;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableStopAndSuspendButton(bool isEnabled)
        {
            if (DataContext is ResultChartCtrlViewModel viewModel)
            {
                viewModel.IsStopButtonEnabled = isEnabled;
                viewModel.IsSuspendButtonEnabled = isEnabled;
            }
        }

        /// <summary>
        /// The Xls* writers are no-ops while no worksheet is current, so callers need not check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetStyleName(int row, int column, string styleName)
        {
            if (_currentWorksheet != null)
            {
                _currentWorksheet.Cells[row, column].SetStyleName(styleName);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsMerge(Telerik.Windows.Documents.Spreadsheet.Model.CellIndex beginCell, Telerik.Windows.Documents.Spreadsheet.Model.CellIndex endCell)
        {
            if (_currentWorksheet != null)
            {
                _currentWorksheet.Cells[beginCell, endCell].Merge();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetValueAsText(int row, int column, string text)
        {
            if (_currentWorksheet != null)
            {
                if (text is not null)
                {
                    _currentWorksheet.Cells[row, column].SetValueAsText(text);
                }
                else
                {
                    // A null string is written as empty text so the cell is cleared instead of
                    // keeping an older value.
                    _currentWorksheet.Cells[row, column].SetValueAsText("");
                }
            }
        }

        /// <summary>
        /// Unlike XlsSetValueAsText, SetValue lets the spreadsheet interpret the string, so "12"
        /// can become a number; null still becomes empty text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetValue(int row, int column, string text)
        {
            if (_currentWorksheet != null)
            {
                if (text is not null)
                {
                    _currentWorksheet.Cells[row, column].SetValue(text);
                }
                else
                {
                    _currentWorksheet.Cells[row, column].SetValueAsText("");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void XlsSetValueAsDouble(int row, int column, double val)
        {
            if (_currentWorksheet != null)
            {
                _currentWorksheet.Cells[row, column].SetValue(val);
            }
        }

    }
}
