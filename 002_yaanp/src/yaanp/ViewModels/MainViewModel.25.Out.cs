// Out of the build: members of MainViewModel.25 moved unchanged. They read MainModel.CurrentSetting.LanguageSettingModel
// .GetTranslation(key), a settings/translation holder that nothing declares (another program's); nothing
// binds or calls these three properties.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management;
using System.Security.Cryptography;
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.Win32;
using Newtonsoft.Json;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Telerik.Documents.SpreadsheetStreaming;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Application = System.Windows.Forms.Application;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using yaanp.DataStructures;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
    /// <summary>
    ///   FceResultLeftPaneDataGridView 的 header
    /// </summary>
    public string FceResultLeftPaneHeader => Model.CurrentSetting.LanguageSettingModel
      .GetTranslation(@"_一层准则的权重").ToString();

    /// <summary>
    ///   FceResultRightPaneDataGridView 的 header
    /// </summary>
    public string FceResultRightPaneHeader => Model.CurrentSetting.LanguageSettingModel
      .GetTranslation(@"_二层准则的权重").ToString();

    /// <summary>
    ///   用于第一次显示时候的结果显示的表格头
    /// </summary>
    public string WeightsText
    {
      get
      {
        string s;
        // The header text switches on the private field, not the IsAhp property. Setting IsAhp
        // notifies only IsAhp, so bindings to WeightsText are not refreshed by that setter.
        if (_isAhp)
        {
          s = Model.CurrentSetting.LanguageSettingModel
            .GetTranslation(@"WeightsEquations_Premise_ApplicationOfAhp").ToString();
        }
        else
        {
          s = Model.CurrentSetting.LanguageSettingModel.GetTranslation(@"WeightsEquations_Premise_NotApplicationOfAhp")
            .ToString();
        }

        return s;
      }
    }

    }
}
