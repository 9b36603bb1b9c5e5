/*
 * Holds the state for a fuzzy comprehensive evaluation workflow: imported survey models, objective
 * criterion settings, calculation inputs, per-unit and group results, membership results, element
 * scores and a survey count cap. New() resets only the Dirty flag and the current document
 * reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Common;
using Common.Utilities;
using yaanp.DataStructures;

namespace yaanp.Models
{
    public partial class MainModel
    {
        // 调查结果导入后的FCE模型集合
        public List<FCEModel> FceDataImported { get; set; }

        // 目标准则配置
        public List<ObjectiveCriterionSetting> ObjectiveCriterionSettings { get; set; }
        // FCE计算之用
        public List<FceModelForCalc> FceCalcData { get; set; }
        // FCE计算数据对应的结果
        public List<FceResultsOfUnit> FceCalcResults { get; set; }
        // FCE多被调查全体计算结果
        public List<FceResultsOfUnit> FceCalcAlternativesResults { get; set; }
        // FCE多被调查全体计算隶属度结果
        public List<FceMembershipResultOfUnit> FceCalcAlternativesMembershipResults { get; set; }
        // FCE多被调查全体计算指标得分
        public List<FceResultOfAllAhpElement> ElementsScoreOfTestees { get; set; }
        // 最大调查份数（由License确定）
        public int MaxSurveyNumber { get; set; }

        /// <summary>
        /// 新建
        /// </summary>
        public void New()
        {
            // Setting Dirty to false means the fresh state starts with no pending changes
            // recorded.
            Dirty = false;
            // Only the document reference is cleared here; the FCE lists and MaxSurveyNumber keep
            // whatever values they held before New() was called.
            _currentDocument = null;
        }

    }
}
