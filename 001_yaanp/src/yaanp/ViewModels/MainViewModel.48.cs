/*
 * Holds the main view model's bindable state: four mutually exclusive scale-type flags, a toggle
 * for sensitivity analysis on alternatives, license and capacity strings, and a check on diagram
 * connection drags. Setters raise NotifyOfPropertyChange so bound controls refresh. String getters
 * read localized text from Application.Current.Resources, so each key they use must be present
 * there. The capacity strings and the enable flag read _model directly and need it to be non-null.
 * CurrentScaleTypeText still works when the model or its matrix is null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Caliburn.Micro;
using yaanp.Models;
using yaanp.Views;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Spreadsheet;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Documents.Spreadsheet.Model;
using AnpLib;
using Jace;
using ScaleType = AnpLib.JudgementMatrix.ScaleType;
using ProjectType = AnpLib.Common.ProjectType;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region 标度类型选择属性

        /// <summary>
        /// Setting true clears the other three flags first, so at most one scale flag is ever true,
        /// like a radio group. Setting false touches nothing else, so all four can be false. Each
        /// cleared setter receives false, so it does not recurse back into this one.
        /// </summary>
        public bool Scale19Checked
        {
            get => _scale19Checked;
            set
            {
                if (value)
                {
                    Scale15Checked = false;
                    Scale13Checked = false;
                    Scale12Checked = false;
                }
                _scale19Checked = value;
                NotifyOfPropertyChange(() => Scale19Checked);
            }
        }

        /// <summary>
        /// Same exclusion rule as Scale19Checked: true clears the 1-9, 1-3 and 1-2 flags before
        /// storing.
        /// </summary>
        public bool Scale15Checked
        {
            get => _scale15Checked;
            set
            {
                if (value)
                {
                    Scale19Checked = false;
                    Scale13Checked = false;
                    Scale12Checked = false;
                }
                _scale15Checked = value;
                NotifyOfPropertyChange(() => Scale15Checked);
            }
        }

        /// <summary>
        /// Same exclusion rule: true clears the other three scale flags before storing.
        /// </summary>
        public bool Scale13Checked
        {
            get => _scale13Checked;
            set
            {
                if (value)
                {
                    Scale19Checked = false;
                    Scale15Checked = false;
                    Scale12Checked = false;
                }
                _scale13Checked = value;
                NotifyOfPropertyChange(() => Scale13Checked);
            }
        }

        /// <summary>
        /// Same exclusion rule: true clears the other three scale flags before storing.
        /// </summary>
        public bool Scale12Checked
        {
            get => _scale12Checked;
            set
            {
                if (value)
                {
                    Scale19Checked = false;
                    Scale15Checked = false;
                    Scale13Checked = false;
                }
                _scale12Checked = value;
                NotifyOfPropertyChange(() => Scale12Checked);
            }
        }

        #endregion 标度类型选择属性

        #region 判断矩阵标度类型视图相关属性

        #endregion 判断矩阵标度类型视图相关属性

        #region 方案敏感性分析相关属性

        public bool SensitiveAnalysisWithAlternatives
        {
            get => _sensitiveAnalysisWithAlternatives;
            set
            {
                _sensitiveAnalysisWithAlternatives = value;
                NotifyOfPropertyChange(() => SensitiveAnalysisWithAlternatives);
            }
        }

        /// <summary>
        /// False only when the model type is WithoutAlternative; every other project type enables
        /// the option.
        /// </summary>
        public bool IsSensitiveAnalysisWithAlternativesEnabled =>
            _model.ModelType == ProjectType.WithoutAlternative ? false : true;

        #endregion 方案敏感性分析相关属性

        #region 界面绑定字符串属性

        public string SoftwareUsernameString => _userName ?? "";

        public string SoftwareSnString => _serial ?? "";

        /// <summary>
        /// A year of 1999 or earlier, such as the default DateTime year 1, counts as no expiry
        /// date, and resource text is shown instead of a date.
        /// </summary>
        public string SoftwareExpireDateString =>
            _expireDate.Year > 1999
                ? _expireDate.ToShortDateString()
                : Application.Current.Resources["ExpiredDateText1"].ToString();

        /// <summary>
        /// The free edition ignores any stored version string. Otherwise a null _versionString
        /// falls back to the unknown-text resource.
        /// </summary>
        public string SoftwareVersionString => IsFree
            ? Application.Current.Resources["SoftwareVersionStringFree"].ToString()
            : _versionString ?? Application.Current.Resources["TextUnknow"].ToString();

        /// <summary>
        /// If GetName() returns null, the null-conditional makes the version part empty, and the
        /// text ends with the label and a space.
        /// </summary>
        public string SoftwareVersionNumberString => Application.Current.Resources["VersionText0"].ToString() + " " +
                                                     System.Reflection.Assembly.GetExecutingAssembly().GetName()
                                                         ?.Version;

        /// <summary>
        /// The year comes from the current clock at binding time, not from assembly metadata.
        /// </summary>
        public string SoftwareCopyrightString => Application.Current.Resources["VersionText1"].ToString() + " " + DateTime.Now.Year;

        public string SoftwareCtrlNumberString => _model.MaxElementNumberOfCtrlLayer.ToString();

        public string SoftwareNetworkNumberString => _model.MaxNetworkNumber.ToString();

        public string SoftwareElementNumberOfNetworkString => _model.MaxElementNumberOfNetwork.ToString();

        public string SoftwareExpertString => _model.MaxExpertNumber.ToString();

        #endregion 界面绑定字符串属性

        #region 设置界面软件转让信息

        public bool IsShowTransferLicense
        {
            get
            {
                if (IsFree)
                {
                    return false;
                }
                else
                {
                    // Shown only for non-free installs whose expiry year is 1999 or earlier. This
                    // is the same test that makes SoftwareExpireDateString show resource text
                    // instead of a date.
                    return _expireDate.Year > 1999 ? false : true;
                }
            }
        }

        #endregion 设置界面软件转让信息

        #region 连接处理完毕后的检验模块，用于及时更新属性窗口

        /// <summary>
        /// When _canAnyConnect is true, no check runs. Otherwise, while a connection is moving and
        /// either its source or its target is null, the event is marked handled. All other statuses
        /// pass through unchanged.
        /// </summary>
        public void DiagramConnectionManipulationCompleted(ManipulationRoutedEventArgs e)
        {
            if (_canAnyConnect)
            {
                return;
            }

            switch (e.ManipulationStatus)
            {
                case ManipulationStatus.Moving:
                    if (e.Connection.Source == null || e.Connection.Target == null)
                    {
                        e.Handled = true;
                    }

                    break;
                default:
                    break;
            }
        }

        #endregion 连接处理完毕后的检验模块，用于及时更新属性窗口

        /// <summary>
        /// The getter maps the current judgement matrix scale to its resource text. It falls back
        /// to ScaleType0 when the model or matrix is null or the scale is unmatched. The setter
        /// stores into _currentScaleTypeText, which the getter never reads, so assigning any value
        /// only raises the notification that makes bindings re-read the derived text.
        /// </summary>
        public string CurrentScaleTypeText
        {
            get => _model?.CurrentJm == null
                ? Application.Current.Resources["ScaleType0"].ToString()
                : (_model.CurrentJm.CurrentScaleType switch
                {
                    ScaleType.T19 => Application.Current.Resources["ScaleType0"]
                        .ToString(),
                    ScaleType.T15 => Application.Current.Resources["ScaleType1"]
                        .ToString(),
                    ScaleType.T13 => Application.Current.Resources["ScaleType2"]
                        .ToString(),
                    ScaleType.T12 => Application.Current.Resources["ScaleType3"]
                        .ToString(),
                    _ => Application.Current.Resources["ScaleType0"].ToString()
                });
            set
            {
                _currentScaleTypeText = value;
                NotifyOfPropertyChange(() => CurrentScaleTypeText);
            }
        }

    }
}
