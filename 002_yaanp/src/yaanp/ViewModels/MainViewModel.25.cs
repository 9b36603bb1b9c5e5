/*
 * UI-bound state for the main screen, each property raising a change notification on set so bound
 * views update. The settable properties read and write private backing fields; some setters have
 * side effects. Changing the decimal-digit count refreshes the original-data grid and recomputes
 * criterion standard values. The three fuzzy-integration flags also set the current integration
 * algorithm. The weight-sum check, the format string and the header texts are computed again on
 * every read, from the weight vectors, the digit count and the language setting.
 */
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
    ///   当前 excel sheet2 中专家名字
    /// </summary>
    public string OriDataCurrentSelectedExpert
    {
      get => _oriDataCurrentSelectedExpert;
      set
      {
        _oriDataCurrentSelectedExpert = value;
        NotifyOfPropertyChange(() => OriDataCurrentSelectedExpert);
      }
    }

    /// <summary>
    ///   是否为百分制分数
    /// </summary>
    public bool IsCentesimalGrade
    {
      get => _isCentesimalGrade;
      set
      {
        _isCentesimalGrade = value;
        NotifyOfPropertyChange(() => IsCentesimalGrade);
      }
    }

    /// <summary>
    ///   原始数据小数位数
    /// </summary>
    public int OriDataDigitalNumber
    {
      get => _oriDataDigitalNumber;
      set
      {
        _oriDataDigitalNumber = value;
        // The loop runs once per item of FceOriData, so the grid is refreshed once per item and
        // standard values are recomputed for each item's Text; with an empty collection nothing is
        // refreshed or recomputed, but both notifications below still fire.
        foreach (var o in FceOriData)
        {
          // The flag is true only while Refresh runs and is reset right after it, so code reading
          // it can tell a refresh started from this setter apart from others.
          _isRefreshOriDataGridView = true;
          _gridViewOriData.Refresh();
          _isRefreshOriDataGridView = false;
          RefreshCriterionStdValueOfCurrentSurvey(o.Text, FceOriData);
        }

        NotifyOfPropertyChange(() => OriDataDigitalNumber);
        // The weight format string is built from the digit count, so its bindings must be told to
        // re-read it too.
        NotifyOfPropertyChange(() => DataFormatStringOfWeights);
      }
    }

    /// <summary>
    ///   是否准备好开始计算了，显示计算结果
    /// </summary>
    public bool IsReadyToCalc
    {
      get => _isReadyToCalc;
      set
      {
        _isReadyToCalc = value;
        NotifyOfPropertyChange(() => IsReadyToCalc);
      }
    }

    /// <summary>
    ///   是否符合 Ahp 的方式
    /// </summary>
    public bool IsAhp
    {
      get => _isAhp;
      set
      {
        _isAhp = value;
        NotifyOfPropertyChange(() => IsAhp);
      }
    }

    /// <summary>
    /// 不符合使用 Ahp时，一级准则的权重和计算结果不为 1
    /// </summary>
    public bool IsSumOfWeightNotEquals1
    {
      get
      {
        // With no weight vectors the sum is not checked and false is returned.
        if (_currentWeightVectors != null)
        {
          var s = 0d;
          foreach (var o in _currentWeightVectors)
          {
            s += o.Value;
          }

          // The comparison uses a 1e-6 tolerance so floating-point rounding does not count as a
          // mismatch: weights 0.3, 0.3, 0.4 sum to 1 and give false; 0.3, 0.3, 0.3 sum to 0.9 and
          // give true.
          return !(Math.Abs(s - 1) < 1e-6);
        }
        return false;
      }
    }

    /// <summary>
    /// The digit count becomes a fixed-point format: with 3 digits this yields "{0:F3}", which
    /// shows 0.12345 as 0.123.
    /// </summary>
    public string DataFormatStringOfWeights => "{0:F" + OriDataDigitalNumber + "}";

    /// <summary>
    ///   模糊综合评判所用到的权重
    /// </summary>
    public ObservableCollection<WeightVector> WeightsForFce
    {
      get => _weightsForFce;
      set
      {
        _weightsForFce = value;
        NotifyOfPropertyChange(() => WeightsForFce);
      }
    }

    /// <summary>
    ///   模糊综合评判所用到的等级论域
    /// </summary>
    public ObservableCollection<FceLevelType> LevelTypesForFce
    {
      get => _levelTypesForFce;
      set
      {
        _levelTypesForFce = value;
        NotifyOfPropertyChange(() => LevelTypesForFce);
      }
    }

    public string SelectedTesteeOfResult { get => _selectedTesteeOfResult;
      set
      {
        _selectedTesteeOfResult = value;
        NotifyOfPropertyChange(() => SelectedTesteeOfResult);
      }
    }
    public string SelectedTesteeMaxMembershipOfResult { get => _selectedTesteeMaxMembershipOfResult;
      set
      {
        _selectedTesteeMaxMembershipOfResult = value;
        NotifyOfPropertyChange(() => SelectedTesteeMaxMembershipOfResult);
      }
    }

    public int ResultSelectedTabIndex { get => _resultSelectedTabIndex;
      set
      {
        _resultSelectedTabIndex = value; 
        NotifyOfPropertyChange(() => ResultSelectedTabIndex);
      }
    }

    public int ResultMaxMembershipSelectedTabIndex { get => _resultMaxMembershipSelectedTabIndex;
      set
      {
        _resultMaxMembershipSelectedTabIndex = value;
        NotifyOfPropertyChange(() => ResultMaxMembershipSelectedTabIndex);
      }
    }

    public List<DataItemOfMembershipResult> MembershipResultsOfTestee { get => _membershipResultsOfTestee;
      set
      {
        _membershipResultsOfTestee = value;
        NotifyOfPropertyChange(() => MembershipResultsOfTestee);
      }
    }

    /// <summary>
    /// 所有数据经过 Ahp法计算了，保存在这里，用于查看结果
    /// </summary>
    public ObservableCollection<AhpElementScore> ScoresOfAllElementOfAhp { get => _scoresOfAllElementOfAhp; set
    {
      _scoresOfAllElementOfAhp = value;
      NotifyOfPropertyChange(() => ScoresOfAllElementOfAhp);
    } }

    public FceFuzzyIntegrationAlgoruthm CurrentFceFuzzyIntegrationAlgoruthm
    {
      get => _currentFceFuzzyIntegrationAlgoruthm;
      set
      {
        _currentFceFuzzyIntegrationAlgoruthm = value;
        NotifyOfPropertyChange(() => CurrentFceFuzzyIntegrationAlgoruthm);
      }
    }

    /// <summary>
    /// MaxMin 模糊合成方法，即用最大最小法来计算合成向量
    /// </summary>
    public bool IsFceFuzzyIntegrationMaxMin
    {
      get => _isFceFuzzyIntegrationMaxMin;
      set
      {
        _isFceFuzzyIntegrationMaxMin = value;
        // The algorithm changes only when the flag is set true; clearing the flag leaves the
        // previous algorithm in place. The backing field is written directly, so no notification
        // is raised for CurrentFceFuzzyIntegrationAlgoruthm.
        if (_isFceFuzzyIntegrationMaxMin) _currentFceFuzzyIntegrationAlgoruthm = FceFuzzyIntegrationAlgoruthm.MaxMin;
        NotifyOfPropertyChange(() => IsFceFuzzyIntegrationMaxMin);
      }
    }

    /// <summary>
    /// MaxWeightedMean 模糊合成方法，即用加权平均法来计算合成向量
    /// </summary>
    public bool IsFceFuzzyIntegrationMaxWeightedMean
    {
      get => _isFceFuzzyIntegrationMaxWeightedMean;
      set
      {
        _isFceFuzzyIntegrationMaxWeightedMean = value;
        // As with MaxMin, only a true value switches the algorithm, here to MaxWeightedMean, with
        // no notification for the algorithm property.
        if (_isFceFuzzyIntegrationMaxWeightedMean) _currentFceFuzzyIntegrationAlgoruthm = FceFuzzyIntegrationAlgoruthm.MaxWeightedMean;
        NotifyOfPropertyChange(() => IsFceFuzzyIntegrationMaxWeightedMean);
      }
    }

    /// <summary>
    /// MinSum 模糊合成方法
    /// </summary>
    public bool IsFceFuzzyIntegrationMinSum
    {
      get => _isFceFuzzyIntegrationMinSum;
      set
      {
        _isFceFuzzyIntegrationMinSum = value;
        // A true value selects MinSum. Whichever of the three flags was last set true decides the
        // current algorithm.
        if (_isFceFuzzyIntegrationMinSum) _currentFceFuzzyIntegrationAlgoruthm = FceFuzzyIntegrationAlgoruthm.MinSum;
        NotifyOfPropertyChange(() => IsFceFuzzyIntegrationMinSum);
      }
    }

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
        // The backing field is read here, not the property, and it picks one of two translation
        // keys. WeightsText raises no notification of its own, so a view must re-read it after
        // IsAhp changes.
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
