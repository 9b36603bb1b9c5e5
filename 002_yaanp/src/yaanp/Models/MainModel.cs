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
using yaanp.Helpers;
using Const = yaanp.Helpers.Const;

namespace yaanp.Models
{
    /// <summary>
    /// Holds the application's working state: survey data, settings, results, status texts and the
    /// current document.
    /// </summary>
    public class MainModel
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
        /// 模型Xml的GUID
        /// </summary>
        public string VersionId { get; set; }

        public string StatusLeftText { get; set; } = R.Ready;

        public string StatusCenterText { get; set; } = R.Initializing;

        public string StatusVersionText { get; set; } = R.VersionInitializing;

        public bool Dirty { get; set; } = false;

        private bool _modelDirty = false;
        public bool ModelDirty
        {
            get => _modelDirty;
            set
            {
                _modelDirty = value;
                // Only setting true issues a new GUID; setting false keeps the current VersionId,
                // so each change to the model gets a distinct version.
                if (_modelDirty)
                {
                    VersionId = Guid.NewGuid().ToString();
                }
            }
        }

        /// <summary>
        /// App的主窗体
        /// </summary>
        public Window AppWindowMain { get; set; }

        /// <summary>
        /// 进行图片复制时的Dpi
        /// </summary>
        public int CopyImageDpi { get; set; } = 96;

        private string _currentDocument = null;

        /// <summary>
        /// 当前文档名
        /// </summary>
        public string CurrentDocumentName
        {
            // With no document name set, the untitled name comes from the application resources,
            // which requires Application.Current to exist.
            get => _currentDocument ?? Application.Current.Resources[R.UntitleDocumentName].ToString();
            set => _currentDocument = value;
        }

        private UiTheme _currentUiTheme = UiTheme.Office2016Blue;

        public UiTheme CurrentUiTheme
        {
            get => _currentUiTheme;
            set => _currentUiTheme = value;
        }

        public MainModel()
        {
            ObjectiveCriterionSettings = new List<ObjectiveCriterionSetting>();
            // The survey limit starts at the free license value until something raises it.
            MaxSurveyNumber = LicenseHelper.LicenseConsts.MaxSurveyNumberOfFree;
            _currentUiTheme = UiTheme.Office2016Blue;
        }

        /// <summary>
        /// 新建
        /// </summary>
        public void New()
        {
            Dirty = false;
            // Clearing the name makes CurrentDocumentName fall back to the untitled name.
            _currentDocument = null;
        }

        #region 预览以及操作文件

        /// <summary>
        /// 得到文件关联的图像字节数据流，以便预览
        /// </summary>
        public MemoryStream GetFiledataPreviewImage(string filename)
        {
            MemoryStream ms;
            try
            {
                var doc = new XmlDocument();
                // With no resolver, external entities and DTD references in the loaded file are
                // not fetched.
                doc.XmlResolver = null;
                doc.Load(filename);

                // The root element name is used twice, so both values are read from a child with
                // the root's name nested inside the root.
                var contentLen = Convert.ToInt32(doc[Const.XmlRootElementName][Const.XmlRootElementName][Const.XmlElementFceMatricesLengthName].InnerText.Trim());
                ms = new MemoryStream(Convert.FromBase64String(doc[Const.XmlRootElementName][Const.XmlRootElementName][Const.XmlElementFceMatricesName].InnerText.Trim()));

                // The decoded byte count must equal the stored length element; a mismatch means
                // the image data and its recorded length disagree, so the file is rejected.
                if (ms.Length != contentLen)
                {
                    throw new Exception("文件格式不符合要求。");
                }
            }
            catch (Exception)
            {
                // Every failure, including a missing element, bad Base64, a non-numeric length or
                // the length mismatch above, surfaces as this single exception and the inner cause
                // is discarded.
                throw new Exception("预览文件时发生异常。");
            }

            return ms;
        }

        #endregion
    }
}
