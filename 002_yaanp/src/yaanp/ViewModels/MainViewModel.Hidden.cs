using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using Caliburn.Micro;
using Common.DataStruct;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Taskbar;
using Newtonsoft.Json.Bson;
using NPOI.SS.Formula.Functions;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Importer;
using yaanp.Models;
using yaanp.UiUtilities;
using WindowStartupLocation = Telerik.Windows.Controls.WindowStartupLocation;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 純辅助性变量，保存一些其他变量或常数(Auxiliary Variable)

        #region 辅助性的标志变量(Flag Variable)

        #endregion

        #region 报告导出(Report Related)

        #endregion

        #region 导入(import)

        #endregion

        #endregion
        #region AHP相关辅助变量（Assist veriable of AHP）
        
        #endregion

        #region 构成模型的主要数据(the models's main Data)

        #endregion

        #region Import and update

        #endregion

        #region License相关

        #endregion

        #region 版本信息(Version)

        #endregion

        #region Windows相关

        #endregion
        #region 层次模型与专家集合用以模型间转换And行为定义的扩展(Extends the DataType)

        #endregion
        #region Page business(界面相关行为)

        #region pages(界面页相关)

        #region 结果展示(Result Content)

        #region 隶属度(Membership)

        #endregion

        #endregion

        #endregion
        #endregion

        #region 服务绑定或跳转属性(Method Service or Targeting Through Props)

        #region MainModel相关

        #endregion

        #region WorkerJobAndStatusBarUI

        #endregion

        #region 功能区定义(Function area definition)

        #region ToolBar In Ribbionbar

        #region 字体定义(Font style)

        #endregion

        #endregion

        #region Pages(关联页面)

        #region Main Content(主载体)

        #endregion

        #region 导出(Export content)

        #endregion

        #region 权重分布选项卡相关（About WeightDistributionTabItem）

        #endregion

        #region 通过输入框进行的过滤(filtrated By TextBoxes)

        #endregion

        #region Options设置相关

        #endregion

        #region 用于显示的数据集

        #region WeightDistribution(权重分布数据集)

        #endregion

        #region Fce专家权重数据集

        #endregion

        #endregion

        #region WndHome8Operation BackStage data sources(后台数据源)

        #endregion

        #endregion

        #region 界面外观UI(Page Design)

        #region 背板舞台相关UI

        #endregion

        #region 辅助性视图的定义

        #endregion

        #region 状态栏UI

        #endregion

        #endregion

        #region 后台视图交互(backStage interactive)

        #endregion

        #region Ribbon Button Properties

        #endregion

        #region 不太重要的属性

        #endregion

        #region 数据及控制相关属性

        #region 原始数据UI相关

        #region Testee区域

        #endregion

        #region Result区域

        #endregion

        #region OriginalData(原始数据相关属性)

        #region 过滤相关

        #endregion

        #endregion

        #endregion

        #region 模型层次结构及可行性检测

        #endregion
        
        #region 结果相关

        #region 隶属度算子和结果相关

        #endregion

        #region  隶属度结果列是否固定

        #endregion
        #endregion

        #region 图表相关

        #region 结果显示选项卡相关

        #endregion

        #endregion

        #endregion
        #region 诊断与消息管理(事件系统)

        #region 计时器相关(DispatcherTimer)

        #endregion

        #endregion

        #region 更新相关

        #endregion

        #endregion
        #endregion

        #region Startup Methods

        #endregion

        #region 发起的事件(on  Triggerd)
        /// <summary>
        /// 移除受测对象的行为.
        /// </summary>
        /// <param name="sender"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveTestee(object sender)
        {
            #region 警告提示

            // Removal is refused when there is no list or only one testee left, so at least one
            // testee always stays in the list. The method returns before any data changes.
            if (TesteeNames == null || TesteeNames.Count <= 1)
            {
                var attention = Application.Current.Resources[GetString(8658)].ToString();
                var canNotOperation = Application.Current.Resources[GetString(8714)].ToString();
                var canNotOperationTail = Application.Current.Resources[GetString(8770)].ToString();
                MessageBox.Show(string.Concat(canNotOperation, GetString(8826), canNotOperationTail), attention, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                return;
            }

            #endregion

            // The testee to remove comes from the Tag of the clicked ribbon button. Any other
            // sender, or a Tag that is not a string, does nothing and shows no message.
            var button = sender as RadRibbonButton;
            if (button == null || !(button.Tag is string))
            {
                return;
            }

            var testeeName = button.Tag.ToString();

            var hintMessageBoxDialogHeader = Application.Current.Resources[GetString(8832)].ToString();
            var hintHead = Application.Current.Resources[GetString(8882)].ToString();
            var hintMiddle = Application.Current.Resources[GetString(8924)].ToString();
            var hintTail = Application.Current.Resources[GetString(8966)].ToString();
            var hintMessageBoxDialogString = string.Concat(new[]
            {
                hintHead, GetString(9008), testeeName, GetString(9008), hintMiddle, GetString(8826), hintTail
            });

            // Only an explicit No cancels. The dialog offers Yes and No only, so any other result
            // goes on with the removal.
            if (MessageBox.Show(hintMessageBoxDialogString, hintMessageBoxDialogHeader, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            // Matches are collected first and removed after the scan, see below.
            var otherDeletedFceDatafiles = new List<FCEModel>();

            // Only files that hold exactly one testee are dropped. A file with several testees
            // stays whole, even if one of them has the confirmed name, so that testee can still
            // come back when the list is rebuilt below.
            foreach (var fceModel in _model.FceDataImported)
            {
                // A null Testees array, or one with zero or several entries, is skipped here, so
                // multi-testee files are never removed by this method.
                if (fceModel.Testees == null || fceModel.Testees.Length != 1)
                {
                    continue;
                }

                var testeeOne = fceModel.Testees[0];
                // The object cast compares the reference directly, so any equality operator
                // defined on the testee type is bypassed.
                if ((object)testeeOne == null)
                {
                    continue;
                }

                // A name too short for the two-character skip, or a null Name, ends up here. That
                // file is then left in place rather than stopping the whole removal.
                try
                {
                    var arrayIndex = testeeOne.Name.IndexOf(GetString(9014));
                    // The name is compared without its id prefix. The code skips two characters
                    // past the marker, so the marker is taken to be two characters long. If there
                    // is no marker, the whole name is compared with the button Tag.
                    var stra = arrayIndex < 0 ? testeeOne.Name : testeeOne.Name.Substring(arrayIndex + 2);

                    if (stra == testeeName)
                    {
                        otherDeletedFceDatafiles.Add(fceModel);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Removal happens in a second pass because removing items from FceDataImported while
            // the loop above enumerates it would make the enumerator throw.
            foreach (var fceModel in otherDeletedFceDatafiles)
            {
                _model.FceDataImported.Remove(fceModel);
            }

            // Despite its name, this list holds each distinct full testee name once, in the order
            // first seen across the remaining files.
            var repeatedTesteeName = new List<string>();
            var repeatedTesteeText = new List<TextPair>();

            // Rebuilds the testee list from every remaining file, single or multi-testee.
            // Duplicates are found by the full stored name, id included, so two testees with the
            // same display text but different ids each get an entry.
            foreach (var fceModel in _model.FceDataImported)
            {
                var testees = fceModel.Testees;
                for (var index = 0; index < testees.Length; index++)
                {
                    var testee = testees[index];
                    // List.Contains makes this quadratic in the number of distinct names, which is
                    // fine for the sizes of an imported expert set.
                    if (!repeatedTesteeName.Contains(testee.Name))
                    {
                        repeatedTesteeName.Add(testee.Name);
                    }
                }
            }

            // Splits each stored name into an id and display text. Example: with the marker at
            // index 3 in a 10-character name, the id is characters 0–2 and the text is characters
            // 5–9. With no marker, the id stays empty and the text is the whole name.
            foreach (var idNames in repeatedTesteeName)
            {
                var testeeArrayIndexOf = idNames.IndexOf(GetString(9014));
                var text = "";
                var idNumber = "";

                if (testeeArrayIndexOf < 0)
                {
                    text = idNames;
                }
                else
                {
                    idNumber = idNames.Substring(0, testeeArrayIndexOf);
                    text = idNames.Substring(testeeArrayIndexOf + 2);
                }

                repeatedTesteeText.Add(new TextPair(text, idNumber));
            }

            // Replaces the collection instead of editing it, so anything bound to the old instance
            // must be rebound. The filter view below does this.
            TesteeNames = new ObservableCollection<TextPair>(repeatedTesteeText);

            // A new CollectionViewSource is built over the new collection with the same
            // TesteeFilter, so the text already typed in the filter box still applies to the
            // rebuilt list.
            _filteredTestee = new CollectionViewSource();
            _filteredTestee.Filter += TesteeFilter;
            _filteredTestee.Source = TesteeNames;
            // ItemsSource is cleared first so the list box drops the old view before it takes the
            // new one.
            _listBoxTestee.ItemsSource = null;
            _listBoxTestee.ItemsSource = _filteredTestee.View;

            var alertCaption = Application.Current.Resources[GetString(8658)].ToString();
            var alertHead = Application.Current.Resources[GetString(9022)].ToString();
            var alertTail = Application.Current.Resources[GetString(9076)].ToString();
            var alertMessage = string.Concat(new[]
            {
                alertHead, GetString(9008), testeeName, GetString(9008), alertTail
            });

            // The confirmation alert is shown for 3000 ms, only after the list and its view have
            // been rebuilt.
            UiUtilities.UiUtilities.ShowDesktopAlert(alertCaption, alertMessage, 3000);
        }

        #endregion

    }

}
